/*
 * Camera control keyed by CameraType: lookup of the Camera or its CameraController, activation,
 * moving and zooming to a target or back home, shaking and color flashing. Each move and zoom call
 * takes a duration, and shaking can target all cameras or a given list.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICameraService
{
    Camera GetCameraByType(CameraType type);
    CameraController GetCameraControllerByType(CameraType type);
    bool GetCameraActiveByType(CameraType type);
    /// <summary>
    /// Returns the Camera of the given type, and active defaults to true.
    /// </summary>
    Camera SetCameraActiveByType(CameraType type, bool active = true);
    void MoveZoomCamera(CameraType cam, Vector3 position, float zoomFactor, float duration);
    void MoveZoomCameraToHome(CameraType cam, float duration);
    void MoveCameraToPosition(CameraType cam, Vector3 position, float duration);
    void MoveCameraToHome(CameraType cam, float duration);
    void SetCameraZoom(CameraType cam, float zoomFactor, float duration);
    void SetCameraZoomToHome(CameraType cam, float duration);
    /// <summary>
    /// overrideShake defaults to false in both shake calls.
    /// </summary>
    void ShakeAllCamerasForTimeWithPower(float power, float time, bool overrideShake = false);
    void ShakeCamerasForTimeWithPower(List<CameraType> camTypes, float power, float time, bool overrideShake = false);
    void StopCameraShake();
    void FlashCameraToColorWithTime(Color color, float time);
    void StopCameraFlash();
}
