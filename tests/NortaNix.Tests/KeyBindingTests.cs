using UnityEngine;
using Xunit;

public class KeyBindingTests
{
    [Fact]
    public void ActionsReadTheirKeyboardAndGamepadKeys()
    {
        Assert.Equal(KeyCode.F3, new KeyBoardBindings().GetCurrentBinding("NextCharacter"));
        Assert.Equal(KeyCode.Escape, new KeyBoardBindings().GetCurrentBinding("Pause", 0));
        Assert.Equal(KeyCode.JoystickButton9, new ControllerBindings().GetCurrentBinding("NextCharacter"));
        Assert.Equal(KeyCode.None, new KeyBoardBindings().GetCurrentBinding("Jump"));
    }
}
