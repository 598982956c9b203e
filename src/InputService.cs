/*
 * Wraps Sinput button queries and Unity's mouse readings behind one gate: each button, swipe and
 * scroll query answers false, NOTHING or zero while input is disabled or a block timer runs.
 * Update counts the block down and records where the first mouse button went down, which
 * GetAnySwipe subtracts on release. Virtual buttons and toggles are plain keyed stores that the
 * gate does not touch, so they answer even while input is blocked.
 */
using System.Collections.Generic;
using SinputSystems;
using UnityEngine;

/// <summary>
/// Answers input queries through Sinput, unless input is disabled or blocked for a while. Registers
/// itself on Awake.
/// </summary>
public class InputService : MonoBehaviour, IInputService
{
    private InputMode inputMode;
    private bool disabled;
    /// <summary>
    /// Seconds left of a block set by BlockInputs; any value above 0 blocks.
    /// </summary>
    private float blockTimer;
    /// <summary>
    /// Multiplies swipes and scroll deltas; 1 leaves them as read.
    /// </summary>
    private float mouseSensitivity = 1f;
    /// <summary>
    /// Screen position in pixels of the last press of the first mouse button, kept until the next
    /// press.
    /// </summary>
    private Vector3 swipeStart;
    /// <summary>
    /// Values stay until overwritten or cleared; nothing resets them each frame.
    /// </summary>
    private Dictionary<string, ButtonAction> virtualButtons = new Dictionary<string, ButtonAction>();
    private Dictionary<string, bool> toggles = new Dictionary<string, bool>();

    #region Life Cycle
    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Input = this;
    }

    private void Update()
    {
        if (blockTimer > 0)
        {
            // Unscaled time, so a block set while Time.timeScale is 0 still runs out; the timer
            // may end slightly below zero.
            blockTimer -= Time.unscaledDeltaTime;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Recorded even while blocked, so a swipe begun during a block still measures from its
            // true start.
            swipeStart = Input.mousePosition;
        }
    }

    private bool IsBlocked()
    {
        return disabled || blockTimer > 0;
    }
    #endregion Life Cycle

    #region Modes
    /// <summary>
    /// Also ends DisableInput.
    /// </summary>
    public void SetInputMode(InputMode newMode)
    {
        inputMode = newMode;
        disabled = false;
    }

    public InputMode GetInputMode()
    {
        return inputMode;
    }

    /// <summary>
    /// Every query answers false or NOTHING until the next SetInputMode.
    /// </summary>
    public void DisableInput()
    {
        disabled = true;
    }

    /// <summary>
    /// A new call replaces the time left rather than adding to it, and the default 0 ends any
    /// running block at once.
    /// </summary>
    public void BlockInputs(float duration = 0)
    {
        blockTimer = duration;
    }
    #endregion Modes

    #region Buttons
    public bool GetButton(string button, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        return !IsBlocked() && Sinput.GetButton(button, slot);
    }

    public bool GetButtonDown(string button, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        return !IsBlocked() && Sinput.GetButtonDown(button, slot);
    }

    public bool GetButtonUp(string button, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        return !IsBlocked() && Sinput.GetButtonUp(button, slot);
    }

    public bool GetButtonDownRepeating(string button, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        return !IsBlocked() && Sinput.GetButtonDownRepeating(button, slot);
    }

    public ButtonAction GetButtonAction(string button, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        // The order settles overlaps: a button pressed this frame answers DOWN rather than HELD,
        // and a press and release in one frame answers DOWN. Each check passes the gate, so
        // blocked input gives NOTHING.
        if (GetButtonDown(button, slot))
        {
            return ButtonAction.DOWN;
        }
        if (GetButtonUp(button, slot))
        {
            return ButtonAction.UP;
        }
        if (GetButton(button, slot))
        {
            return ButtonAction.HELD;
        }
        return ButtonAction.NOTHING;
    }
    #endregion Buttons

    #region Virtual Buttons
    public void SetVirtualButton(string inputId, ButtonAction action)
    {
        virtualButtons[inputId] = action;
    }

    public ButtonAction GetVirtualButtonAction(string inputId)
    {
        ButtonAction action;
        // An id never set, or cleared by ResetAllVirtualInputs, answers NOTHING.
        if (virtualButtons.TryGetValue(inputId, out action))
        {
            return action;
        }
        return ButtonAction.NOTHING;
    }

    public void ResetAllVirtualInputs()
    {
        virtualButtons.Clear();
    }
    #endregion Virtual Buttons

    #region Mouse
    /// <summary>
    /// The mouse's movement from the press of its first button to this frame's release, else zero.
    /// </summary>
    public Vector2 GetAnySwipe()
    {
        // Only the release frame answers; e.g. press at (100, 200), release at (160, 180) with
        // sensitivity 2 gives (120, -40).
        if (IsBlocked() || !Input.GetMouseButtonUp(0))
        {
            return Vector2.zero;
        }
        return (Input.mousePosition - swipeStart) * mouseSensitivity;
    }

    public Vector2 GetMouseScroll()
    {
        if (IsBlocked())
        {
            return Vector2.zero;
        }
        return Input.mouseScrollDelta * mouseSensitivity;
    }

    public void SetMouseSensitivity(float newMouseSensitivity)
    {
        mouseSensitivity = newMouseSensitivity;
    }
    #endregion Mouse

    #region Toggles
    public void SetToggle(string button, bool enable)
    {
        // Setting a toggle again overwrites its value.
        toggles[button] = enable;
    }

    /// <summary>
    /// A toggle never set answers the value given.
    /// </summary>
    public bool GetToggle(string button, bool enable)
    {
        bool value;
        if (toggles.TryGetValue(button, out value))
        {
            return value;
        }
        return enable;
    }
    #endregion Toggles
}
