/*
 * Moves a battler along a chain of straight segments at a fixed speed. On Awake it registers
 * itself as the sibling Battler's ai. WakeUp from Idle plays the move animation, warps to the
 * first segment's start and enters Active. Each frame Update then steps toward the current
 * segment's end. On arrival it pauses for the next segment's startDelay through Invoke, starts the
 * next segment at once, or goes Idle after the last one. Sleep returns to Idle and cancels any
 * pending delayed start.
 */
using UnityEngine;

public class BattlerAiMoveAlongCurve : MonoBehaviour, IBattlerAi
{
    public string pauseAnim;
    public string moveAnim;
    public float activeLifetime;
    public float speed;
    public BezierCurve[] curves;

    private float curveTimer;
    private float curveDuration;
    private int curveIndex;

    private State state;

    private Vector3 targetPosition;

    private Battler owner;

    private enum State
    {
        Idle,
        Active,
        Pause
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

    private void Update()
    {
        if (state == State.Active)
            UpdateMove();
    }

    private void PlayAnimation()
    {
        state = State.Active;
        curveIndex = 0;
        // Only the first segment's start is used; later segments begin wherever the previous one
        // ended, so their start transforms are not read.
        owner.movement.WarpToPosition(curves[0].start.position);
    }

    public void WakeUp()
    {
        if (state == State.Idle)
        {
            owner.sprite.PlayAnimation(moveAnim, true);
            PlayAnimation();
        }
    }

    public void Sleep()
    {
        state = State.Idle;
        // Without this, a pending StartNextCurve could fire after Sleep, set state back to Active
        // and advance curveIndex.
        CancelInvoke("StartNextCurve");
    }

    private void UpdateMove()
    {
        // MoveTowards caps each step at speed * deltaTime and never overshoots; for example, speed
        // 4 at 60 frames per second moves about 0.067 units a frame.
        targetPosition = Vector3.MoveTowards(transform.position, curves[curveIndex].end.position, speed * Time.deltaTime);
        owner.movement.MoveToPosition(targetPosition);

        if (Vector3.Distance(transform.position, curves[curveIndex].end.position) < 0.01f)
        {
            // The 0.01 arrival threshold leaves a tiny gap, so the warp snaps the battler exactly
            // onto the end point before the next segment starts.
            owner.movement.WarpToPosition(curves[curveIndex].end.position);
            // After the last segment the battler goes Idle and stays where it is; WakeUp then
            // restarts from curves[0].
            if (curveIndex + 1 < curves.Length)
            {
                // The delay read here belongs to the segment about to start, not the one just
                // finished.
                if (curves[curveIndex + 1].startDelay > 0)
                {
                    Invoke("StartNextCurve", curves[curveIndex + 1].startDelay);
                    // Update ignores Pause, so the battler stands still until the invoked
                    // StartNextCurve sets Active again.
                    state = State.Pause;
                    owner.sprite.PlayAnimation(pauseAnim, true);
                }
                else
                {
                    StartNextCurve();
                }
            }
            else
            {
                state = State.Idle;
            }
        }
    }

    private void StartNextCurve()
    {
        state = State.Active;
        curveIndex++;
        curveTimer = 0f;
        owner.sprite.PlayAnimation(moveAnim, true);
    }

    [System.Serializable]
    public class BezierCurve
    {
        public float startDelay;
        public Transform start;
        public Transform end;
    }
}
