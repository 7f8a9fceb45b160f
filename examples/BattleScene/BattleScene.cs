/*
 * Sets up the battle scene in code as the editor would hold it. Build makes every object inactive,
 * adds the scripts and fills their fields with references to one another, and only after all
 * wiring activates the root objects, which is when their Awake methods run. Children hang under a
 * root and wake with it, while roots named as windows stay inactive as templates. Start must
 * follow Build to run the first frame and fire the battle menu's appear event. Screen can then be
 * called at any time to dump what is visible as text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part for the battle scene: creates the objects the scripts look up, with their
/// components and fields wired as the scene would hold them, then wakes them.
/// </summary>
public static class BattleScene
{
    public static readonly string[] PlayerNames = { "Alex", "Dan", "Kathie", "Brian" };
    public static readonly string[] EnemyNames = { "Grue", "Shade" };

    /// <summary>
    /// Builds the scene; the objects wake once all of them are wired. gamepad picks the control style.
    /// </summary>
    public static void Build(bool gamepad)
    {
        // Every top-level object goes in this list so the final loop can activate them together,
        // after all cross-references are set.
        List<GameObject> roots = new List<GameObject>();

        GameObject soundObject = Add(roots, "SoundManager", null);
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.titleTheme = new AudioClip("TitleTheme");
        sound.michaelsTheme = new AudioClip("MichaelsTheme");

        GameObject helperObject = Add(roots, "BattleHelper", null);
        BattleHelper helper = helperObject.AddComponent<BattleHelper>();
        // The two selection markers are root objects of their own, each with a sprite, not
        // children of the helper, so they activate with the other roots.
        helper.alliesSelectionObject = Sprite(Add(roots, "AllyMarker", null), "Marker");
        helper.enemiesSelectionObject = Sprite(Add(roots, "EnemyMarker", null), "Marker");

        GameObject battleObject = Add(roots, "BattleMenuController", null);
        // One object carries the battle controller and the three option scripts; CombatInput and
        // InputController below are handed these same instances.
        BattleController battle = battleObject.AddComponent<BattleController>();
        BattleAbilityOptions abilityOptions = battleObject.AddComponent<BattleAbilityOptions>();
        BattleEnemyOptions enemyOptions = battleObject.AddComponent<BattleEnemyOptions>();
        BattlePartyOptions partyOptions = battleObject.AddComponent<BattlePartyOptions>();
        // BattleStarter gets no fields set here; it only wakes with the rest when this root is
        // activated.
        battleObject.AddComponent<BattleStarter>();
        battle.abilityName0 = Label(battleObject, "AbilityName0", "");
        battle.abilityName1 = Label(battleObject, "AbilityName1", "");
        battle.abilityName2 = Label(battleObject, "AbilityName2", "");
        battle.abilityName3 = Label(battleObject, "AbilityName3", "");
        // The loop reads the array's length, so abilityIcon must already be allocated by
        // BattleController; one child icon object is made per slot, named AbilityIcon0 upward.
        for (int i = 0; i < battle.abilityIcon.Length; i++)
        {
            battle.abilityIcon[i] = Add(null, "AbilityIcon" + i, battleObject).AddComponent<GUITexture>();
        }
        // No field keeps the page buttons; they exist only as children named NextAbility and
        // LastAbility under the battle menu object.
        Sprite(Add(null, "NextAbility", battleObject), "NextAbilityButton").AddComponent<Interface3dButton>();
        Sprite(Add(null, "LastAbility", battleObject), "LastAbilityButton").AddComponent<Interface3dButton>();

        GameObject combatObject = Add(roots, "CombatInput", null);
        CombatInput combat = combatObject.AddComponent<CombatInput>();
        combat.characterSelectionController = partyOptions;
        combat.enemySelectionController = enemyOptions;
        combat.abilitySelectionController = abilityOptions;
        combat.battleController = battle;
        combat.battleHelper = helper;

        SceneStarter starter = Add(roots, "SceneStarter", null).AddComponent<SceneStarter>();
        // Party members stand at x = -6, -4, -2 and 0, and enemies at 4 and 6, since Characters
        // spaces them 2 apart from the given start.
        starter.playerCharacters = Characters(roots, PlayerNames, -6, false);
        starter.enemies = Characters(roots, EnemyNames, 4, true);

        Add(roots, "MenuAnimationManager", null).AddComponent<MenuAnimationManager>();

        GameObject pauseObject = Add(roots, "PauseMenu", null);
        PauseMenuController pause = pauseObject.AddComponent<PauseMenuController>();
        // The animation sits on the pause object, while the sprite it drives is the PauseCursor
        // child, whose starting texture has the first frame's name but is a separate blank
        // texture.
        PsiAnimation psi = pauseObject.AddComponent<PsiAnimation>();
        psi.AnimationName = "PauseCursor";
        psi.PlayType = PsiAnimation.animationType.LOOP;
        psi.AddFrame(Blank("PauseCursor0", 32, 32));
        psi.AddFrame(Blank("PauseCursor1", 32, 32));
        psi.AnimatedObject = Sprite(Add(null, "PauseCursor", pauseObject), "PauseCursor0");
        pause.menuAnimations = new PsiAnimation[] { psi };
        pause.animationLocation = new Transform[] { Add(null, "CursorLocation", pauseObject).transform };
        // Labels are named after the entry plus Label, e.g. OptionsLabel showing Options; no field
        // keeps them.
        foreach (string entry in new string[] { "Options", "Status", "Help", "Exit" })
        {
            Label(pauseObject, entry + "Label", entry);
        }
        // Window returns the template root, and its controller is fetched next to wire the
        // sub-windows; the entries become labels Entry0 to Entry6, so None is Entry0 and Close is
        // Entry6.
        pause.optionsMenu = Window(roots, "OptionsWindow", typeof(OptionsMenuController), "None", "Video", "Audio", "Keybindings", "TextSpeed", "Resolution", "Close");
        OptionsMenuController options = pause.optionsMenu.GetComponent<OptionsMenuController>();
        options.audioMenu = Window(roots, "AudioWindow", typeof(GenericMenuController), "Music Volume", "Effect Volume");
        options.keybindingMenu = Window(roots, "KeybindingsWindow", typeof(GenericMenuController), "Pause: Escape", "Interact: F");
        pause.helpMenu = Window(roots, "HelpWindow", typeof(GenericMenuController), "F2/F3 choose, 1-4 use, F confirm, E/Q pages");
        pause.statusWindow = StatusWindow(roots);

        GameObject inputObject = Add(roots, "InputManager", null);
        InputController input = inputObject.AddComponent<InputController>();
        // True selects the gamepad style, false keyboard and mouse; nothing else in Build depends
        // on the flag.
        input.controlstyle = gamepad ? BaseKeyBindings.controlStyle.gamePad : BaseKeyBindings.controlStyle.keyBoardMouse;
        input.menuControllers = new GenericMenuController[] { pause, battle };
        input.characterSelectionController = partyOptions;
        input.enemySelectionController = enemyOptions;
        input.pauseMenu = pause;
        input.abilityMenu = abilityOptions;
        input.battleMenu = combat;
        // This field takes the helper's GameObject, not its BattleHelper component.
        input.battleHelper = helperObject;

        DeveloperDebug developer = Add(roots, "DeveloperDebug", null).AddComponent<DeveloperDebug>();
        developer.showPlayerCharacterHP = true;
        developer.showEnemyPlayerCharactersHP = true;

        // Children made by Add under a parent are active themselves, so the pause object's
        // children are switched off before its root wakes; Wake skips inactive children, so they
        // stay hidden and unwoken until something activates them.
        foreach (Transform child in pauseObject.transform)
        {
            child.gameObject.SetActive(false);
        }
        foreach (GameObject root in roots)
        {
            // Roots whose name ends in Window (OptionsWindow, AudioWindow, KeybindingsWindow,
            // HelpWindow, StatusWindow) stay inactive as templates; every other root becomes
            // active and wakes together with its active children.
            root.SetActive(!root.name.EndsWith("Window"));
        }
    }

    /// <summary>
    /// The first frame, then the battle menu's appear event, as its animation event sends it.
    /// </summary>
    public static void Start()
    {
        // Build must have run first: Find returns only active objects, so before Build's last loop
        // it gives null here and the next call throws.
        Engine.RunFrame(0.1f);
        // Sent with RequireReceiver, so if no script on that object has a Visible method an error
        // is logged instead.
        GameObject.Find("BattleMenuController").SendMessage("Visible");
    }

    /// <summary>
    /// What is shown: active GUITexts, GUITextures, renderers' textures and offsets, the last OnGUI labels.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("--- screen at " + Time.time.ToString("0.0") + " s ---\n");
        foreach (GameObject g in Engine.Objects)
        {
            // Objects that are inactive or sit under an inactive parent are skipped, so window
            // templates and the hidden pause children never appear.
            if (!g.activeInHierarchy)
            {
                continue;
            }
            GUIText text = g.GetComponent<GUIText>();
            GUITexture icon = g.GetComponent<GUITexture>();
            Renderer renderer = g.renderer;
            if (text != null)
            {
                screen.AppendLine("text    " + g.name + ": " + text.text);
            }
            if (icon != null)
            {
                // The implicit bool of Object makes a missing or destroyed texture print none.
                screen.AppendLine("icon    " + g.name + ": " + (icon.texture ? icon.texture.name : "none"));
            }
            // A disabled renderer drops only the sprite line; the same object's text or icon lines
            // still print.
            if (renderer != null && renderer.enabled)
            {
                Texture texture = renderer.sharedMaterial.mainTexture;
                screen.AppendLine("sprite  " + g.name + ": " + (texture ? texture.name : "none") + " at " + renderer.sharedMaterial.GetTextureOffset("_MainTex"));
            }
        }
        // The OnGUI labels follow all object lines, in the order GUILayout recorded them.
        foreach (string label in GUILayout.drawn)
        {
            screen.AppendLine("gui     " + label);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Creates a named object that starts inactive, so AddComponent wakes no script before its
    /// fields are set. A child is then made active under its parent, but every parent in Build is
    /// still dormant, so the child wakes only when its root is activated; with an already active
    /// parent it would wake at once, before it has components. Children pass null roots so that
    /// only top-level objects reach the final activation loop.
    /// </summary>
    static GameObject Add(List<GameObject> roots, string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
            g.SetActive(true);
        }
        if (roots != null)
        {
            roots.Add(g);
        }
        return g;
    }

    /// <summary>
    /// Gives the object a renderer whose main texture is a blank 32x32 texture with the given name,
    /// and returns the same object so calls can be chained.
    /// </summary>
    static GameObject Sprite(GameObject g, string texture)
    {
        g.AddComponent<Renderer>().sharedMaterial.mainTexture = Blank(texture, 32, 32);
        return g;
    }

    /// <summary>
    /// Makes an active child of parent carrying a GUIText with the given text; it shows only once
    /// the parent's root is active.
    /// </summary>
    static GUIText Label(GameObject parent, string name, string text)
    {
        GUIText label = Add(null, name, parent).AddComponent<GUIText>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Only the name is set; it is what Screen prints to identify the texture.
    /// </summary>
    static Texture2D Blank(string name, int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    /// <summary>
    /// Party members and enemies: named as their CharacterName, each with a renderer and its
    /// sprite-sheet animation set (one blank 1024x512 sheet of eight 256-pixel frames).
    /// </summary>
    static GameObject[] Characters(List<GameObject> roots, string[] names, float x, bool enemies)
    {
        GameObject[] characters = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each character is its own root; its renderer shows a 32x32 blank named like the
            // sheet, a different texture object from the 1024x512 sheet stored below.
            GameObject g = Sprite(Add(roots, names[i], null), names[i] + "Sheet");
            g.transform.position = new Vector3(x + 2 * i, 0, 0);
            Character2DAnimationSet animation = g.AddComponent<Character2DAnimationSet>();
            BattleAnimationSet set = animation.battleAnimations;
            set.battleSpriteSheets = new Texture2D[] { Blank(names[i] + "Sheet", 1024, 512) };
            BattleAnimation[] clips = { set.idle, set.attack, set.defend, set.trans, set.skill, set.item, set.hit, set.death, set.weak };
            for (int c = 0; c < clips.Length; c++)
            {
                clips[c].battleAnimation = (NortaNix.InBattleAnimation)c;
                // A 1024x512 sheet of 256-pixel frames is 4 columns by 2 rows, eight frames, so
                // frame numbers wrap modulo 8: idle (0) plays 0 and 1, death (7) plays 7 and 0,
                // and weak (8) wraps to 0 and 1.
                clips[c].frames = new int[] { c % 8, (c + 1) % 8 };
                clips[c].speed = 4f;
            }
            // Only idle loops and only death and weak hold; the other six clips keep their default
            // type.
            set.idle.type = NortaNix.AnimPlayType.Loop;
            set.death.type = NortaNix.AnimPlayType.Hold;
            set.weak.type = NortaNix.AnimPlayType.Hold;
            if (enemies)
            {
                g.AddComponent<EnemyAI>();
            }
            characters[i] = g;
        }
        return characters;
    }

    /// <summary>
    /// A window prefab: an inactive template with its menu controller and one label per entry.
    /// </summary>
    static GameObject Window(List<GameObject> roots, string name, System.Type controller, params string[] entries)
    {
        // Every name passed in Build ends in Window, so Build's last loop leaves these roots
        // inactive.
        GameObject window = Add(roots, name, null);
        // The window is still inactive, so the controller is not woken here.
        window.AddComponent(controller);
        foreach (string entry in entries)
        {
            // childCount is read before the label is added, so labels are named Entry0, Entry1 and
            // so on, in entry order.
            Label(window, "Entry" + window.transform.childCount, entry);
        }
        return window;
    }

    /// <summary>
    /// The Status window prefab: the tagged elements AbilitiesWindow (Ability1..Ability8),
    /// CharacterWindow (CharacterName, Level) and StatWindow (one label per stat, in StatData order).
    /// </summary>
    static GameObject StatusWindow(List<GameObject> roots)
    {
        // The three panels are active children under an inactive root, so the search by tag finds
        // them only once the window, or a copy of it, is active.
        GameObject window = Add(roots, "StatusWindow", null);
        window.AddComponent<StatusWindowController>();
        GameObject abilities = Add(null, "AbilitiesWindow", window);
        GameObject character = Add(null, "CharacterWindow", window);
        GameObject stats = Add(null, "StatWindow", window);
        foreach (GameObject element in new GameObject[] { abilities, character, stats })
        {
            element.tag = "StatusWindow";
        }
        for (int i = 1; i < 9; i++)
        {
            Label(abilities, "Ability" + i, "");
        }
        Label(character, "CharacterName", "");
        Label(character, "Level", "");
        foreach (string stat in NortaNix.RPG.StatData.GetStatNames)
        {
            Label(stats, stat, "");
        }
        return window;
    }
}
