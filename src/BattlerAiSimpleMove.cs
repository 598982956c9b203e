/*
 * Moves a battler at a constant rate along a fixed direction while Active, then removes it with
 * DieSilently once activeLifetime runs out. WakeUp starts only from Idle and plays moveAnim unless
 * it is empty. Sleep returns to Idle, and a later WakeUp restarts the lifetime from full.
 */
using UnityEngine;

public class BattlerAiSimpleMove : MonoBehaviour, IBattlerAi
{
    public string moveAnim;
    public Vector2 direction;
    public float speed;
    public float activeLifetime;

    private State state;
    private float stateTimer;

    private Battler owner;

    private enum State
    {
        Idle,
        Active
    }

    private void Awake()
    {
        Register();
    }

    private void Register()
    {
        owner = GetComponent<Battler>();
        owner.ai = this;
    }

    public void WakeUp()
    {
        if (state == State.Idle)
        {
            state = State.Active;
            stateTimer = activeLifetime;
            if(moveAnim != "")
            {
                owner.sprite.PlayAnimation(moveAnim, true);
            }
        }
    }

    public void Sleep()
    {
        state = State.Idle;
    }

    private void Update()
    {
        switch (state)
        {
            case State.Active:
                UpdateActive();
                break;
        }
    }

    private void UpdateActive()
    {
        // direction is not normalized. The step is speed * deltaTime, capped at the length of
        // direction, so direction (0.5, 0) limits each frame's move to 0.5 units.
        Vector3 targetPos = Vector3.MoveTowards(transform.position, transform.position + new Vector3(direction.x, direction.y, 0), speed * Time.deltaTime);
        owner.movement.MoveToPosition(targetPos);

        stateTimer -= Time.deltaTime;
        if(stateTimer <= 0)
        {
            owner.death.DieSilently();
        }
    }
}
