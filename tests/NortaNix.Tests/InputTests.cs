/*
 * Checks the keyboard and gamepad binding tables and the per-frame input handling in battle and in
 * the developer overlay. Bindings are read by action name plus a set index, 0 or 1.
 * TestScene.Frame runs one frame with the given keys pressed, while Input.SetKey and SetAxis hold
 * state across frames, so tests that set them clear them again.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
    [Fact]
    public void ActionsReadTheirKeyboardAndGamepadKeys()
    {
        // NextCharacter is F3 in both keyboard sets, so the one-argument call gives F3 either way;
        // an unknown action such as Jump gives None.
        Assert.Equal(KeyCode.F3, new KeyBoardBindings().GetCurrentBinding("NextCharacter"));
        Assert.Equal(KeyCode.Escape, new KeyBoardBindings().GetCurrentBinding("Pause", 0));
        Assert.Equal(KeyCode.Mouse0, new KeyBoardBindings().GetCurrentBinding("Interact", 1));
        Assert.Equal(KeyCode.JoystickButton9, new ControllerBindings().GetCurrentBinding("NextCharacter"));
        Assert.Equal(KeyCode.JoystickButton2, new ControllerBindings().GetCurrentBinding("Ability4", 1));
        Assert.Equal(KeyCode.None, new KeyBoardBindings().GetCurrentBinding("Jump"));
    }

    [Fact]
    public void RebindingTakesKeyNamesAndLeavesTheDefaultsAlone()
    {
        // Keys are given by name and parsed into KeyCode; a name that does not parse becomes
        // Underscore. Changes stay inside this instance: the default set and a new
        // KeyBoardBindings still give Escape for Pause.
        KeyBoardBindings keyboard = new KeyBoardBindings();
        keyboard.SetKeyBindings("Pause", "V", 0);
        keyboard.SetKeyBindings("Pause", "JoystickButton12", 1);
        keyboard.SetKeyBindings("Interact", "NoSuchKey", 0);
        // CurrentBindingSet takes an action index, Pause being the first, and returns that
        // action's key in set 0 and in set 1.
        Assert.Equal(new[] { KeyCode.V, KeyCode.JoystickButton12 }, keyboard.CurrentBindingSet(0));
        Assert.Equal(KeyCode.Underscore, keyboard.GetCurrentBinding("Interact", 0));
        Assert.Equal(KeyCode.Escape, keyboard.GetDefaultOverWorldKeySet(0)[0]);
        Assert.Equal(KeyCode.Escape, new KeyBoardBindings().GetCurrentBinding("Pause", 0));

        // LoadKeyboardBindings puts back Escape and F for Pause and Interact in set 0.
        keyboard.LoadKeyboardBindings();
        Assert.Equal(new[] { KeyCode.Escape, KeyCode.F }, new[] { keyboard.GetCurrentBinding("Pause", 0), keyboard.GetCurrentBinding("Interact", 0) });
        // The controller's set 1 key for Ability3 is Joystick1Button0.
        Assert.Equal(KeyCode.Joystick1Button0, new ControllerBindings().GetCurrentBinding("Ability3", 1));
    }

    [Fact]
    public void MovementKeysAxesAndDefaultSets()
    {
        KeyBoardBindings keyboard = new KeyBoardBindings();
        // Two keys per direction, in the order up, down, left, right; the axis names give one
        // entry per direction.
        Assert.Equal(new[] { KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow, KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow },
            keyboard.GetMovementKeys());
        Assert.Equal(new[] { "Vertical", "Vertical", "Horizontal", "Horizontal" }, keyboard.GetMovementAxisNames());

        KeyCode[] first = { KeyCode.Escape, KeyCode.I, KeyCode.E, KeyCode.Q, KeyCode.LeftShift, KeyCode.F,
            KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.F3, KeyCode.F2 };
        KeyCode[] second = { KeyCode.Pause, KeyCode.F1, KeyCode.C, KeyCode.Z, KeyCode.Tab, KeyCode.Mouse0,
            KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad3, KeyCode.Keypad4, KeyCode.F3, KeyCode.F2 };
        // Any index of 0 or below picks the first default set and any index above 0 the second.
        // Both hold twelve actions, with Pause first, Interact sixth and NextCharacter eleventh.
        Assert.Equal(first, keyboard.GetDefaultOverWorldKeySet(0));
        Assert.Equal(first, keyboard.GetDefaultOverWorldKeySet(-3));
        Assert.Equal(second, keyboard.GetDefaultOverWorldKeySet(1));
        Assert.Equal(second, keyboard.GetDefaultOverWorldKeySet(5));
    }

    [Fact]
    public void GamepadInputIsAHeldButtonOrAnAxisOffZero()
    {
        ControllerBindings pad = new ControllerBindings();
        try
        {
            // A held joystick button or a Triggers axis away from zero counts as gamepad input, a
            // held keyboard key does not; -0.5 shows that negative values count too.
            Assert.False(pad.isControllerInput());
            Input.SetKey(KeyCode.JoystickButton19, true);
            Assert.True(pad.isControllerInput());
            Input.SetKey(KeyCode.JoystickButton19, false);
            Input.SetKey(KeyCode.V, true);
            Assert.False(pad.isControllerInput());
            Input.SetAxis("Triggers", -0.5f);
            Assert.True(pad.isControllerInput());
        }
        finally
        {
            Input.SetKey(KeyCode.JoystickButton19, false);
            Input.SetKey(KeyCode.V, false);
            Input.SetAxis("Triggers", 0);
        }
    }

    [Fact]
    public void CombatKeysActOncePerPress()
    {
        // Each key is down for a single frame: F3 selects the first party member, Alex, and E then
        // Q move the ability page to 1 and back to 0.
        TestScene.StartBattle();
        TestScene.Frame(KeyCode.F3);
        Character alex = GameManager.Party().SelectedCharacter;
        Assert.Equal("Alex", alex.character.CharacterName);
        TestScene.Frame(KeyCode.E);
        Assert.Equal(1, alex.currentAbilityPage);
        TestScene.Frame(KeyCode.Q);
        Assert.Equal(0, alex.currentAbilityPage);

        // A new battle in gamepad mode: two JoystickButton9 presses land on Dan, the second
        // member, and JoystickButton5 turns the page.
        TestScene.StartBattle(gamepad: true);
        TestScene.Frame(KeyCode.JoystickButton9);
        TestScene.Frame(KeyCode.JoystickButton9);
        Assert.Equal("Dan", GameManager.Party().SelectedCharacter.character.CharacterName);
        TestScene.Frame(KeyCode.JoystickButton5);
        Assert.Equal(1, GameManager.Party().SelectedCharacter.currentAbilityPage);
    }

    [Fact]
    public void DeveloperOverlayShowsThePartyAndFiresTypedCommands()
    {
        // The same F3 frame brings up the overlay, which lists both party counts, the selected
        // character and each character's hp.
        TestScene.StartBattle();
        TestScene.Frame(KeyCode.F3);
        Assert.Contains("Player Party count: [4]", GUILayout.drawn);
        Assert.Contains("Enemy Party Count:2]", GUILayout.drawn);
        Assert.Contains("Selected Player Character [Alex]", GUILayout.drawn);
        Assert.Contains("Alex hp is:[140]", GUILayout.drawn);
        Assert.Contains("Shade hp is:[120]", GUILayout.drawn);

        Character[] party = GameManager.Party().GetPartyMembers;
        // A typed command waits: one frame with no keys leaves every member's energy below 100. It
        // fires when C and V are down in the same frame.
        GUILayout.typed = "Power Overwhelming";
        TestScene.Frame();
        Assert.All(party, c => Assert.True(c.CurrentEnergy < 100));
        TestScene.Frame(KeyCode.C, KeyCode.V);
        Assert.All(party, c => Assert.Equal(100f, c.CurrentEnergy));

        GUILayout.typed = "Give Me Strength";
        TestScene.Frame();
        // C and V pressed in separate frames do not fire the command, so Alex keeps Might 6.
        TestScene.Frame(KeyCode.C);
        TestScene.Frame(KeyCode.V);
        Assert.Equal(6f, party[0].character.CharacterStats.MIGHT);
        TestScene.Frame(KeyCode.C, KeyCode.V);
        Assert.All(party, c => Assert.Equal(500f, c.character.CharacterStats.MIGHT));
        Assert.All(party, c => Assert.Equal(1500f, c.character.CharacterStats.PHYSICALDAMAGE));

        GUILayout.typed = "Over 9000";
        TestScene.Frame();
        // C held through Input.SetKey while V is pressed in a frame also fires the command.
        Input.SetKey(KeyCode.C, true);
        TestScene.Frame(KeyCode.V);
        Input.SetKey(KeyCode.C, false);
        Assert.All(party, c => Assert.Equal(9000f, c.character.CharacterStats.ACUMEN));
    }
}
