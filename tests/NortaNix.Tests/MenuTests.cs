/*
 * Drives the pause, options, help and status menus and the sound manager through simulated frames.
 * GameManager.OptionController is the menu that receives input: opening a child window makes it
 * the controller and hides the parent's children, and LeftShift hands control back and shows the
 * parent again. A new option list starts with nothing chosen, so the first E chooses index 0 and
 * the first Q the last index, and both directions wrap. Game state changes decide which menu gets
 * control, whether Escape pauses and which theme plays.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// One frame per key, in order, so repeated keys count as separate presses.
    /// </summary>
    static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            TestScene.Frame(key);
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// Shown and Hidden look only at the direct children's own active flags, not at the window
    /// itself; a window with no children counts as both.
    /// </summary>
    static bool Shown(GameObject window)
    {
        return window.transform.Cast<Transform>().All(child => child.gameObject.activeSelf);
    }

    static bool Hidden(GameObject window)
    {
        return window.transform.Cast<Transform>().All(child => !child.gameObject.activeSelf);
    }

    /// <summary>
    /// The menu's option labels in list order.
    /// </summary>
    static string[] Messages(GenericMenuController menu)
    {
        return menu.optionController.GetOption.Select(o => o.message).ToArray();
    }

    /// <summary>
    /// Steps the pause menu both ways, opens a child window from it and cancels back.
    /// </summary>
    [Fact]
    public void PauseMenuKeysStepWrapActivateAndCancelToTheParent()
    {
        TestScene.StartBattle();
        Press(KeyCode.Escape);
        PauseMenuController pause = Find("PauseMenu").GetComponent<PauseMenuController>();
        Assert.Same(pause, GameManager.OptionController);
        Assert.Equal(new[] { "Options", "Status", "Help", "Exit" }, Messages(pause));

        // New list: Q goes to the last option, 3; E wraps to 0 and Q back to 3; then E, E, Q steps
        // 0, 1, 0, leaving only option 0 selected.
        Press(KeyCode.Q);
        Assert.Equal(3, pause.optionController.CurrentOption);
        Press(KeyCode.E);
        Assert.Equal(0, pause.optionController.CurrentOption);
        Press(KeyCode.Q);
        Assert.Equal(3, pause.optionController.CurrentOption);
        Press(KeyCode.E, KeyCode.E, KeyCode.Q);
        Assert.Equal(0, pause.optionController.CurrentOption);
        Assert.Equal(new[] { true, false, false, false }, pause.optionController.GetOption.Select(o => o.Selected));

        // F activates Options at index 0: it opens from a prefab as "OptionsWindow(Clone)", takes
        // control, and the pause window's children are hidden.
        Press(KeyCode.F);
        GameObject options = Find("OptionsWindow(Clone)");
        Assert.Same(options.GetComponent<OptionsMenuController>(), GameManager.OptionController);
        Assert.True(Hidden(pause.gameObject));

        Press(KeyCode.LeftShift);
        Assert.Same(pause, GameManager.OptionController);
        Assert.True(Shown(pause.gameObject));
        Assert.True(Hidden(options));

        // Pause kept its choice at 0, so E, E, F opens Help at index 2.
        Press(KeyCode.E, KeyCode.E, KeyCode.F);
        GenericMenuController help = Find("HelpWindow(Clone)").GetComponent<GenericMenuController>();
        Assert.Same(help, GameManager.OptionController);
        // Adding StartGenericMenu to the help window and running a frame leaves its option list
        // empty.
        help.gameObject.AddComponent<StartGenericMenu>();
        TestScene.Frame();
        Assert.Empty(Messages(help));
    }

    [Fact]
    public void PauseMenuOpensOptionsWithAudioKeybindingsAndCloseThenHelpAndExit()
    {
        TestScene.StartBattle();
        PauseMenuController pause = Find("PauseMenu").GetComponent<PauseMenuController>();
        // Escape opens pause, E chooses Options and F opens it; E, E then moves the new options
        // list to Video at index 1.
        Press(KeyCode.Escape, KeyCode.E, KeyCode.F, KeyCode.E, KeyCode.E);
        GameObject options = Find("OptionsWindow(Clone)");
        OptionsMenuController optionsMenu = options.GetComponent<OptionsMenuController>();
        Assert.Same(optionsMenu, GameManager.OptionController);
        Assert.Equal(new[] { "None", "Video", "Audio", "Keybindings", "TextSpeed", "Resolution", "Close" }, Messages(optionsMenu));

        // Each pass steps one option on, Audio at 2 and then Keybindings at 3, opens it, and
        // cancels back to options.
        foreach (string window in new[] { "AudioWindow(Clone)", "KeybindingsWindow(Clone)" })
        {
            Press(KeyCode.E, KeyCode.F);
            GameObject child = Find(window);
            Assert.Same(child.GetComponent<GenericMenuController>(), GameManager.OptionController);
            Assert.True(Shown(child));
            Assert.True(Hidden(options));
            Press(KeyCode.LeftShift);
            Assert.Same(optionsMenu, GameManager.OptionController);
            Assert.True(Shown(options));
            Assert.True(Hidden(child));
        }

        // Three more steps reach Close at 6; activating it destroys the options window, so the
        // Unity null check on it fails and pause takes control again.
        Press(KeyCode.E, KeyCode.E, KeyCode.E, KeyCode.F);
        Assert.False(options);
        Assert.Same(pause, GameManager.OptionController);
        Assert.True(Shown(pause.gameObject));

        Press(KeyCode.E, KeyCode.E, KeyCode.F);
        Assert.Same(Find("HelpWindow(Clone)").GetComponent<GenericMenuController>(), GameManager.OptionController);
        // Cancelling Help returns to pause at index 2, so one E reaches Exit at 3; only the F
        // press sets isQuitting.
        Press(KeyCode.LeftShift, KeyCode.E);
        Assert.False(Application.isQuitting);
        Press(KeyCode.F);
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void StatusWindowShowsTheChosenPartyMember()
    {
        TestScene.StartBattle();
        // E, E chooses Status at index 1; one extra frame fills in the window's text.
        Press(KeyCode.Escape, KeyCode.E, KeyCode.E, KeyCode.F);
        GameObject status = Find("StatusWindow(Clone)");
        Assert.Same(status.GetComponent<StatusWindowController>(), GameManager.OptionController);
        TestScene.Frame();
        // Reads the text of the GUIText child with the given object name.
        Func<string, string> text = name => status.transform.GetComponentsInChildren<GUIText>().First(t => t.name == name).text;

        Assert.Equal("Alex", text("CharacterName"));
        Assert.Equal("Lv.3", text("Level"));
        Assert.Equal(new[] { "Power Strike", "Provoke", "Crushing Blow", "Venom Dart", "Shockwave", "Barrier", "Mend", "Purify" },
            Enumerable.Range(1, 8).Select(i => text("Ability" + i)));
        // The StatWindow children's texts, in child order.
        Assert.Equal(new[] { "6", "14", "4", "24", "4", "3", "18", "140", "12", "16", "8", "6" },
            status.transform.Find("StatWindow").Cast<Transform>().Select(t => t.GetComponent<GUIText>().text));

        // The status window has its own list: E, E chooses index 1, the second party member, Dan.
        Press(KeyCode.E, KeyCode.E, KeyCode.F);
        Assert.Equal("Dan", text("CharacterName"));
        Assert.Equal("160", text("MaxHealth"));
    }

    [Fact]
    public void MainMenuStatePlaysTheTitleThemeAndGivesControlToTheMainMenu()
    {
        TestScene.StartBattle();
        GameObject menuObject = new GameObject("MainMenu");
        GenericMenuController mainMenu = menuObject.AddComponent<GenericMenuController>();
        InputController input = Find("InputManager").GetComponent<InputController>();
        // Appends a controller on an object named MainMenu to the input manager's list, so
        // switching to the MainMenu state has a menu to hand control to.
        input.menuControllers = input.menuControllers.Append(mainMenu).ToArray();
        SoundManager sound = Find("SoundManager").GetComponent<SoundManager>();
        AudioSource audio = sound.GetComponent<AudioSource>();

        // Entering MainMenu plays the title theme on a loop and gives control to the main menu.
        GameManager.Instance().GAMESTATE = GameManager.GameState.MainMenu;
        Assert.Same(sound.titleTheme, audio.clip);
        Assert.True(audio.loop);
        Assert.True(audio.isPlaying);
        Assert.Same(mainMenu, GameManager.OptionController);

        // Setting the state it already has does nothing: the music stays stopped and the pause
        // menu keeps control.
        audio.Stop();
        GameManager.OptionController = input.pauseMenu;
        GameManager.Instance().GAMESTATE = GameManager.GameState.MainMenu;
        Assert.False(audio.isPlaying);
        Assert.Same(input.pauseMenu, GameManager.OptionController);

        // Escape does not pause in MainMenu: the state is unchanged, time scale stays 1 and the
        // pause window stays hidden.
        Press(KeyCode.Escape);
        Assert.Equal(GameManager.GameState.MainMenu, GameManager.Instance().GAMESTATE);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hidden(input.pauseMenu.gameObject));

        // Switching to GameScreen neither starts music nor moves control away from the pause menu.
        GameManager.Instance().GAMESTATE = GameManager.GameState.GameScreen;
        Assert.Equal(GameManager.GameState.GameScreen, GameManager.Instance().GAMESTATE);
        Assert.False(audio.isPlaying);
        Assert.Same(input.pauseMenu, GameManager.OptionController);

        // Escape in GameScreen pauses with time scale 0; going back to MainMenu sets it to 1,
        // hides pause and gives control to the main menu.
        Press(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        GameManager.Instance().GAMESTATE = GameManager.GameState.MainMenu;
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hidden(input.pauseMenu.gameObject));
        Assert.Same(mainMenu, GameManager.OptionController);
        GameManager.OptionController = null;
        Assert.Null(GameManager.OptionController);
    }

    [Fact]
    public void SoundManagerPlaysThemesAndScalesVolumes()
    {
        TestScene.StartBattle();
        SoundManager sound = Find("SoundManager").GetComponent<SoundManager>();
        AudioSource audio = sound.GetComponent<AudioSource>();

        // The title theme loops, while Michael's theme plays once.
        sound.PlayTitleTheme();
        Assert.Same(sound.titleTheme, audio.clip);
        Assert.True(audio.loop && audio.isPlaying);
        sound.PlayMichaelsTheme();
        Assert.Same(sound.michaelsTheme, audio.clip);
        Assert.False(audio.loop);
        Assert.True(audio.isPlaying);

        // A copy made after musicLevel is set to 40 starts with volume 0.4, the level divided by
        // 100.
        sound.musicLevel = 40;
        GameObject quieter = (GameObject)UnityEngine.Object.Instantiate(sound.gameObject, sound.transform.position, Quaternion.identity);
        Assert.Equal(0.4f, quieter.GetComponent<AudioSource>().volume);

        // AdjustVolume(4) gives level 50 and volume 0.5; AdjustEffectVolume(2) gives effects level
        // 25 and leaves the music source at 0.5.
        sound.AdjustVolume(4);
        Assert.Equal(50f, sound.musicLevel);
        Assert.Equal(0.5f, audio.volume);
        sound.AdjustEffectVolume(2);
        Assert.Equal(25f, sound.soundFxLevel);
        Assert.Equal(0.5f, audio.volume);
    }

    [Fact]
    public void OptionControllersWrapBothWays()
    {
        TestScene.Reset();
        GameObject target = new GameObject("Menu");
        target.AddComponent<GenericMenuController>();
        // The two OptionController types are driven through dynamic so one loop runs the same
        // steps on both.
        Func<dynamic>[] makers =
        {
            () => Build(new NortaNix.Input.OptionController(), () => new NortaNix.Input.Option(), target),
            () => Build(new NortaNix.RPG.OptionController(), () => new NortaNix.RPG.Option(), target),
        };
        foreach (Func<dynamic> make in makers)
        {
            // New list of three: Next gives 0, Previous wraps to 2, Next wraps to 0, then Next and
            // Previous return to 0; only option 0 ends up selected.
            dynamic c = make();
            c.NextOption();
            Assert.Equal(0, (int)c.CurrentOption);
            c.PreviousOption();
            Assert.Equal(2, (int)c.CurrentOption);
            c.NextOption();
            Assert.Equal(0, (int)c.CurrentOption);
            c.NextOption();
            c.PreviousOption();
            Assert.Equal(0, (int)c.CurrentOption);
            Assert.Equal(new[] { true, false, false }, ((object[])c.GetOption).Select(o => (bool)((dynamic)o).Selected));

            // Another new list: Previous as the first move goes straight to the last option, 2.
            c = make();
            c.PreviousOption();
            Assert.Equal(2, (int)c.CurrentOption);
            c.NextOption();
            Assert.Equal(0, (int)c.CurrentOption);
            Assert.Equal(new[] { true, false, false }, ((object[])c.GetOption).Select(o => (bool)((dynamic)o).Selected));
        }
    }

    /// <summary>
    /// Adds three options in order, each aimed at the target GameObject through messagee, with its
    /// own label and a shared selected label.
    /// </summary>
    static dynamic Build(dynamic controller, Func<dynamic> option, GameObject target)
    {
        for (int i = 0; i < 3; i++)
        {
            dynamic o = option();
            o.messagee = target;
            o.message = "Option" + i;
            o.selectedMessage = "OptionSelected";
            controller.AddOption(o);
        }
        return controller;
    }

    /// <summary>
    /// Both controllers sit on one GameObject: the options controller ignores "Exit" and an unknown
    /// state, while the pause controller's "Exit" quits, so a state reaches only the controller it
    /// is called on.
    /// </summary>
    [Fact]
    public void SetMenuStateCallsOnlyItsOwnControllersMethod()
    {
        TestScene.Reset();
        GameObject menus = new GameObject("Menus");
        OptionsMenuController options = menus.AddComponent<OptionsMenuController>();
        PauseMenuController pause = menus.AddComponent<PauseMenuController>();

        options.SetMenuState("Exit");
        options.SetMenuState("NoSuchState");
        Assert.False(Application.isQuitting);
        pause.SetMenuState("Exit");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void CancelWithNoParentKeepsTheController()
    {
        TestScene.StartBattle();
        Press(KeyCode.Escape);
        PauseMenuController pause = Find("PauseMenu").GetComponent<PauseMenuController>();
        // Calling RevertToParent directly throws when pause has no parent, but LeftShift through
        // the input path leaves pause in control and shown.
        Assert.ThrowsAny<Exception>(() => pause.RevertToParent());

        Press(KeyCode.LeftShift);
        Assert.Same(pause, GameManager.OptionController);
        Assert.True(Shown(pause.gameObject));
    }

    [Fact]
    public void GetControllerByNameFallsBackToTheCurrentController()
    {
        TestScene.StartBattle();
        InputController input = Find("InputManager").GetComponent<InputController>();
        // The current controller is set first: a known name returns that menu, and an unknown name
        // returns the current controller.
        GameManager.OptionController = input.characterSelectionController;

        Assert.Same(input.pauseMenu, input.GetControllerByName("PauseMenu"));
        Assert.Same(input.characterSelectionController, input.GetControllerByName("NoSuchMenu"));
    }
}
