/*
 * Places terrainTransform at startPos on start, then moves it toward finalPos at terrainSpeed
 * units per second. Once it is within 0.1 units it is snapped to finalPos and the state becomes
 * Complete, after which Update does nothing.
 */
using UnityEngine;

public class TerrainController : MonoBehaviour
{
    public enum State
    {
        Idle,
        Active,
        Complete
    }

    public Transform terrainTransform;
    public Vector3 startPos;
    public Vector3 finalPos;
    public float terrainSpeed;
    /// <summary>
    /// Defaults to Idle until Initialize sets Active in Start.
    /// </summary>
    State state;
    private float stateTimer;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        terrainTransform.position = startPos;
        state = State.Active;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.Active:
                UpdateActive();
                break;
            default:
                break;
        }
    }

    void UpdateActive()
    {
        stateTimer += Time.deltaTime;

        terrainTransform.position = Vector3.MoveTowards(terrainTransform.position, finalPos, terrainSpeed * Time.deltaTime);
        if (Vector3.Distance(terrainTransform.position, finalPos) < 0.1f)
        {
            terrainTransform.position = finalPos;
            state = State.Complete;
        }
    }
}
