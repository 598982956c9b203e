/*
 * Input access built on Sinput types: button state queries per device slot, virtual buttons set to
 * a ButtonAction, toggles, swipe and scroll vectors, an input mode, mouse sensitivity, disabling,
 * and timed blocking.
 */
using SinputSystems;
using UnityEngine;

public interface IInputService
{
    void SetInputMode(InputMode newMode);
    InputMode GetInputMode();
    void DisableInput();
    /// <summary>
    /// Each button query defaults its slot to InputDeviceSlot.any.
    /// </summary>
    bool GetButton(string button, InputDeviceSlot slot = InputDeviceSlot.any);
    bool GetButtonDown(string button, InputDeviceSlot slot = InputDeviceSlot.any);
    bool GetButtonUp(string button, InputDeviceSlot slot = InputDeviceSlot.any);
    bool GetButtonDownRepeating(string button, InputDeviceSlot slot = InputDeviceSlot.any);
    ButtonAction GetButtonAction(string button, InputDeviceSlot slot = InputDeviceSlot.any);
    /// <summary>
    /// duration defaults to 0.
    /// </summary>
    void BlockInputs(float duration = 0);
    void SetVirtualButton(string inputId, ButtonAction action);
    ButtonAction GetVirtualButtonAction(string inputId);
    void ResetAllVirtualInputs();
    Vector2 GetAnySwipe();
    Vector2 GetMouseScroll();
    void SetToggle(string button, bool enable);
    bool GetToggle(string button, bool enable);
    void SetMouseSensitivity(float sensitivity);
}
