using UnityEngine;

// Allows movement through the movement system and through
// external controls. All movement goes through here for a Battler.
public class BattlerMoveHitWalls : MonoBehaviour, IBattlerMovement
{
    [Tooltip("Should battler die after damaging something (like a wall)? NOT fully implemented yet...")]
    public bool dieAfterDamaging = true;

    [Tooltip("What is the dimensions for a box cast (to simulate collision)")]
    public Vector2 boxSize;

    [Tooltip("How much damage should be dealt when touching a damaging object")]
    public int collisionDamage;

    [Tooltip("The layer(s) this object will stop colliding with")]
    public LayerMask stopOnCollision;

    [Tooltip(" The damaging layer(s) this object will stop colliding with")]
    public LayerMask damageOnCollision;
    
    /// <summary>
    /// Union of the stop and damage layers, built once in Start so the box cast only ever reports
    /// hits on those layers.
    /// </summary>
    private LayerMask collidesWith;
    private RaycastHit2D boxHit;
    private Battler owner;




    #region Life Cycle
    public void Awake()
    {
        Register();
    }

    // Set up
    public void Register()
    {
        owner = GetComponent<Battler>();
        // Registering in Awake means this component replaces any movement the Battler already had;
        // the Battler must be on the same object.
        owner.movement = this;
    }

    // Store layermask info to avoid checking layers on every collision
    public void Start()
    {
        collidesWith = damageOnCollision | stopOnCollision;
    }
    #endregion Life Cycle

    #region Movement
    // Move to a new position, stopping or dealing damage on collision
    public void MoveToPosition(Vector2 newPosition)
    {        
        // The box is swept from the current position toward the target over their distance, so a
        // hit anywhere along the path counts, not just at the target.
        boxHit = CastBox(transform.position, newPosition);        

        if(boxHit)
        {
            HandleCollision(boxHit, newPosition);
        }
        else
        {
            transform.position = newPosition;
        }       
    }

    // Move to a new position (the axis flag is not used)
    public void MoveToPositionFixX(Vector2 newPosition, bool xFix = false)
    {
        MoveToPosition(newPosition);
    }
    #endregion Movement functions    

    #region Collisions
    // Instant transform - no collision
    public void WarpToPosition(Vector2 newPosition)
    {
        transform.position = newPosition;
    }

    /// <summary>
    /// Handling casting a box to simulate collisions
    /// </summary>
    private RaycastHit2D CastBox(Vector2 current, Vector2 target)
    {
        // Zero angle keeps the box axis-aligned; the -100 to 100 depth range takes in colliders at
        // any z in that band.
        return Physics2D.BoxCast(current, boxSize, 0, target - current, Vector2.Distance(target, current), collidesWith, -100f, 100f);
    }    

    public void HandleCollision(RaycastHit2D hit, Vector2 newPosition)
    {
        // Damage collision layer (like spikes)
        if ((damageOnCollision & (1 << hit.transform.gameObject.layer)) > 0)
        {
            DealDamage(hit.transform.gameObject);

            // if battler deals damage, destroy it (like dying when it hits a wall)
            if(dieAfterDamaging)
            {
                // Death is passed the hit point, and the method returns right after, with no
                // position change, on any damage hit.
                owner.death.Die(hit.point);
            }

            // death function will handle destroy, avoid destroying twice, just return
            // this might be bad if the owner stops having a death component...
            return;
        }
        // Stop moving
        else
        {
            // If this battler has hit a wall while moving along an axis, 
            // move it to the wall's position to avoid jitter
            Vector3 transformedPosition = newPosition;            

            // Hit an x axis
            if (hit.normal.x != 0 && Mathf.Abs(hit.point.x - newPosition.x) < Mathf.Abs(hit.point.x - transform.position.x)) 
            {
                // Moves only the fraction of the step that was free. From x 0 toward 10 with
                // fraction 0.4, x becomes 4 while y keeps its new value, so the battler slides
                // along the wall.
                transformedPosition.x = transform.position.x + ((newPosition.x - transform.position.x) * hit.fraction);
            }
            // Hit a y axis
            else if (hit.normal.y != 0 && Mathf.Abs(hit.point.y - newPosition.y) < Mathf.Abs(hit.point.y - transform.position.y))
            {
                transformedPosition.y = transform.position.y + ((newPosition.y - transform.position.y) * hit.fraction);
            }

            // Move to new position
            transform.position = transformedPosition;
        }        
    }

    private void DealDamage(GameObject hitObject)
    {
        // Searches parents too, so a hit on a child collider still finds its Battler.
        Battler battler = hitObject.GetComponentInParent<Battler>();

        if(battler != null && 
            battler.hp != null)
        {
            // The flash happens only when TakeDamage returns true.
            if(battler.hp.TakeDamage(collisionDamage))
            {
                if(battler.sprite != null)
                {
                    battler.sprite.FlashColor(Color.red, Color.red, 0.2f);
                }
            }
        }
    }
    #endregion Collisions
}
