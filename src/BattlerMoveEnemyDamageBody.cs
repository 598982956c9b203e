using UnityEngine;

/// <summary>
/// Moves a body that damages or dies on contact; it never slides along walls.
/// </summary>
public class BattlerMoveEnemyDamageBody : MonoBehaviour, IBattlerMovement
{
    public int damage;
    public Vector2 boxSize;
    public LayerMask dieOnCollision;
    public LayerMask damageOnCollision;

    public Color tintColor;
    public Color shineColor;
    public float flashTime;

    private RaycastHit2D boxHit;
    private LayerMask collidesWith;

    public bool dieAfterDamaging = true;

    private Battler owner;

    public void Awake()
    {
        Register();
    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.movement = this;
    }

    public void Start()
    {
        // The cast detects both masks, and HandleCollision then decides per layer what happens.
        collidesWith = damageOnCollision | dieOnCollision;
    }

    public void MoveToPosition(Vector2 newPosition)
    {
        boxHit = CastBox(transform.position, newPosition);
        if (boxHit)
        {
            HandleCollision(boxHit, newPosition);
        }
        else
        {
            // On a hit the body does not move at all this frame.
            transform.position = newPosition;
        }
    }

    /// <summary>
    /// xFix is ignored; this behaves exactly like MoveToPosition.
    /// </summary>
    public void MoveToPositionFixX(Vector2 newPosition, bool xFix = false)
    {
        MoveToPosition(newPosition);
    }

    public void WarpToPosition(Vector2 newPosition)
    {
        transform.position = newPosition;
    }

    //Uses a box cast to see if there is a wall between current and target position
    private RaycastHit2D CastBox(Vector2 current, Vector2 target)
    {
        // A zero distance move casts with length 0 and a zero direction.
        return (Physics2D.BoxCast(current, boxSize, 0.0f, (target - current), Vector2.Distance(target, current), collidesWith));
    }

    public void HandleCollision(RaycastHit2D hit, Vector2 newPosition)
    {
        //layerMask.value returns a bitfield, so layers are 1, 2, 4, 8, etc.
        //2 ^ layer number returns that layers number on that bitfield.
        if ((damageOnCollision.value & (1 << hit.transform.gameObject.layer)) > 0) //If our layermask contains the layer of the thing we collided with
        {
            DealDamage(hit.transform.gameObject);
            if (dieAfterDamaging)
            {
                // A layer in both masks calls Die twice; the death component's alive check absorbs
                // the second call.
                owner.death.Die(hit.point);
            }
                
        }
        if ((dieOnCollision.value & (1 << hit.transform.gameObject.layer)) > 0) //If our layermask contains the layer of the thing we collided with
        {
            owner.death.Die(hit.point);
        }
    }

    private void DealDamage(GameObject hitObject)
    {
        // Searches parents because the collider may sit on a child of the battler.
        Battler otherBattler = hitObject.GetComponentInParent<Battler>();
        if (otherBattler != null && otherBattler.hp != null)
        {
            // The flash plays only when damage actually applied, not during mercy or immunity.
            if (otherBattler.hp.TakeDamage(damage))
            {
                if (otherBattler.sprite != null)
                {
                    otherBattler.sprite.FlashColor(tintColor, shineColor, flashTime);
                }
            }
        }
    }
}
