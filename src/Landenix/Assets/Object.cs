/*
 * Carries a name and an id for a pickable item; an empty name or an id of -1 means unset.
 */
using UnityEngine;

public class Object : MonoBehaviour
{
    public string _name = string.Empty;
    public int _id = -1;

    public void setName(string name)
    {
        _name = name;
    }

    public string getName()
    {
        return _name;
    }

    public void setId(int id)
    {
        _id = id;
    }

    public int getId()
    {
        return _id;
    }
}
