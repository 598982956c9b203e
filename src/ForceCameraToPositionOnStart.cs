using UnityEngine;

/// <summary>
/// Moves the general camera to a fixed position when the scene starts.
/// </summary>
public class ForceCameraToPositionOnStart : MonoBehaviour
{
    public Vector3 camPos;
        
    // Start is called before the first frame update
    void Start()
    {
        ServiceLocator.Camera.GetCameraByType(CameraType.General).transform.position = camPos;
    }
}
