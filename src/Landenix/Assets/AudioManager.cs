using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public AudioClip _intro;
    public AudioClip _loop;

    public AudioSource _toto;

	// Use this for initialization
	void Start () {
        StartCoroutine("sweg");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    IEnumerator  sweg()
    {
        _toto.clip = _intro;
        _toto.Play();
        yield return new WaitForSeconds(12.0F);
        _toto.loop = true;
        _toto.clip = _loop;
        _toto.Play();
    }

}
