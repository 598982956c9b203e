/*
 * Drives a hazard that cycles Idle, Windup and Active on timers, switching every listed sprite
 * animator to the matching looping animation at each change. Only while Active does it box-cast at
 * its offset position each frame and damage every Battler it finds on the damage layers. Nothing
 * records who was already hit, so the same battler is passed to TakeDamage on every Active frame.
 * Register makes it the owner Battler's AI, so a Battler must be on the same object. Sleep sets
 * Idle without touching the timer or animation, and WakeUp does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlerAiDangerZone : MonoBehaviour, IBattlerAi
{
    private enum State
    {
        Idle,
        Windup,
        Active
    }

    private State state;
    private float stateTimer;

    public Vector2 boxSize;
    public Vector2 boxOffset;
    public LayerMask damageLayerMask;
    public int damage;

    public float initialDelay;
    public float idleDuration;
    public float windupDuration;
    public float activeDuration;

    public GameObject onHitPfx;
    public Color tintColor; 
    public Color shineColor;
    public float flashTime;

    public List<SpriteAnimator> spriteAnimators;
    public string idleAnim;
    public string windupAnim;
    public string activeAnim;

    private Battler owner;

    void Awake()
    {
        Register();
    }

    private void Register()
    {
        owner = GetComponent<Battler>();
        owner.ai = this;
    }

    private void Start()
    {
        StartInitialIdle();
    }

    public void WakeUp()
    {
        
    }

    public void Sleep()
    {
        state = State.Idle;
    }

    #region Collision Math

    public void CheckCollisions()
	{
        // Start and end are the same point, so the cast has zero length and only finds colliders
        // overlapping the box where it sits.
        Vector2 currentPos = transform.position + (Vector3)boxOffset;
        Vector2 targetPos = transform.position + (Vector3)boxOffset;
        var hits = CastBoxAll(currentPos, targetPos);
        foreach (var hit in hits)
        {
            HandleCollision(hit);
        }
    }

    protected RaycastHit2D[] CastBoxAll(Vector2 current, Vector2 target)
    {
        // Angle 0 keeps the box axis-aligned, and the -100..100 depth range admits colliders at
        // almost any z.
        return Physics2D.BoxCastAll(current, boxSize, 0, target - current,
            Vector2.Distance(target, current), damageLayerMask, -100, 100);
    }

    public void HandleCollision(RaycastHit2D hit)
	{
        DealDamage(hit.transform.gameObject, hit.transform.position);
	}

    private void DealDamage(GameObject hitObject, Vector3 hitPosition)
    {
        // Searching parents lets a hit on a child collider reach the Battler above it.
        var hitBattler = hitObject.GetComponentInParent<Battler>();

        // Short-circuiting skips TakeDamage when hp is unset, and the flash and effect only happen
        // when TakeDamage returns true.
        if (hitBattler != null && hitBattler.hp != null && hitBattler.hp.TakeDamage(damage))
        {
            if (hitBattler.sprite != null)
            {
                hitBattler.sprite.FlashColor(tintColor, shineColor, flashTime);
            }

            if (onHitPfx != null)
            {
                // The effect spawns at the hit object's transform position, not at the contact
                // point.
                Instantiate(onHitPfx, hitPosition, Quaternion.identity);
            }
        }
    }

    #endregion

    private void Update()
    {
        switch (state)
        {
            case State.Idle: {
                UpdateIdle();
            } break;
            
            case State.Windup: {
                UpdateWindup();
            } break;
            
            case State.Active: {
                UpdateActive();
            } break;
        }
    }

    private void StartInitialIdle()
    {
        foreach(var spriteAnimator in spriteAnimators)
        {
            spriteAnimator.Play(idleAnim, true, 0);
        }
        // The first idle is lengthened by initialDelay, for example 2 + 0.5 = 2.5 seconds before
        // the first windup.
        stateTimer = idleDuration + initialDelay;
        state = State.Idle;
    }

    private void StartIdle()
    {
        foreach (var spriteAnimator in spriteAnimators)
        {
            spriteAnimator.Play(idleAnim, true, 0);
        }
        stateTimer = idleDuration;
        state = State.Idle;
    }

    private void UpdateIdle()
    {
        stateTimer -= Time.deltaTime;
        // Any overshoot below zero is dropped, since the next state sets its timer from the full
        // duration.
        if (stateTimer <= 0)
            StartWindup();
    }

    private void StartWindup()
    {
        foreach (var spriteAnimator in spriteAnimators)
        {
            spriteAnimator.Play(windupAnim, true, 0);
        }
        state = State.Windup;
        stateTimer = windupDuration;
    }

    private void UpdateWindup()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
            StartActive();
    }

    private void StartActive()
    {
        foreach (var spriteAnimator in spriteAnimators)
        {
            spriteAnimator.Play(activeAnim, true, 0);
        }
        state = State.Active;
        stateTimer = activeDuration;
    }

    private void UpdateActive()
    {
        // Collisions are checked before the timer, so the frame that ends the Active phase still
        // deals damage.
        CheckCollisions();

        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
            StartIdle();
    }
}
