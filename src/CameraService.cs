/*
 * Gives other code one place to reach the cameras, their controllers, the shared shake and the
 * flash, through the ServiceLocator.Camera slot that Awake fills. Each camera call looks up the
 * first controller of the requested CameraType in cameraControllers and acts on it. Shake and
 * flash calls go to the single cameraShake and cameraFlash components.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reaches the camera controllers by type, and the camera shake and flash. Registers itself on Awake.
/// </summary>
public class CameraService : MonoBehaviour, ICameraService
{
    /// <summary>
    /// Each CameraType the other methods are asked for must appear in this list. Lookups take the
    /// first controller of that type.
    /// </summary>
    public List<CameraController> cameraControllers;
    public CameraShake cameraShake;
    public CameraFlash cameraFlash;

    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        // The last CameraService to wake replaces any earlier one in the locator.
        ServiceLocator.Camera = this;
    }

    public CameraController GetCameraControllerByType(CameraType type)
    {
        foreach (CameraController controller in cameraControllers)
        {
            if (controller.type == type)
            {
                return controller;
            }
        }

        // When no controller matches, the result is null. Every method below dereferences the
        // result without checking.
        return null;
    }

    public Camera GetCameraByType(CameraType type)
    {
        return GetCameraControllerByType(type).cam;
    }

    public bool GetCameraActiveByType(CameraType type)
    {
        return GetCameraByType(type).enabled;
    }

    public Camera SetCameraActiveByType(CameraType type, bool active = true)
    {
        Camera cam = GetCameraByType(type);
        cam.enabled = active;
        // The camera is returned so a caller can use it right after turning it on or off.
        return cam;
    }

    public void MoveZoomCamera(CameraType cam, Vector3 position, float zoomFactor, float duration)
    {
        GetCameraControllerByType(cam).StartMoveZoom(position, zoomFactor, duration);
    }

    public void MoveZoomCameraToHome(CameraType cam, float duration)
    {
        GetCameraControllerByType(cam).StartMoveZoomToHome(duration);
    }

    public void MoveCameraToPosition(CameraType cam, Vector3 position, float duration)
    {
        GetCameraControllerByType(cam).StartMove(position, duration);
    }

    public void MoveCameraToHome(CameraType cam, float duration)
    {
        GetCameraControllerByType(cam).StartMoveToHome(duration);
    }

    public void SetCameraZoom(CameraType cam, float zoomFactor, float duration)
    {
        GetCameraControllerByType(cam).StartZoom(zoomFactor, duration);
    }

    public void SetCameraZoomToHome(CameraType cam, float duration)
    {
        GetCameraControllerByType(cam).StartZoomToHome(duration);
    }

    public void ShakeAllCamerasForTimeWithPower(float power, float time, bool overrideShake = false)
    {
        cameraShake.StartShake(cameraControllers, power, time, overrideShake);
    }

    public void ShakeCamerasForTimeWithPower(List<CameraType> camTypes, float power, float time, bool overrideShake = false)
    {
        List<CameraController> controllers = new List<CameraController>();
        // The list follows camTypes in order, so a type named twice is passed to the shake twice.
        foreach (CameraType camType in camTypes)
        {
            controllers.Add(GetCameraControllerByType(camType));
        }
        cameraShake.StartShake(controllers, power, time, overrideShake);
    }

    public void StopCameraShake()
    {
        cameraShake.StopShake();
    }

    public void FlashCameraToColorWithTime(Color color, float time)
    {
        // Colour and time go straight to the one flash renderer on the general camera.
        cameraFlash.StartFlash(color, time);
    }

    public void StopCameraFlash()
    {
        cameraFlash.StopFlash();
    }
}
