/*
 * Walks a battler in a fixed direction for a set time, then plays a windup animation, fires its
 * gun once and dies at its own position. WakeUp acts only from Idle. It looks up the Player-tagged
 * object, schedules DieSilently after lifetime seconds as an upper bound on its life, and starts
 * walking. Update dispatches on state. Sleep sets Idle, which stops the stepping but leaves the
 * scheduled silent death pending.
 */
using UnityEngine;

public class BattlerAiMoveAndExplode : MonoBehaviour, IBattlerAi
{
    public float lifetime = 99.0f;
    public float xMove;
    public float yMove;
    public float moveSpeed;

    public string walkAnim;
    public string shootAnim;

    public float baseWalkDuration;

    public float shootWindupDuration;

    private State state;
    private float stateTimer;
    private Battler owner;
    private PlayerController player;

    private Vector3 targetPos;
    private Vector3 targetDir;

    private enum State
    {
        Idle,
        Walk,
        ShootWindup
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
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
            Invoke("DieSilently", lifetime);
            StartWalk();
        }
    }

    private void DieSilently()
    {
        owner.death.DieSilently();
    }

    public void Sleep()
    {
        state = State.Idle;
    }

    private void Update()
    {
        switch (state)
        {
            case State.Walk:
                UpdateWalk();
                break;
            case State.ShootWindup:
                UpdateShootWindup();
                break;
        }
    }

    private void StartWalk()
    {
        owner.sprite.PlayAnimation(walkAnim, true);
        stateTimer = baseWalkDuration;
        state = State.Walk;
    }

    private void UpdateWalk()
    {
        // yMove is negated, so a positive yMove moves down in world space. The vector is
        // normalized, so only the direction counts: xMove 3 and yMove 4 give (0.6, -0.8). If both
        // are zero, no movement happens.
        targetDir = new Vector3(xMove, yMove * -1f, 0.0f).normalized;
        // The target lies one unit ahead, so each frame's step is moveSpeed * deltaTime, capped at
        // one unit.
        targetPos = Vector3.MoveTowards(transform.position, transform.position + targetDir, moveSpeed * Time.deltaTime);
        owner.movement.MoveToPosition(targetPos);

        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            StartShootWindup();
        }
    }

    private void StartShootWindup()
    {
        owner.sprite.PlayAnimation(shootAnim, true);
        state = State.ShootWindup;
        stateTimer = shootWindupDuration;
    }

    private void UpdateShootWindup()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            owner.gun.Fire();
            owner.death.Die(transform.position);
        }
    }
}
