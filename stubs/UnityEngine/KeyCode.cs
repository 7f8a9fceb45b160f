// Stand-in for the game engine: the key codes the scripts name.
namespace UnityEngine
{
    /// <summary>
    /// Members count up from zero rather than taking Unity's KeyCode numbers.
    /// </summary>
    public enum KeyCode
    {
        None,
        A, C, D, E, F, I, Q, S, V, W, Z,
        Alpha1, Alpha2, Alpha3, Alpha4,
        Keypad1, Keypad2, Keypad3, Keypad4,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        F1, F2, F3,
        Escape, Pause, Tab, LeftShift, Underscore, Mouse0,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
        Joystick1Button0,
    }
}
