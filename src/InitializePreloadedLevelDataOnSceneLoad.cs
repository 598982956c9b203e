using UnityEngine;

/// <summary>
/// Triggers party and level setup after a scene loads. Does nothing if the level service is absent.
/// </summary>
public class InitializePreloadedLevelDataOnSceneLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (ServiceLocator.Level != null)
        {
            ServiceLocator.Level.InitializePreloadedData();
        }
    }
}
