/*
 * Moves an enemy along a fixed direction while steering its vertical motion toward the player's
 * leader, then stops on a timer to shoot. WakeUp acts only from Idle: it finds the object tagged
 * Player, schedules a silent death after lifetime seconds and enters Walk. Walk, ShootWindup and
 * ShootRecover then cycle, with the gun fired once as each windup ends. Sleep sets Idle, which
 * Update ignores, but the scheduled death stays pending. The owner Battler needs its sprite,
 * movement, gun and death parts set.
 */
using UnityEngine;

public class BattlerAiFollowLeaderAndShoot : MonoBehaviour, IBattlerAi
{
    private enum State
    {
        Idle,
        Walk,
        ShootWindup,
        ShootRecover
    }

    private State state;
    private float stateTimer;
    
    public float xMove;
    public float yMove;

    public float moveSpeed;

    public string walkAnim;
    public string shootAnim;
    public float baseWalkDuration;
    public float extraWalkDurationMax;
    public float checkLeaderCooldown;
    public float shootWindupDuration;
    public float shootRecoverDuration;

    /// <summary>
    /// Seconds after WakeUp before DieSilently runs.
    /// </summary>
    public float lifetime = 99.0f;
    public float minimumShootDistance = 2.0f;

    private Battler owner;
    private PlayerController player;
    private Vector3 playerPos;
    private Vector3 targetPos;
    private Vector3 targetDir;

    private float checkLeaderTimer;

    void Awake()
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
        if (state != State.Idle)
            return;

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        Invoke("DieSilently", lifetime);
        StartWalk();
    }

    void DieSilently()
    {
        owner.death.DieSilently();
    }

    public void Sleep()
    {
        state = State.Idle;
    }
	
	void Update()
    {
        switch (state)
        {
            case State.Walk: {
                UpdateWalk();
            } break;

            case State.ShootWindup: {
                UpdateShootWindup();
            } break;

            case State.ShootRecover: {
                UpdateShootRecover();
            } break;
        }
    }

    private void StartWalk()
    {
        owner.sprite.PlayAnimation(walkAnim, true);
        // Float Random.Range includes both ends, so base 1 and extra 0.5 give a walk of 1 to 1.5
        // seconds.
        stateTimer = baseWalkDuration + Random.Range(0, extraWalkDurationMax);
        state = State.Walk;
        // Zero makes the first Walk frame read the leader position at once.
        checkLeaderTimer = 0;
    }

    private void UpdateWalk()
    {
        checkLeaderTimer -= Time.deltaTime;
        if (checkLeaderTimer <= 0)
        {
            // The leader position is cached and only refreshed every checkLeaderCooldown seconds,
            // so steering between refreshes uses the older value.
            playerPos = player.GetLeaderPosition();
            checkLeaderTimer = checkLeaderCooldown;
        }

        // Within 0.25 units of the leader's height the enemy moves along (xMove, yMove) with y
        // pinned; below it keeps yMove, above it flips yMove's sign, so with xMove -1 and yMove 1
        // it heads (-0.71, 0.71) when below and (-0.71, -0.71) when above.
        if (Mathf.Abs(transform.position.y - playerPos.y) < 0.25f)
        {
            targetDir = new Vector3(xMove, yMove, 0.0f).normalized;
            // The target lies one unit away, so MoveTowards advances moveSpeed times frame time,
            // capped at one unit per frame.
            targetPos = Vector3.MoveTowards(transform.position, transform.position + targetDir, moveSpeed * Time.deltaTime);
            targetPos.y = transform.position.y;
        }
        else if(transform.position.y < playerPos.y)
        {
            targetDir = new Vector3(xMove, yMove, 0.0f).normalized;
            targetPos = Vector3.MoveTowards(transform.position, transform.position + targetDir, moveSpeed * Time.deltaTime);
        }
        else
        {
            targetDir = new Vector3(xMove, yMove * -1, 0.0f).normalized;
            targetPos = Vector3.MoveTowards(transform.position, transform.position + targetDir, moveSpeed * Time.deltaTime);
        }

        owner.movement.MoveToPosition(targetPos);
        stateTimer -= Time.deltaTime;
        // Both conditions must hold: when too close, the timer keeps falling below zero and the
        // enemy keeps walking, then starts the windup on the first frame it is far enough away.
        if (stateTimer <= 0 && Vector3.Distance(playerPos, transform.position) > minimumShootDistance)
            StartShootWindup();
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
            StartShootRecovery();
        }
    }

    private void StartShootRecovery()
    {
        // No animation is played here, so the shoot animation runs on until the next walk starts.
        state = State.ShootRecover;
        stateTimer = shootRecoverDuration;
    }

    private void UpdateShootRecover()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
            StartWalk();
    }
}
