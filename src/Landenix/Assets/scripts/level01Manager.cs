/*
 * Runs the first level as a small state machine on etape. step1 waits for the right plate pair,
 * step2 waits for the remembered player to cross over, and stage 2 loads Level02. Start also
 * serves as a reset, restoring stage 0 and the zone requirements.
 */
using UnityEngine;

public class level01Manager : MonoBehaviour
{
    public DoublePlate _pLeft;
    public DoublePlate _pRight;
    
    bool C1;
    bool C2;
    bool rLeft;

    int _idP1;

    int etape;

    // Use this for initialization
    void Start()
    {
        etape = 0;
        rLeft = false;
        C1 = false;
        C2 = false;
        _idP1 = -1;
        GetComponent<Animator>().SetBool("_goBlue", false);
        _pLeft._zone._playerNeeded = 1;
        _pRight._zone._playerNeeded = 3;
    }
    void    step2()
    {
        if (_pLeft._zone.getNumber(0) == 1 && _pRight._zone.getNumber(0) == 0)
            rLeft = true;
        if (rLeft == false)
        {
            // If the left player leaves before the right zone has emptied, the whole level resets
            // through Start.
            if (_pLeft._zone.getNumber(0) != 1)
            {
                Start();
                return;
            }
        }
        if (rLeft == true && _pLeft.getAllActivation() == true)
        {
            for (int cmpt = 0; cmpt < 4; cmpt++)
            {
                if (_pRight._zone._player[cmpt] != null &&
                    _pRight._zone._player[cmpt]._id == _idP1)
                    etape = 2;
            }
        }
    }
    void    step1()
    {
        if (_pRight.getAllActivation() == true)
        {
            // Keeps the id of the last occupied left slot in index order.
            for (int cmpt = 0; cmpt < 4; cmpt++)
            {
                if (_pLeft._zone._player[cmpt] != null)
                    _idP1 = _pLeft._zone._player[cmpt]._id;
            }
            C1 = true;
            GetComponent<Animator>().SetBool("_goBlue", true);
            // From here on, the left zone is active only when empty and the right zone only with
            // exactly one player.
            _pLeft._zone._playerNeeded = 0;
            _pRight._zone._playerNeeded = 1;
            etape = 1;
            Debug.LogError("ETAPE : " + etape);
        }
    }
    void endLevel()
    {
        Application.LoadLevel("Level02");
    }
    // Update is called once per frame
    void Update()
    {
        switch (etape)
        {
            case 0: step1(); break;
            case 1: step2(); break;
            case 2: endLevel(); break;
        }
    }
}
