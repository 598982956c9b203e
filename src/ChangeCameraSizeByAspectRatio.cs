/*
 * On start, sets the camera's orthographic size from the aspect ratio reported by the coordinate
 * service; any ratio other than 16:10 or 16:9 leaves the size as it was.
 */
using UnityEngine;

public class ChangeCameraSizeByAspectRatio : MonoBehaviour
{
    public Camera cam;
    public float sixteenNineSize;
    public float sixteenTenSize;

    // Start is called before the first frame update
    void Start()
    {
        AspectRatio aspect = ServiceLocator.Coordinate.GetCurrentAspectRatio();
        if (aspect == AspectRatio.SixteenTen)
        {
            cam.orthographicSize = sixteenTenSize;
        }
        else if (aspect == AspectRatio.SixteenNine)
        {
            cam.orthographicSize = sixteenNineSize;
        }
    }
}
