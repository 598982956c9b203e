using UnityEngine;

/// <summary>
/// Test helper that asks the level service to load a chosen level once at Start.
/// </summary>
public class TEST_LoadTestLevelWithPresetData : MonoBehaviour
{

    public LevelName level;
    bool loaded;

    // Start is called before the first frame update
    void Start()
    {
        if (ServiceLocator.Level != null && loaded == false)
        {
            Debug.Log("Loading Level:  " + level);
            ServiceLocator.Level.LoadLevel(level);
            loaded = true;
        }
    }
}
