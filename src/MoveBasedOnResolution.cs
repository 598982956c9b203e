/*
 * On start, moves this object to the preset position for the current 16:10 or 16:9 aspect ratio;
 * any other ratio leaves it in place.
 */
using UnityEngine;

public class MoveBasedOnResolution : MonoBehaviour
{
    public Vector3 sixteenNinePosition;
    public Vector3 sixteenTenPosition;

    void Start()
    {
        AspectRatio aspect = ServiceLocator.Coordinate.GetCurrentAspectRatio();
        if (aspect == AspectRatio.SixteenTen)
        {
            transform.position = sixteenTenPosition;
        }
        else if (aspect == AspectRatio.SixteenNine)
        {
            transform.position = sixteenNinePosition;
        }
    }
}
