/*
 * Moves a player in 0.1-unit steps driven by named input axes, and picks up items through its
 * ObjectManager. Each FixedUpdate slides the body toward dest, and the axes are read for a new
 * step only once dest is reached. _moving drives the animator and is what Zone counts as dancing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float                  _speed = 0.5F;
    public string                 _hori;
    public string                 _vert;
    public string                 _use;
    public int                    _id;
    public bool                   _moving = false;
    public ObjectManager          _objmng;
    public SpriteRenderer         _spriteobj;
    Vector2                       dest = Vector2.zero;

    void Start()
    {
        dest = transform.position;
    }

    void FixedUpdate()
    {
        // MoveTowards caps each move at _speed; at 0.5, or 0.25 on wax, a 0.1 step is finished in
        // one FixedUpdate.
        Vector2 p = Vector2.MoveTowards(transform.position, dest, _speed);
        GetComponent<Rigidbody2D>().MovePosition(p);

        // Picking needs the use axis pressed, nothing carried, an empty carried sprite and an item
        // in range; the item's sprite and scale are then copied to the _spriteobj child.
        if (Input.GetAxis(_use) > 0 && _objmng._isPicked == false
            && _spriteobj.sprite == null && _objmng._obj != null)
        {
            _objmng.PickObject();
            GetComponent<Animator>().SetBool("_carry", true);
            _spriteobj.sprite = _objmng.getSprite().sprite;
            _spriteobj.gameObject.transform.localScale = _objmng.getSprite().gameObject.transform.
                lossyScale;
        }
        if ((Vector2)transform.position == dest)
        {
            _moving = false;
            GetComponent<Animator>().SetBool("_move", _moving);
            // The checks run up, right, down, left, and a later one overwrites dest, so holding up
            // and right moves right.
            if (Input.GetAxis(_vert) > 0)
            {
                dest = (Vector2)transform.position + 0.1f * Vector2.up;
                _moving = true;
                GetComponent<Animator>().SetBool("_move", _moving);
            }
            if (Input.GetAxis(_hori) > 0)
            {
                dest = (Vector2)transform.position + 0.1f * Vector2.right;
                _moving = true;
                GetComponent<Animator>().SetBool("_move", _moving);
            }
            if (Input.GetAxis(_vert) < 0)
            {
                dest = (Vector2)transform.position - 0.1f * Vector2.up;
                _moving = true;
                GetComponent<Animator>().SetBool("_move", _moving);
            }
            if (Input.GetAxis(_hori) < 0)
            {
                dest = (Vector2)transform.position - 0.1f * Vector2.right;
                _moving = true;
                GetComponent<Animator>().SetBool("_move", _moving);
            }
        }
    }
    

    bool valid(Vector2 dir)
    {
        Vector2 pos = transform.position;
        // Casts from the target point back to this position; the result is true only when the
        // first collider hit is this player's own, so nothing lies in between.
        RaycastHit2D hit = Physics2D.Linecast(pos + dir, pos);
        return (hit.collider == GetComponent<Collider2D>());
    }
}
