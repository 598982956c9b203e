/*
 * Scrolls a camera through a CameraScroller for a set distance and each frame hands the party the
 * camera's movement since the previous frame, so the party keeps its place on screen. The scroll
 * ends once the camera is at least that distance from where it started.
 */
using UnityEngine;

/// <summary>
/// Scrolls the camera in one direction for a distance, and takes the party along with the screen.
/// </summary>
public class ScrollController : MonoBehaviour
{
    private enum State
    {
        Idle,
        Scrolling
    }

    private State state;
    private PlayerController player;
    private CameraScroller cameraScroller;
    private Vector3 startPosition;
    private Vector3 lastPosition;
    private float distance;

    public void StartScroll(PlayerController newPlayer, CameraScroller newCameraScroller, Vector2 direction, float newDistance, float speed)
    {
        player = newPlayer;
        cameraScroller = newCameraScroller;
        distance = newDistance;
        // Both start at the camera position, so the first frame passes only real movement.
        startPosition = lastPosition = cameraScroller.transform.position;
        cameraScroller.StartScroll(direction, speed);
        state = State.Scrolling;
    }

    private void Update()
    {
        switch (state)
        {
            case State.Scrolling:
                UpdateScrolling();
                break;
        }
    }

    private void UpdateScrolling()
    {
        Vector3 position = cameraScroller.transform.position;
        player.MoveWithScroll(position - lastPosition);
        lastPosition = position;

        // Straight-line distance from the start; e.g. direction (1, 0) and distance 10 end the
        // first frame the camera is 10 units right.
        if (Vector3.Distance(startPosition, position) >= distance)
        {
            cameraScroller.EndScroll();
            state = State.Idle;
        }
    }
}
