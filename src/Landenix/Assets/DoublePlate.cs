/*
 * Marks a plate as pressed while its Zone is active, and as fully activated only when its twin
 * plate is pressed too; level managers poll these flags each frame.
 */
using UnityEngine;

public class DoublePlate : MonoBehaviour
{
    private bool _selfActivate;
    private bool _allActivated;

    /// <summary>
    /// Must be assigned, because Update reads the twin's flag every frame.
    /// </summary>
    public DoublePlate _twin;
    public Zone _zone;
    public int _playerNeeded;
    

    void Update()
    {
        if (_zone._isActive)
            _selfActivate = true;
        else
            _selfActivate = false;
        if (_selfActivate && _twin.getSelfActivation() == true)
            _allActivated = true;
        else
            _allActivated = false;
    }

    public bool getSelfActivation()
    {
        return _selfActivate;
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
