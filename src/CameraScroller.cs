/*
 * Scrolls the camera at a steady rate: StartScroll stores a direction and speed and sets Active,
 * and Update then moves the transform each frame until EndScroll sets Complete.
 */
using UnityEngine;

public class CameraScroller : MonoBehaviour
{
    enum ScrollState { Idle, Active, Complete }

    private ScrollState scrollState;

    private Vector3 autoDirection;
    private float autoSpeed;



    // New position for the camera
    private void Update()
    {
        if(scrollState == ScrollState.Active)
        {
            // The target moves with the camera, so it is never reached; each step is the smaller
            // of speed times frame time and the direction's length, so a short direction vector
            // slows the scroll.
            transform.position = Vector3.MoveTowards(transform.position, 
                                                    transform.position + autoDirection,
                                                    autoSpeed * Time.deltaTime);
        }
    }

    public void MoveToStartPosition(Vector3 startPosition)
    {
        transform.position = startPosition;
    }

    public void StartScroll(Vector2 direction, float speed)
    {
        autoDirection = direction;
        autoSpeed = speed;

        scrollState = ScrollState.Active;
    }

    public void EndScroll()
    {
        scrollState = ScrollState.Complete;
    }
}
