/*
 * Counts what stands inside a trigger area and decides each frame whether the area is active.
 * Enter and exit events keep per-tag counts and a player slot array indexed by
 * PlayerController._id. Update then compares either the number of moving players or the player
 * count against _playerNeeded. Level managers read these counts and slots to advance their stages.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
    /// <summary>
    /// The slot index is the player's _id, so ids must lie in 0..3.
    /// </summary>
    public PlayerController[]     _player = new PlayerController[4];
    public bool                   _activable;
    public bool                   _danse;
    public bool                   _wax;
    public int                    _playerNeeded;
    public bool                   _isActive = false;
    
    /// <summary>
    /// Counts per tag, in the same order as _names, so index 0 counts players.
    /// </summary>
    int[]         _nbItem = new int[3];
    string[]      _names = new string[3] { "Player", "Object", "Charie" };


    // Use this for initialization
    void Start()
    {
    
    }
    // Update is called once per frame
    void Update ()
    {
        if (_danse == true)
        {
            int cmpt = 0;
            foreach (PlayerController pm in _player)
            {
                if (pm != null && pm._moving == true)
                    cmpt++;
            }
           // An exact match is needed: with _playerNeeded 2 and three players moving, the zone
           // stays inactive.
           if (cmpt == _playerNeeded)
                _isActive = true;
            else
                _isActive = false;
        }
        // Runs after the dance check, so a zone flagged both _danse and _wax is decided by player
        // count.
        if (_wax == true)
        {
            if (_nbItem[0] == _playerNeeded)
                _isActive = true;
            else
                _isActive = false;
        }
        if (_wax == false && _danse == false)
        {
            if (_nbItem[0] == _playerNeeded)
                _isActive = true;
            else
                _isActive = false;
        }
    }
    void    OnTriggerEnter2D(Collider2D obj)
    {
        Debug.Log("Walha");
        if (obj.tag == "Player")
        {
            int playerNb = obj.gameObject.GetComponent<PlayerController>()._id;
            _player[playerNb] = obj.gameObject.GetComponent<PlayerController>();
        }
        if (_wax == true && obj.tag == "Player")
        {
            // Wax halves the speed while inside; exit restores 0.5 rather than the previous value.
            obj.gameObject.GetComponent<PlayerController>()._speed = 0.25f;
        }
        // Each tag listed in _names bumps its matching counter; other tags are ignored.
        int iter = 0;
        foreach (string name in _names)
        {
            if (obj.tag == name)
                _nbItem[iter]++;
            iter++;
        }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        if (obj.tag == "Player")
        {
            int playerNb = obj.gameObject.GetComponent<PlayerController>()._id;
            _player[playerNb] = null;
        }
        if (_wax == true && obj.tag == "Player")
        {
            obj.gameObject.GetComponent<PlayerController>()._speed = 0.5f;
        }
        int iter = 0;
        foreach (string name in _names)
        {
            if (obj.tag == name)
                _nbItem[iter]--;
            iter++;
        }
    }

    public int getNumber(int iter)
    {
        return _nbItem[iter];
    }

    public int getNumber(string str)
    {
        int i = 0;
        foreach (string name in _names)
        {
            if (name == str)
                return _nbItem[i];
            i++;
        }
        return -1;
    }
    
    public int getDancing()
    {
        int cmpt = 0;
        foreach (PlayerController pm in _player)
        {
            if (pm != null)
                Debug.Log("moving ? = " + pm._moving);
            if (pm != null && pm._moving == true)
                cmpt++;
        }
        Debug.Log("Dancing = " + cmpt);
        return cmpt;
    }

}
