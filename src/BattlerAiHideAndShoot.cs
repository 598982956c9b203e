/*
 * Keeps an enemy hidden with its box collider off, then brings it up to shoot and hides it again.
 * WakeUp acts only from Idle: it finds the object tagged Player, schedules a silent death after
 * lifetime seconds and starts the first hide, which adds initialDelay. The collider is enabled
 * when the windup starts and stays on through recovery, until the next hide disables it. Sleep
 * sets Idle and leaves the collider and the pending death as they are.
 */
using UnityEngine;

public class BattlerAiHideAndShoot : MonoBehaviour, IBattlerAi
{
    private enum State
    {
        Idle,
		Hide,
        ShootWindup,
        ShootRecover
    }

    private State state;
    private float stateTimer;
    
    public BoxCollider2D boxCollider;

    public string hideAnim;
    public string shootAnim;

    public float initialDelay;
    public float baseHideDuration;
    public float extraHideDurationMax;
    public float shootWindupDuration;
    public float shootRecoverDuration;

    public float lifetime = 99.0f;
    public float minimumShootDistance = 2.0f;

    private Battler owner;
    private PlayerController player;
    private Vector3 playerPos;
    private Vector3 targetPos;
    private Vector3 targetDir;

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
        StartHideInital();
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
            case State.Hide: {
                UpdateHide();
            } break;

            case State.ShootWindup: {
                UpdateShootWindup();
            } break;

            case State.ShootRecover: {
                UpdateShootRecover();
            } break;
        }
    }

    private void StartHideInital()
    {
		owner.sprite.PlayAnimation(hideAnim, true);
        // For example base 2, delay 1 and extra up to 1 give a first hide of 3 to 4 seconds.
        stateTimer = baseHideDuration + initialDelay + Random.Range(0, extraHideDurationMax);
        state = State.Hide;
        boxCollider.enabled = false;
    }

    private void StartHide()
    {
		owner.sprite.PlayAnimation(hideAnim, true);
        stateTimer = baseHideDuration + Random.Range(0, extraHideDurationMax);
        state = State.Hide;
        boxCollider.enabled = false;
    }

    private void UpdateHide()
    {
        stateTimer -= Time.deltaTime;
        // The leader position is read every frame here; if it is within minimumShootDistance the
        // enemy stays hidden past its timer until the leader moves away.
        if (stateTimer <= 0 && Vector3.Distance(player.GetLeaderPosition(), transform.position) > minimumShootDistance)
            StartShootWindup();
    }

    private void StartShootWindup()
    {
        boxCollider.enabled = true;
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
        // Replays the shoot animation for the recovery phase.
        owner.sprite.PlayAnimation(shootAnim, true);
        state = State.ShootRecover;
        stateTimer = shootRecoverDuration;
    }

    private void UpdateShootRecover()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
            StartHide();
    }
}
