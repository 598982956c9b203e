using UnityEngine;

/// <summary>
/// Moves back and forth between the start position and the start plus distance, with z forced to 0.
/// </summary>
public class ObjectBounce : MonoBehaviour
{
    public float speed;
    public Vector3 distance;
    Vector3 startPos;
    Vector3 endPos;

    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
        endPos = startPos + distance;
        startPos.z = endPos.z = 0; //fix any errors with z height
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong over a length of 1 gives a full one-way trip in 1/speed seconds.
        float bounceValue = Mathf.PingPong(Time.time * speed, 1f);
        transform.position = Vector3.Lerp(startPos, endPos, bounceValue);
    }

    public void StartAtNewPosition(Vector3 newPosition)
    {
        transform.position = newPosition;
        startPos = newPosition;
        endPos = startPos + distance;
        startPos.z = endPos.z = 0; //fix any errors with z height
    }
}
