/*
 * Drives the second level through five stages on etape. It advances when the dancing counts in the
 * top and bottom zones reach set numbers, then when _coco is gone, then when both zones have
 * stopped dancing while a player in them carries an item. The last stage loads level03, and
 * animator flags recolour the scene between stages.
 */
using UnityEngine;

public class level02Manager : MonoBehaviour {
    public Zone topZone;
    public Zone botZone;
    public Zone bermudaZone;
    public GameObject _coco;
    bool _tLeft;
    bool _bLeft;

    void step4()
    {
        bool _itemLeft = false;
        foreach (PlayerController pm in topZone._player)
        {
            if (pm != null && pm._objmng._isPicked == true)
                _itemLeft = true;
        }
        foreach (PlayerController pm in botZone._player)
        {
            if (pm != null && pm._objmng._isPicked == true)
                _itemLeft = true;
        }
        // _itemLeft is computed before the latches below are updated, so finishing takes at least
        // one frame after both zones stop dancing.
        if (_bLeft == true && _tLeft == true && _itemLeft == true)
            etape = 4;
        else
        {
            // The latches stay set once a zone has no moving player, even if dancing resumes.
            if (botZone.getDancing() == 0)
                _bLeft = true;
            if (topZone.getDancing() == 0)
                _tLeft = true;
        }
    }
    void   step3()
    {
        // A destroyed GameObject compares equal to null in Unity, so this branch ends once _coco
        // is removed.
        if (_coco != null)
        {
            if (botZone.getDancing() == 1 && topZone.getDancing() == 1)
                _coco.SetActive(true);
            else
                _coco.SetActive(false);
        }
        else
            etape = 3;
    }

    void   step2()
    {
        if (botZone.getDancing() == 2)
        {
            etape = 2;
            GetComponent<Animator>().SetBool("_goBlue", false);
            GetComponent<Animator>().SetBool("_goGreen", true);
        }
    }

    void   step1()
    {
        if (topZone.getDancing() == 4)
        {
            etape = 1;
            GetComponent<Animator>().SetBool("_goBlue", false);
            GetComponent<Animator>().SetBool("_goGreen", false);
        }
    }
    void   endLevel()
    {
        Application.LoadLevel("level03");
    }

    int     etape;
	// Update is called once per frame
	void Update()
    {
        switch (etape)
        {
            case 0: step1(); break;
            case 1: step2(); break;
            case 2: step3(); break;
            case 3: step4(); break;
            case 4: endLevel(); break;
        }
    }

    void    Start()
    {
        etape = 0;
        GetComponent<Animator>().SetBool("_goBlue", true);
        GetComponent<Animator>().SetBool("_goGreen", false);
        _tLeft = false;
        _bLeft = false;
    }
}
