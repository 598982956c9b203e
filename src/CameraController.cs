/*
 * Moves and zooms an orthographic camera over timed steps, relative to a home position and size
 * captured half a second after start. Each public Start method works out a target and a constant
 * per-second rate from the duration, then sets a state and a timer. Update then runs the matching
 * step every frame until the timer runs out, and the exact target is applied at the end. Most
 * start calls are refused unless the state is Ready, and the ToHome variants force Ready first so
 * they can interrupt a running step. Shake is only a state value, and Update runs nothing for it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public CameraType type;
    public Camera cam;
    /// <summary>
    /// Zoom factors divide homeSize, and the ToHome methods return to homePosition and home size.
    /// </summary>
    private Vector3 homePosition;
    private float homeSize;

    public enum State
    {
        Idle,
        Ready,
        Shake,
        Move,
        Zoom,
        MoveZoom
    }
    /// <summary>
    /// This starts as Idle, the enum's default value, so start calls are refused until
    /// UpdateHomeValues sets Ready.
    /// </summary>
    private State state;
    private Vector3 moveTarget;
    private float moveSpeed;
    private float zoomTarget;
    private float zoomSpeed;
    /// <summary>
    /// Seconds left in the current Move, Zoom or MoveZoom step; Update counts it down.
    /// </summary>
    private float stateTimer;

    // Start is called before the first frame update
    void Start()
    {
        // Because of the 0.5 s delay, home values record where the camera is at that moment, not
        // on the first frame.
        Invoke("UpdateHomeValues", 0.5f);
    }

    public void UpdateHomeValues()
    {
        homePosition = cam.transform.position;
        homeSize = cam.orthographicSize;
        state = State.Ready;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.MoveZoom: UpdateMoveZoom(); break;
            case State.Move: UpdateMove(); break;
            case State.Zoom: UpdateZoom(); break;
        }
    }

    private void UpdateMove()
    {
        // MoveTowards caps each step at moveSpeed times deltaTime and never overshoots; for
        // example, 5 units/s at 0.02 s per frame moves 0.1 units.
        transform.position = Vector3.MoveTowards(transform.position, moveTarget, moveSpeed * Time.deltaTime);
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            // Snapping to the target when the timer ends covers frame-time rounding that could
            // leave the camera short.
            transform.position = moveTarget;
            state = State.Ready;
            moveSpeed = 0f;
        }
    }

    private void UpdateZoom()
    {
        // The size changes linearly and isn't clamped, so the snap below sets it to exactly
        // zoomTarget.
        cam.orthographicSize += zoomSpeed * Time.deltaTime;
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            cam.orthographicSize = zoomTarget;
            state = State.Ready;
            zoomSpeed = 0f;
        }
    }

    private void UpdateMoveZoom()
    {
        transform.position = Vector3.MoveTowards(transform.position, moveTarget, moveSpeed * Time.deltaTime);
        cam.orthographicSize += zoomSpeed * Time.deltaTime;
        stateTimer -= Time.deltaTime;

        if (stateTimer <= 0)
        {
            cam.orthographicSize = zoomTarget;
            zoomSpeed = 0f;
            transform.position = moveTarget;
            moveSpeed = 0f;
            state = State.Ready;
        }

    }

    public void StartMoveZoom(Vector3 newPosition, float zoomFactor, float duration = 1f)
    {
        // The call goes ahead when the state is Ready, or when zoomFactor is 0 whatever the state
        // is.
        if (state != State.Ready && zoomFactor != 0)
        {
            return;
        }
        moveTarget = newPosition;
        // The rate is distance over duration, so 10 units in 2 s gives 5 units/s; unlike
        // StartMove, the target's z is kept as given.
        moveSpeed = Vector3.Distance(transform.position, moveTarget) / duration;
        // The zoom is relative to the home size, not the current size: homeSize 5 with factor 2
        // gives 2.5, and from a current size of 5 over 1 s the rate is -2.5 per second.
        zoomTarget = homeSize / zoomFactor;
        zoomSpeed = (zoomTarget - cam.orthographicSize) / duration;

        state = State.MoveZoom;
        stateTimer = duration;
    }

    public void StartMoveZoomToHome(float duration = 0f)
    {
        // Forcing Ready lets the call below pass its guard and replaces any running step.
        state = State.Ready;
        StartMoveZoom(homePosition, 1, duration);
    }

    public void StartMove(Vector3 newPosition, float duration)
    {
        if (state != State.Ready)
        {
            return;
        }
        moveTarget = newPosition;
        // Keeps the camera's current depth, so only x and y change.
        moveTarget.z = cam.transform.position.z;
        moveSpeed = Vector3.Distance(transform.position, moveTarget) / duration;

        // A zero or negative duration jumps straight to the target without entering Move.
        if (duration <= 0f)
        {
            cam.transform.position = moveTarget;
            return;
        }

        state = State.Move;
        stateTimer = duration;
    }

    public void StartMoveToHome(float duration = 0f)
    {
        state = State.Ready;
        StartMove(homePosition, duration);
    }

    public void StartZoom(float zoomFactor, float duration = 1f)
    {
        if (state != State.Ready && zoomFactor != 0)
        {
            return;
        }
        zoomTarget = homeSize / zoomFactor;
        zoomSpeed = (zoomTarget - cam.orthographicSize) / duration;

        // A zero or negative duration applies the size at once and leaves the state unchanged.
        if (duration <= 0)
        {
            cam.orthographicSize = zoomTarget;
            return;
        }

        state = State.Zoom;
        stateTimer = duration;
    }

    public void StartZoomToHome(float duration = 0f)
    {
        state = State.Ready;
        StartZoom(1, duration);
    }

    public void StartShakeRemotely()
    {
        // A shake only starts from Ready, so it can't interrupt a move or zoom.
        if (CanShake())
        {
            state = State.Shake;
        }
    }

    public void StopShakeRemotely()
    {
        state = State.Ready;
    }

    public State GetCameraState()
    {
        return state;
    }

    public bool CanShake()
    {
        if (state == State.Ready) return true;
        return false;
    }

    public Vector3 GetHomePosition()
    {
        return homePosition;
    }

    public float GetHomeSize()
    {
        return homeSize;
    }

    /// <summary>
    /// Records the camera's current position as home; the home size stays as it was.
    /// </summary>
    public void SetNewHomePosition()
    {
        homePosition = cam.transform.position;
    }

    public void ResetToHomePosition()
    {
        cam.transform.position = homePosition;
    }

    public void ResetToHomeSize()
    {
        cam.orthographicSize = homeSize;
    }
}
