namespace SinputSystems
{
    /// <summary>
    /// Keyboard is 0, so an unset device type reads as Keyboard. There is no None member.
    /// </summary>
    public enum InputDeviceType
    {
        Keyboard = 0,
        GamepadButton,
        GamepadAxis,
        Mouse,
        Virtual,
    }

    /// <summary>
    /// Members after None take implicit values, so inserting one shifts every later value. As it
    /// stands, UpArrow is 1, A is 5, Z is 30 and RightShift is 31.
    /// </summary>
    public enum KeyboardInputType
    {
        //
        // Default / Null
        //
        None = 0,

        //
        // Arrows
        //
        UpArrow, DownArrow, RightArrow, LeftArrow,

        //
        // Letters
        //
        A, B, C, D, E, F, G, H, I,
        J, K, L, M, N, O, P, Q, R, S,
        T, U, V, W, X, Y, Z,

        //
        // Modifiers
        //
        RightShift, LeftShift,
        RightControl, LeftControl,
        RightAlt, LeftAlt,

        //
        // These exist on both Mac and Windows keyboards, but have different names
        LeftCommand, LeftApple, LeftWindows,
        RightCommand, RightApple, RightWindows,

        AltGr,

        //
        // Others
        //
        Backspace, Delete, Tab, Clear, Return, Pause, Escape, Space,

        //
        // Keypad
        //
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6,
        Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus,
        KeypadPlus, KeypadEnter, KeypadEquals,

        //
        // Special Character Keys
        //
        Insert, Home, End, PageUp, PageDown,

        //
        // Function Keys
        //
        F1, F2, F3, F4, F5, F6, F7, F8,
        F9, F10, F11, F12, F13, F14, F15,

        //
        // Numbers, not keypad
        //
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        Alpha7, Alpha8, Alpha9,

        Exclaim,
        DoubleQuote,
        Hash,
        Dollar,
        Ampersand,
        Quote,
        LeftParen,
        RightParen,
        Asterisk,
        Plus,
        Comma,
        Minus,
        Period,
        Slash,
        Colon,
        Semicolon,
        Less,
        Equals,
        Greater,
        Question,
        At,
        LeftBracket,
        Backslash,
        RightBracket,
        Caret,
        Underscore,
        BackQuote,

        //
        // Miscellaneous Keys
        //
        Numlock, CapsLock, ScrollLock,
        Help, Print, SysReq,
        Break, Menu,
    }

    /// <summary>
    /// These values are also implicit. MouseMoveLeft is 1, MousePositionY is 11, and Mouse0 to
    /// Mouse6 are 12 to 18.
    /// </summary>
    public enum MouseInputType
    {
        None = 0,

        // Movement
        MouseMoveLeft, MouseMoveRight,
        MouseMoveUp, MouseMoveDown,
        MouseHorizontal, MouseVertical,

        // Scroll Wheel
        MouseScrollUp, MouseScrollDown, MouseScroll,

        // Absolute Positioning
        MousePositionX, MousePositionY,

        // Buttons
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    /// <summary>
    /// HELD is 0, so an unset ButtonAction reads as HELD.
    /// </summary>
    public enum ButtonAction
    {
        //  Used for InputAxis conversion
        HELD = 0, // Acts the same as default Unity bindings.


        //  Used for InputButton detection
        DOWN,  // Active when first pressed. 
        UP,    // Active when first released.
        NOTHING,      // Free real estate AKA Sinput can't even be bothered
        REPEATING // Acts like "bash"
    }

    /// <summary>
    /// Other is 0, the value an unset OSFamily takes.
    /// </summary>
    public enum OSFamily
    {
        Other = 0,
        MacOSX,
        Windows,
        Linux,
        Android,
        IOS,
        PS4,
        PSVita,
        XboxOne,
        Switch,
    }
}
