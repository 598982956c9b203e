using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero movement that blocks on walls per axis and can hop out when stuck against a left wall.
/// </summary>
public class BattlerMoveHero : MonoBehaviour, IBattlerMovement
{
    public Vector2 boxSize;
    public LayerMask collidesWith;

    private RaycastHit2D boxHit;
    private List<Vector2> unstuckChecks;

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

    private void Start()
    {
        GenerateUnstuckChecks();
    }

    private void GenerateUnstuckChecks()
    {
        // Tried in this order, so vertical offsets of 1 and 2 win before diagonals, and 3 is the
        // last resort.
        unstuckChecks = new List<Vector2>
        {
            new Vector2(0f, 1f),
            new Vector2(0f, -1f),
            new Vector2(0f, 2f),
            new Vector2(0f, -2f),

            new Vector2(1f, 1f),
            new Vector2(1f, -1f),

            new Vector2(1f, 2f),
            new Vector2(1f, -2f),

            new Vector2(0f, 3f),
            new Vector2(0f, -3f)
        };
    }

    public void MoveToPosition(Vector2 newPosition)
    {
        boxHit = CastBox(transform.position, newPosition);
        if (boxHit)
        {
            // Plain moves never trigger the unstick warp; only MoveToPositionFixX can.
            HandleCollisionSimple(boxHit, newPosition, false);
            return;
        }

        transform.position = newPosition;
    }

    public void MoveToPositionFixX(Vector2 newPosition, bool stuckOnLeft = false)
    {
        boxHit = CastBox(transform.position, newPosition);
        if (boxHit)
        {
            HandleCollisionSimple(boxHit, newPosition, stuckOnLeft);
            return;
        }

        transform.position = newPosition;
    }

    public void WarpToPosition(Vector2 newPosition)
    {
        transform.position = newPosition;
    }

    //Uses a box cast to see if there is a wall between current and target position
    private RaycastHit2D CastBox(Vector2 current, Vector2 target)
    {
        return (Physics2D.BoxCast(current, boxSize, 0.0f, (target - current), Vector2.Distance(target, current), collidesWith));
    }

    public void HandleCollisionSimple(RaycastHit2D hit, Vector2 newPosition, bool stuckOnLeft)
    {
        Vector3 pos = newPosition; //If collision is perpendicular to our target side, or if the collision is closer to the end than the start

        // A side hit nearer the target than the start cancels only the x movement, so the hero
        // slides vertically.
        if(hit.normal.x != 0f && Mathf.Abs(hit.point.x - newPosition.x) < Mathf.Abs(hit.point.x - transform.position.x))
        {
            if (stuckOnLeft == true && newPosition.x > transform.position.x) //If we are trying to move right, but we are stuck on the left
            {
                // Moving right while flagged stuck on the left jumps to the first free offset
                // instead of sliding.
                WarpToFirstEmptyCheckpoint();
                return;
            }
            pos.x = transform.position.x;
        }
        else if (hit.normal.y != 0f && Mathf.Abs(hit.point.y - newPosition.y) < Mathf.Abs(hit.point.y - transform.position.y))
        {
            pos.y = transform.position.y;
        }
        
        transform.position = pos;
    }

    public void HandleCollisionComplex(RaycastHit2D hit, Vector2 newPosition)
    {
        Vector3 pos = newPosition; //If collision is perpendicular to our target side, or if the collision is closer to the end than the start

        if(hit.normal.x != 0f && Mathf.Abs(hit.point.x - newPosition.x) < Mathf.Abs(hit.point.x - transform.position.x))
        {
            // Keeps the fraction of the x move the cast covered before the hit, e.g. moving 2 with
            // fraction 0.25 advances 0.5.
            pos.x = transform.position.x + ((newPosition.x - transform.position.x) * hit.fraction);
        }
        else if (hit.normal.y != 0f && Mathf.Abs(hit.point.y - newPosition.y) < Mathf.Abs(hit.point.y - transform.position.y))
        {
            pos.y = transform.position.y + (newPosition.y - transform.position.y) * hit.fraction;
        }
        
        transform.position = pos;
    }

    //Warps the hero as close as possible to the nearest empty position in unstuckChecks
    //Essentially makes the hero check above, below, and slightly diagonal to try to unstick itself 
    private void WarpToFirstEmptyCheckpoint()
    {
        foreach(Vector2 checkPos in unstuckChecks)
        {
            Vector2 testPos = (Vector2)transform.position + checkPos;
            // Casting from a point to itself only tests overlap at that point.
            boxHit = CastBox(testPos, testPos);
            
            // If every offset is blocked the hero stays where it is this frame.
            if (!boxHit)
            {
                WarpToPosition(testPos);
                return;
            }
        }
    }
}
