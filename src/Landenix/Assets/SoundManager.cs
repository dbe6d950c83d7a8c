/*
 * Plays the intro clip once, then after a fixed twelve-second wait switches the same AudioSource
 * to the loop clip and repeats it.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public AudioClip _intro;
    public AudioClip _loop;

    public AudioSource _source;

	// Use this for initialization
	void Start () {
        // The coroutine is looked up by its method name.
        StartCoroutine("PlayMusic");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    IEnumerator  PlayMusic()
    {
        _source.clip = _intro;
        _source.Play();
        yield return new WaitForSeconds(12.0F);
        _source.loop = true;
        _source.clip = _loop;
        _source.Play();
    }

}
