/*
 * Base state machine for screen transitions: Update calls the virtual hook for the current state,
 * and subclasses override the hooks. Activate and Deactivate set the state and a timer for
 * subclasses to count down, but the state only moves on when a subclass calls ActivateComplete or
 * DeactivateComplete; until then the Activating or Deactivating hook runs every frame. Reset goes
 * straight to Idle and calls ResetToIdle to restore visuals.
 */
using UnityEngine;

public class CameraTransitionObject : MonoBehaviour
{
    public enum State
    {
        Idle = 1,
        Activating,
        Active,
        Deactivating
    }

    [HideInInspector]
    protected State state = State.Idle;
    [HideInInspector]
    protected float stateTimer;

    public void Start()
    {
		
    }

    private void Update()
    {
        switch (state)
        {
			case State.Idle: {
                Idle();
			} break;

			case State.Activating: {
                Activating();
			} break;

			case State.Active: {
                Active();
			} break;

			case State.Deactivating: {
                Deactivating();
			} break;
		}
    }

    public virtual void Activate(float activateTime = 1.0f)
    {
        state = State.Activating;
        stateTimer = activateTime;
    }

	public virtual void Deactivate(float deactivateTime = 1)
    {
        state = State.Deactivating;
        stateTimer = deactivateTime;
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    public virtual void Reset()
    {
        state = State.Idle;
        ResetToIdle();
    }

    public void ActivateComplete() { state = State.Active; }
    public void DeactivateComplete() { state = State.Idle; }

    public virtual void Idle() { }
    public virtual void Activating() { }
    public virtual void Active() { }
    public virtual void Deactivating() { }

    public virtual void ResetToIdle() { }
}
