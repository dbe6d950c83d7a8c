/*
 * Lets a holder pick up one nearby item tagged Object and later throw a copy of it. Trigger events
 * track the item in range. PickObject stores the item's id, name and sprite, then destroys it.
 * ThrowObject spawns the _object prefab at this position and restores that data on the new
 * instance.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    string            _name = string.Empty;
    int               _id = -1;
    SpriteRenderer    _sprite;
    Sprite            _pickedSprite;

    public  Rigidbody2D       _object;
    public  bool              _isPicked = false;
    public  Object            _obj;

    public void            PickObject()
    {
        if (_obj != null && !_isPicked)
        {
            _id = _obj.getId();
            _name = _obj.getName();
            _sprite = _obj.gameObject.GetComponent<SpriteRenderer>();
            _pickedSprite = _sprite.sprite;
            // Destroy takes effect at the end of the frame, so the sprite renderer stored above
            // can still be read by the caller in the same frame.
            Destroy(_obj.gameObject);
            _isPicked = true;
            _obj = null;
        }
    }

    public void            ThrowObject()
    {
        // Both fields must be set, so an item still holding the defaults (empty name, id -1) can
        // be picked up but is never thrown.
        if (_name != string.Empty && _id != -1)
        {
            Rigidbody2D instance = Instantiate(_object, transform.position, transform.rotation);
            instance.gameObject.GetComponent<Object>().setId(_id);
            instance.gameObject.GetComponent<Object>().setName(_name);
            instance.gameObject.GetComponent<SpriteRenderer>().sprite = _pickedSprite;
            _sprite = null;
            _isPicked = false;
            _name = string.Empty;
            _id = -1;
        }
    }

    void    OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.tag == "Object")
        {
            _obj = obj.gameObject.GetComponent<Object>();
        }
    }

    void    OnTriggerExit2D(Collider2D obj)
    {
        if (obj.tag == "Object")
        {
            _obj = null;
        }     
    }

    public SpriteRenderer getSprite()
    {
        if (_sprite != null && _isPicked == true)
            return (_sprite);
        return null;
    }
}
