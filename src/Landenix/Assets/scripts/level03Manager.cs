/*
 * Sequences the third level as ten stages on etape. Each stepN method checks zone occupancy, a
 * dancing count or a carried item in one zone, then moves to the next stage. Some stages pair
 * dancing in _z4 or _z1 with a carrier in another zone; others wait for a zone to drain to one
 * player and then to none. Animator flags signal each change, and the final stage keeps setting
 * the totem's _endGame flag.
 */
using UnityEngine;

public class level03Manager : MonoBehaviour {

    public Zone _z1;
    public Zone _z2;
    public Zone _z3;
    public Zone _z4;
    public Zone _pipe;
    public Zone _totem;

    public Animator   _totemA;
    public GameObject        _coco;

    bool     tmp = false;

	// Use this for initialization
	void Start()
    {
        etape = 0;
        GetComponent<Animator>().SetBool("_goBlue", true);
        GetComponent<Animator>().SetBool("_goGreen", false);
	}

    void step9()
    {
        // A player in the pipe zone carrying an item returns early and skips the totem check; an
        // empty-handed group there triggers the repair animation.
        if (_pipe.getNumber(0) > 0)
        {
            foreach (PlayerController pm in _pipe._player)
            {
                if (pm != null && pm._objmng._isPicked == true)
                    return ;
            }
            _totemA.GetComponent<Animator>().SetBool("_repair", true);
        }
        foreach (PlayerController pm in _totem._player)
        {
            if (pm != null && pm._objmng._isPicked == true)
            {
                etape = 9;
                // Clearing the carried sprite lets PlayerController pick up again, since picking
                // requires an empty sprite.
                pm._spriteobj.sprite = null;
                pm.gameObject.GetComponent<Animator>().SetBool("_carry", false);
            }
        }
        return ;
    }
    void step8()
    {
        if (_z1.getDancing() == 3)
        {
            foreach (PlayerController pm in _z3._player)
            {
                if (pm != null && pm._objmng._isPicked == true)
                {
                    etape = 8;
                    GetComponent<Animator>().SetBool("_goBlue", true);
                    GetComponent<Animator>().SetBool("_goGreen", false);
                }
            }
        }
    }

    void step7()
    {
        // Follows step6, which saw one player left in _z2; now both _z4 and _z2 must be empty.
        if (_z4.getNumber(0) == 0 && _z2.getNumber(0) == 0)
        {
            GetComponent<Animator>().SetBool("_goBlue", false);
            GetComponent<Animator>().SetBool("_goGreen", true);
            etape = 7;
        }
    }

    void step6()
    {
        if (_z4.getNumber(0) == 0 && _z2.getNumber(0) == 1)
            etape = 6;
    }

    void step5()
    {
        if (_z4.getDancing() != 3)
            return;
        foreach (PlayerController pm in _z2._player)
        {
            if (pm != null && pm._objmng._isPicked == true)
            {
                etape = 5;
                GetComponent<Animator>().SetBool("_goBlue", false);
                GetComponent<Animator>().SetBool("_goGreen", false);
            }
        }

    }

    void step4()
    {
        if (_z4.getNumber(0) == 0 && _z1.getNumber(0) == 0)
        {
            GetComponent<Animator>().SetBool("_goBlue", true);
            GetComponent<Animator>().SetBool("_goGreen", false);
            etape = 4;
        }
    }

    /// <summary>
    /// Example: with _z4 empty and one player still in _z1, the stage moves to 3, and step4 then
    /// waits for that player to leave.
    /// </summary>
    void step3()
    {
        if (_z4.getNumber(0) == 0 && _z1.getNumber(0) == 1)
            etape = 3;
    }

    void step2()
    {
        // _coco must already be destroyed, exactly three players must be moving in _z4, and
        // someone in _z1 must carry an item.
        if (_coco == null && _z4.getDancing() == 3)
        {
            foreach (PlayerController pm in _z1._player)
            {
                if (pm != null && pm._objmng._isPicked == true)
                { 
                    etape = 2;
                    GetComponent<Animator>().SetBool("_goBlue", false);
                    GetComponent<Animator>().SetBool("_goGreen", true);
                }
            }
        }
    }   

    void step1()
    {
        // Needs four players moving in _z4 at once.
        if (_z4.getDancing() == 4)
        {
            etape = 1;
            GetComponent<Animator>().SetBool("_goBlue", false);
            GetComponent<Animator>().SetBool("_goGreen", false);
        }
    }
    void endLevel()
    {
        _totemA.GetComponent<Animator>().SetBool("_endGame", true);
    }
    int etape;

	// Update is called once per frame
	void Update()
    {
        switch (etape)
        {
            case 0: step1(); break;
            case 1: step2(); break;
            case 2: step3(); break;
            case 3: step4(); break;
            case 4: step5(); break;
            case 5: step6(); break;
            case 6: step7(); break;
            case 7: step8(); break;
            case 8: step9(); break;
            case 9: endLevel(); break;
        }
	}
}
