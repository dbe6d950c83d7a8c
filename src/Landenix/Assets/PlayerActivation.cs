using UnityEngine;

public class DoublePlate : MonoBehaviour
{
    private bool _seftActivate;
    private bool _allActivated;

    public DoublePlate _twin;
    public Zone _zone;
    public int _playerNeeded;
    

    void Update()
    {
        if (_zone._isActive)
            _seftActivate = true;
        else
            _seftActivate = false;
        if (_seftActivate && _twin.getSelfActivation() == true)
            _allActivated = true;
        else
            _allActivated = false;
    }

    public bool getSelfActivation()
    {
        return _seftActivate;
    }

    public bool getAllActivation()
    {
        return _allActivated;
    }

    public Zone getZone()
    {
        return _zone;
    }
}
