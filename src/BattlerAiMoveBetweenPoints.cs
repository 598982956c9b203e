/*
 * Loops a battler through walk, shoot windup and shoot recovery phases. Each walk picks a random
 * point from moveTargets, preferring one more than a unit away, and heads toward it for
 * walkBaseDuration plus a random extra. The walk ends on its timer, whether or not the point was
 * reached. Windup plays the shoot animation, then fires the gun once, and recovery waits before
 * the next walk. WakeUp restarts the walk from any state, not only Idle. Sleep sets Idle, which
 * makes Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlerAiMoveBetweenPoints : MonoBehaviour, IBattlerAi
{
    public float moveSpeed;
    public List<Transform> moveTargets;
    public float walkBaseDuration;

    public float walkExtraDuration;

    public float fireWindupDuration;

    public float fireRecoveryDuration;

    public string walkAnimation;

    public string shootAnimation;

    private State state;
    private float stateTimer;
    private Battler owner;
    private PlayerController player;

    private Vector3 playerPos;
    private Vector3 targetPos;
    private Vector3 targetDir;

    private Vector3 finalPos;
    private enum State
    {
        Idle,
        Walk,
        ShootWindup,
        ShootRecover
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
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        StartWalk();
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
            case State.ShootRecover:
                UpdateShootRecover();
                break;
        }
    }

    private void StartWalk()
    {
        owner.sprite.PlayAnimation(walkAnimation, true);
        // The float Random.Range includes both ends; for example, base 2 and extra 1.5 give a walk
        // lasting between 2 and 3.5 seconds.
        stateTimer = walkBaseDuration + Random.Range(0f, walkExtraDuration);
        state = State.Walk;
        // GetRandomFinalPosition writes finalPos itself as well; this assignment keeps the value
        // it returns.
        finalPos = GetRandomFinalPosition();
    }

    private Vector3 GetRandomFinalPosition()
    {
        // Retries until a target is more than 1 unit away; if every target is within 1 unit, the
        // drawn one is kept.
        finalPos = moveTargets[Random.Range(0, moveTargets.Count)].position;
        // moveTargets needs at least one entry. The integer Random.Range excludes its upper bound,
        // so the index runs from 0 to Count - 1, and an empty list would make the index fail.
        if (Vector3.Distance(finalPos, transform.position) > 1.0f)
        {
            return finalPos;
        }
        else
        {
            // The scan only checks whether any farther target exists; the retry then makes a fresh
            // random draw, so several recursive draws may happen when few targets are far.
            foreach (Transform t in moveTargets)
            {
                if (Vector3.Distance(t.position, transform.position) > 1.0f)
                {
                    return GetRandomFinalPosition();
                }
            }
            return finalPos;
        }

    }

    private void UpdateWalk()
    {
        // MoveTowards stops exactly on finalPos, so a battler that arrives early stands there
        // until the walk timer runs out.
        targetPos = Vector3.MoveTowards(transform.position, finalPos, moveSpeed * Time.deltaTime);        
        owner.movement.MoveToPosition(targetPos);

        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            StartShootWindup();
        }
    }

    private void StartShootWindup()
    {
        owner.sprite.PlayAnimation(shootAnimation, true);
        state = State.ShootWindup;
        stateTimer = fireWindupDuration;
    }

    private void UpdateShootWindup()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            owner.gun.Fire();
            // Recovery changes no animation, so the shoot animation keeps playing until StartWalk
            // switches back to walkAnimation.
            StartShootRecovery();
        }
    }

    private void StartShootRecovery()
    {
        state = State.ShootRecover;
        stateTimer = fireRecoveryDuration;
    }

    private void UpdateShootRecover()
    {
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            StartWalk();
        }
    }
}
