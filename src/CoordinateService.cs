using UnityEngine;

/// <summary>
/// Screen shape and the general camera's view in world space. Registers itself on Awake.
/// </summary>
public class CoordinateService : MonoBehaviour, ICoordinateService
{
    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Coordinate = this;
    }

    /// <summary>
    /// The nearest of 4:3, 16:10, 16:9 and 2:1 to the screen's width over its height.
    /// </summary>
    public AspectRatio GetCurrentAspectRatio()
    {
        float ratio = (float)Screen.width / Screen.height;
        AspectRatio nearest = AspectRatio.FourThree;
        float nearestGap = Mathf.Abs(ratio - 4f / 3f);
        CheckAspectRatio(ratio, AspectRatio.SixteenTen, 16f / 10f, ref nearest, ref nearestGap);
        CheckAspectRatio(ratio, AspectRatio.SixteenNine, 16f / 9f, ref nearest, ref nearestGap);
        CheckAspectRatio(ratio, AspectRatio.TwoOne, 2f, ref nearest, ref nearestGap);
        return nearest;
    }

    private void CheckAspectRatio(float ratio, AspectRatio candidate, float candidateRatio, ref AspectRatio nearest, ref float nearestGap)
    {
        if (Mathf.Abs(ratio - candidateRatio) < nearestGap)
        {
            nearest = candidate;
            nearestGap = Mathf.Abs(ratio - candidateRatio);
        }
    }

    /// <summary>
    /// The general camera's centre, or the middle of one edge of its view, at z 0.
    /// </summary>
    public Vector3 GetCoordinate(ScreenCoordinate coordinate)
    {
        Camera cam = ServiceLocator.Camera.GetCameraByType(CameraType.General);
        Vector3 center = cam.transform.position;
        center.z = 0f;
        float halfHeight = cam.orthographicSize;
        float halfWidth = halfHeight * Screen.width / Screen.height;
        switch (coordinate)
        {
            case ScreenCoordinate.WorldSpaceTop:
                return center + Vector3.up * halfHeight;
            case ScreenCoordinate.WorldSpaceRight:
                return center + Vector3.right * halfWidth;
            case ScreenCoordinate.WorldSpaceBottom:
                return center + Vector3.down * halfHeight;
            case ScreenCoordinate.WorldSpaceLeft:
                return center + Vector3.left * halfWidth;
        }
        return center;
    }

    public float GetCameraSize()
    {
        return ServiceLocator.Camera.GetCameraByType(CameraType.General).orthographicSize;
    }
}
