/*
 * Maps a ScreenCoordinate to a Vector3 and reports the aspect ratio and camera size.
 */
using UnityEngine;

public interface ICoordinateService
{
    Vector3 GetCoordinate(ScreenCoordinate coordinate);
    AspectRatio GetCurrentAspectRatio();
    float GetCameraSize();
}
