using UnityEngine;

// Allows movement through the movement system and through
// external controls. All movement goes through here for a Battler.
public class BattlerMoveNoCollision : MonoBehaviour, IBattlerMovement
{
    private Battler owner;
    
    #region Life Cycle
    public void Awake()
    {
        Register();
    }

    // Set up
    public void Register()
    {
        // Needs a Battler on the same object, and whichever movement component registers last
        // wins.
        owner = GetComponent<Battler>();
        owner.movement = this;
    }
    #endregion Life Cycle

    #region Movement
    // Move to a new position
    public void MoveToPosition(Vector2 newPosition)
    {
        // Sets the position directly, with no cast, so walls never stop this battler.
        transform.position = newPosition;
    }

    // Move to a new position (the axis flag is not used)
    public void MoveToPositionFixX(Vector2 newPosition, bool xFix = false)
    {
        MoveToPosition(newPosition);
    }
    #endregion Movement functions    

    #region External Control
    // Instant transform
    public void WarpToPosition(Vector2 newPosition)
    {
        transform.position = newPosition;
    }


    #endregion External Control 
}
