using UnityEngine;

// Passes a level so the leveleController knows what to load
public class WinZone : MonoBehaviour
{
    enum State { Idle, Active, Won }


    public LevelName nextLevel;
    public Vector2 boxSize;
    public LayerMask winCollisionMask;

    private State state;
    private RaycastHit2D rayHit;






    public void Start()
    {
        state = State.Active;
    }

    public void Update()
    {
        switch(state)
        {
            // Active win zone - Check for player communation, otherwise does nothing
            case State.Active:
                UpdateActive();
                break;
        } 
    }

    public void UpdateActive()
    {
        // Same start and end gives a zero-length cast, so this checks only for overlap at the
        // zone's spot.
        rayHit = CastBox(transform.position, transform.position);

        if(rayHit)
        {
            HandleCollision(rayHit);
        }
    }

    /// <summary>
    /// Handling casting a box to simulate collisions
    /// </summary>
    protected RaycastHit2D CastBox(Vector2 current, Vector2 target)
    {
        // Zero angle keeps the box axis-aligned; only colliders on winCollisionMask within the
        // -100 to 100 depth range count.
        return Physics2D.BoxCast(current, boxSize, 0, target - current, Vector2.Distance(target, current), winCollisionMask, -100f, 100f);
    }

    // Pass the level to load to the game controller
    protected void HandleCollision(RaycastHit2D hit)
    {
        // Move to won state        
        state = State.Won;

        // Ensure a song isn't playing before changing levels
        ServiceLocator.Level.GetPlayerController().PrepareForLevelChange();
        ServiceLocator.Level.LoadLevel(nextLevel);

        Debug.Log("Win!");
    }

    
}
