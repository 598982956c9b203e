// Replacement of the Sinput input library's missing part (stubs/Sinput), written from the game's
// calls, not the library's code: the named controls read the keyboard of the engine stand-in.
using System.Collections.Generic;
using System.Linq;
using SinputSystems;
using UnityEngine;

namespace SinputSystems
{
    public enum InputDeviceSlot
    {
        any,
        keyboard,
    }
}

namespace SinputSystems.Examples
{
    public class MultiplayerPlayer : MonoBehaviour
    {
        public InputDeviceSlot playerSlot;
    }
}

public static class Sinput
{
    /// <summary>A held control repeats after this delay, then at this interval.</summary>
    public const float repeatDelay = 0.4f;
    public const float repeatInterval = 0.15f;

    private static readonly Dictionary<string, KeyCode[]> controls = new Dictionary<string, KeyCode[]>
    {
        { "Up", new[] { KeyCode.UpArrow } },
        { "Down", new[] { KeyCode.DownArrow } },
        { "Left", new[] { KeyCode.LeftArrow } },
        { "Right", new[] { KeyCode.RightArrow } },
        { "Submit", new[] { KeyCode.Return } },
        { "Cancel", new[] { KeyCode.Backspace } },
        { "Fire", new[] { KeyCode.Z, KeyCode.Space } },
        { "Join", new[] { KeyCode.Return } },
    };

    /// <summary>When each held key was seen going down, for the repeat.</summary>
    private static readonly Dictionary<KeyCode, float> pressedAt = new Dictionary<KeyCode, float>();

    private static KeyCode[] Keys(string control, InputDeviceSlot slot)
    {
        if (slot != InputDeviceSlot.any && slot != InputDeviceSlot.keyboard)
        {
            return new KeyCode[0];
        }
        return controls.TryGetValue(control, out KeyCode[] keys) ? keys : new KeyCode[0];
    }

    public static bool GetButton(string control, InputDeviceSlot slot = InputDeviceSlot.any) => Keys(control, slot).Any(Input.GetKey);
    public static bool GetButtonDown(string control, InputDeviceSlot slot = InputDeviceSlot.any) => Keys(control, slot).Any(Input.GetKeyDown);
    public static bool GetButtonUp(string control, InputDeviceSlot slot = InputDeviceSlot.any) => Keys(control, slot).Any(Input.GetKeyUp);

    /// <summary>True on the press, then every repeatInterval once the control has been held for repeatDelay.</summary>
    public static bool GetButtonDownRepeating(string control, InputDeviceSlot slot = InputDeviceSlot.any)
    {
        foreach (KeyCode key in Keys(control, slot))
        {
            float held = HeldTime(key);
            float before = held - Time.unscaledDeltaTime;
            if (Input.GetKeyDown(key) || (held >= repeatDelay && (before < repeatDelay || (int)((held - repeatDelay) / repeatInterval) > (int)((before - repeatDelay) / repeatInterval))))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Seconds since the key was seen going down (from now when its press went unseen), 0 when it is up.</summary>
    private static float HeldTime(KeyCode key)
    {
        if (!Input.GetKey(key))
        {
            pressedAt.Remove(key);
            return 0f;
        }
        if (Input.GetKeyDown(key) || !pressedAt.ContainsKey(key))
        {
            pressedAt[key] = Time.unscaledTime;
        }
        return Time.unscaledTime - pressedAt[key];
    }

    /// <summary>The slot whose key for the control went down this frame, else InputDeviceSlot.any.</summary>
    public static InputDeviceSlot GetSlotPress(string control)
    {
        return GetButtonDown(control, InputDeviceSlot.keyboard) ? InputDeviceSlot.keyboard : InputDeviceSlot.any;
    }
}
