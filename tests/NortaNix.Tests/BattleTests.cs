/*
 * Runs a whole battle scene frame by frame through TestScene. It covers energy regeneration and
 * effect expiry on the battle clock, ally and target selection by keys and pad buttons, paging
 * through abilities, casting, enemy AI, sprite animation, pausing and the character helpers.
 * StartQuietBattle turns off both enemies' AI, so only the test's input changes health and energy.
 * Labels, Icons and Tint read the four ability slots of the GUI and the ally marker's colour, so
 * the assertions check what the player would see.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaNorXML;
using NortaNix;
using NortaNix.Battle;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static Character Ally(int i) { return GameManager.Party().GetPartyMembers[i]; }

    static Character Enemy(int i) { return GameManager.EnemyParty().GetPartyMembers[i]; }

    internal static void StartQuietBattle(bool gamepad = false)
    {
        TestScene.StartBattle(gamepad);
        GameObject.Find("Grue").GetComponent<EnemyAI>().enabled = false;
        GameObject.Find("Shade").GetComponent<EnemyAI>().enabled = false;
    }

    static string[] Labels()
    {
        return Enumerable.Range(0, 4).Select(i => GameObject.Find("AbilityName" + i).GetComponent<GUIText>().text).ToArray();
    }

    static string[] Icons()
    {
        // Icon textures are expected to be named after their abilities, which lets the tests
        // compare Icons with Labels.
        return Enumerable.Range(0, 4).Select(i => GameObject.Find("AbilityIcon" + i).GetComponent<GUITexture>().texture.name).ToArray();
    }

    [Fact]
    public void BattleClockRegeneratesEnergyAndExpiresBuffsAndTickingDebuffs()
    {
        StartQuietBattle();
        Character alex = Ally(0);
        TestScene.Wait(2.5f);
        Assert.Equal(32, alex.CurrentEnergy);

        Debuff sick = BattleRuleTests.NewDebuff(DebuffType.SICK, DebuffTick.MEDIUM);
        alex.AddDebuff(sick);
        // The first debuff of ability 9 and the first buff of ability 5 from the abilities XML;
        // the assert below shows that the debuff makes Alex tired.
        alex.AddDebuff(new UseableAbilityXml().GetUseableAbilityByID(9).Debuffs[0]);
        alex.AddBuff(new UseableAbilityXml().GetUseableAbilityByID(5).Buffs[0]);
        Assert.True(alex.isTired && alex.isSick);
        TestScene.Wait(1.1f);
        // With Alex tired, 1.1 s adds only 8 energy (32 to 40); the same wait from 0 at the end,
        // once every effect has expired, adds 16.
        Assert.Equal(40, alex.CurrentEnergy);

        TestScene.Wait(20);
        // Twenty seconds hold three MEDIUM ticks and outlast every effect that was added.
        Assert.Equal(3, sick.TimesTicked);
        Assert.False(alex.isTired || alex.isSick);
        Assert.All(alex.character.CurrentDebuffs, d => Assert.Null(d));
        Assert.All(alex.character.CurrentBuffs, b => Assert.Null(b));
        alex.CurrentEnergy = 0;
        TestScene.Wait(1.1f);
        Assert.Equal(16, alex.CurrentEnergy);
    }

    static Color32 Tint()
    {
        // The colour is read back as Color32, so the expected values are bytes: yellow (1, 0.92,
        // 0.016) becomes 255, 235 and 4 after scaling by 255 and rounding.
        return GameObject.Find("AllyMarker").renderer.sharedMaterial.GetColor("_TintColor");
    }

    [Fact]
    public void F3AndF2StepTheSelectedAllyLabelsAndTintedMarker()
    {
        StartQuietBattle();
        Transform marker = GameObject.Find("AllyMarker").transform;
        float lift = GameObject.Find("BattleHelper").GetComponent<BattleHelper>().twirlSpeed;

        TestScene.Frame(KeyCode.F3);
        TestScene.Frame();
        Assert.Same(Ally(0), GameManager.Party().SelectedCharacter);
        Assert.Equal(new[] { "Basic Attack", "Defend", "Run", "Use Item" }, Labels());
        Assert.Equal(Labels(), Icons());
        Vector3 alex = GameObject.Find("Alex").transform.position;
        // The marker sits above the selected ally, raised by the helper's twirlSpeed.
        Assert.Equal(new Vector3(alex.x, alex.y + lift, alex.z), marker.position);
        Assert.Equal(new Color32(0, 255, 255, 73), Tint());

        TestScene.Frame(KeyCode.F3);
        TestScene.Frame();
        Assert.Same(Ally(1), GameManager.Party().SelectedCharacter);
        Assert.Equal(GameObject.Find("Dan").transform.position.x, marker.position.x);
        Assert.Equal(new Color32(255, 0, 255, 73), Tint());
        TestScene.Frame(KeyCode.F2);
        TestScene.Frame();
        Assert.Equal(new Color32(0, 255, 255, 73), Tint());
        Assert.Equal(alex.x, marker.position.x);
        // F2 from the first ally wraps round to the last, ally 3, which is marked in yellow.
        TestScene.Frame(KeyCode.F2);
        TestScene.Frame();
        Assert.Same(Ally(3), GameManager.Party().SelectedCharacter);
        Assert.Equal(new Color32(255, 235, 4, 73), Tint());
        Assert.Equal(3, GameManager.Party().GetSelectedCharacterIndex);
        // Removing the selected member leaves no selection, index -1.
        GameManager.Party().RemovePartyMember(Ally(3));
        Assert.Equal(-1, GameManager.Party().GetSelectedCharacterIndex);
    }

    [Fact]
    public void PadButtonsStepTheSelectedAllyOnceAndConfirmATargetOnce()
    {
        StartQuietBattle(gamepad: true);
        // Button 9 steps forward and button 8 steps back, one ally per press.
        TestScene.Frame(KeyCode.JoystickButton9);
        Assert.Same(Ally(0), GameManager.Party().SelectedCharacter);
        TestScene.Frame(KeyCode.JoystickButton9);
        Assert.Same(Ally(1), GameManager.Party().SelectedCharacter);
        TestScene.Frame(KeyCode.JoystickButton8);
        Assert.Same(Ally(0), GameManager.Party().SelectedCharacter);

        // After 3 s to build energy, this pad sequence leaves enemy 0 at 136, the same result as
        // the keys E, Alpha1, F3 and F at the end of the pause test.
        TestScene.Wait(3);
        TestScene.Frame(KeyCode.JoystickButton5);
        TestScene.Frame(KeyCode.JoystickButton3);
        TestScene.Frame(KeyCode.JoystickButton9);
        TestScene.Frame(KeyCode.JoystickButton0);
        TestScene.Wait(1);
        Assert.Equal(150 - 14, Enemy(0).CurrentHealth);
    }

    [Fact]
    public void EAndQCycleAbilityPagesAndFlashTheirButtons()
    {
        StartQuietBattle();
        Interface3dButton next = GameObject.Find("NextAbility").GetComponent<Interface3dButton>();
        Interface3dButton last = GameObject.Find("LastAbility").GetComponent<Interface3dButton>();
        string[] page1 = { "Power Strike", "Provoke", "Crushing Blow", "Venom Dart" };
        string[] page2 = { "Shockwave", "Barrier", "Mend", "Purify" };
        TestScene.Frame(KeyCode.F3);

        TestScene.Frame(KeyCode.E);
        Assert.Equal(page1, Labels());
        Assert.Equal(page1, Icons());
        // The page button shows armed on the frame of the press and is back to normal 0.3 s later.
        Assert.Equal(ButtonState.armed, next.state);
        TestScene.Wait(0.3f);
        Assert.Equal(ButtonState.normal, next.state);
        TestScene.Frame(KeyCode.E);
        Assert.Equal(page2, Labels());
        Assert.Equal(page2, Icons());
        // The third E press wraps round to page 0; Q runs through the same three pages in reverse,
        // going from page 0 to page 2.
        TestScene.Frame(KeyCode.E);
        Assert.Equal(0, Ally(0).currentAbilityPage);
        Assert.Equal("Basic Attack", Labels()[0]);

        TestScene.Frame(KeyCode.Q);
        Assert.Equal(page2, Labels());
        Assert.Equal(ButtonState.armed, last.state);
        TestScene.Frame(KeyCode.Q);
        Assert.Equal(page1, Labels());
        TestScene.Frame(KeyCode.Q);
        Assert.Equal(0, Ally(0).currentAbilityPage);
        TestScene.Wait(0.3f);
        Assert.Equal(ButtonState.normal, last.state);
    }

    [Fact]
    public void PowerStrikeOnTheChosenEnemyCostsEnergyAndHitsOnlyIt()
    {
        StartQuietBattle();
        Character alex = Ally(0);
        TestScene.Frame(KeyCode.F3);
        TestScene.Frame(KeyCode.E);
        // The wait builds energy for the cast; choosing with Alpha1 enters target selection, where
        // F3 steps through the enemies and F confirms.
        TestScene.Wait(2);
        TestScene.Frame(KeyCode.Alpha1);
        Assert.True(GameObject.Find("BattleHelper").GetComponent<BattleHelper>().selectingTarget);
        TestScene.Frame(KeyCode.F3);
        TestScene.Frame(KeyCode.F3);
        Assert.Same(Enemy(1), GameManager.EnemyParty().SelectedCharacter);
        TestScene.Frame(KeyCode.F);

        // Only the chosen enemy loses health (150 to 102); Alex is left with 12 energy and plays
        // ATTACK while the target plays HIT.
        Assert.Equal(102, Enemy(1).CurrentHealth);
        Assert.Equal(150, Enemy(0).CurrentHealth);
        Assert.Equal(12, alex.CurrentEnergy);
        Assert.Equal(InBattleAnimation.ATTACK, alex.battleState);
        Assert.Equal(InBattleAnimation.HIT, Enemy(1).battleState);
    }

    [Fact]
    public void AbilitiesHealAnAllyShieldTheCasterWeakenAndKill()
    {
        StartQuietBattle();
        Character alex = Ally(0), dan = Ally(1), shade = Enemy(1);
        TestScene.Frame(KeyCode.F3);

        // Energy is set to 100 so the cost shows exactly: Mend, slot 3 of page 2, takes 25 and
        // heals Dan from 100 to 148.
        alex.CurrentEnergy = 100;
        dan.CurrentHealth = 100;
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.Alpha3);
        TestScene.Frame(KeyCode.F3);
        TestScene.Frame(KeyCode.F);
        Assert.Equal(148, dan.CurrentHealth);
        Assert.Equal(75, alex.CurrentEnergy);

        TestScene.Frame(KeyCode.F2);
        alex.CurrentHealth = 100;
        // Barrier in slot 2 shields the caster: max health goes from 140 to 175 and current health
        // from 100 to 135, 35 each, against 14 for the LOW shield in the rule tests.
        TestScene.Frame(KeyCode.Alpha2);
        Assert.Equal(175, alex.character.CharacterStats.MAXHEALTHPOINTS);
        Assert.Equal(135, alex.CurrentHealth);
        Assert.Equal(BuffType.SHIELD, alex.character.CurrentBuffs[0].BuffType);

        alex.CurrentEnergy = 100;
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.Alpha3);
        TestScene.Frame(KeyCode.F3);
        TestScene.Frame(KeyCode.F3);
        TestScene.Frame(KeyCode.F);
        Assert.Equal(103.5f, shade.CurrentHealth);
        Assert.True(shade.isWeakened);
        Assert.Equal(DebuffType.WEAKENED, shade.character.CurrentDebuffs[0].DebuffType);

        shade.CurrentHealth = 10;
        // Shade is still the target, so Alpha1 and F are enough to finish it from 10 health.
        TestScene.Frame(KeyCode.Alpha1);
        TestScene.Frame(KeyCode.F);
        Assert.Equal(0, shade.CurrentHealth);
        Assert.False(shade.IsAlive);
        Assert.Equal(InBattleAnimation.SHATTER, shade.battleState);
        Assert.Equal(InBattleAnimation.SHATTER, shade.defaultPose);
    }

    [Fact]
    public void EnemiesSpendEnergyOnTurnsThatHurtTheParty()
    {
        TestScene.StartBattle();
        bool spent = false;
        // An enemy's energy counts as spent only when it falls between two frames; both start at
        // 0, so the first frame cannot count.
        float[] last = { 0, 0 };
        for (int frame = 0; frame < 100; frame++)
        {
            TestScene.Frame();
            for (int i = 0; i < 2; i++)
            {
                spent |= Enemy(i).CurrentEnergy < last[i];
                last[i] = Enemy(i).CurrentEnergy;
            }
        }
        Assert.True(spent);
        Assert.True(GameManager.Party().GetPartyMembers.Sum(c => c.CurrentHealth) < 550);
    }

    static HashSet<Vector2> Offsets(string name, int frames)
    {
        // A set, so only which offsets appeared counts, not their order or how often.
        HashSet<Vector2> seen = new HashSet<Vector2>();
        for (int i = 0; i < frames; i++)
        {
            TestScene.Frame();
            seen.Add(GameObject.Find(name).renderer.sharedMaterial.GetTextureOffset("_MainTex"));
        }
        return seen;
    }

    [Fact]
    public void CharacterSpritesStepThroughIdleThenPlayTheirAttackFramesThenIdle()
    {
        StartQuietBattle();
        // Six idle frames show exactly the offsets of frames 0 and 1; the attack must at some
        // point show (0.25, 0), and a second later the state is back at IDLE.
        Assert.Equal(new HashSet<Vector2> { new Vector2(0, 0), new Vector2(0, 0.5f) }, Offsets("Alex", 6));
        Ally(0).battleState = InBattleAnimation.ATTACK;
        Assert.Contains(new Vector2(0.25f, 0), Offsets("Alex", 6));
        TestScene.Wait(1);
        Assert.Equal(InBattleAnimation.IDLE, Ally(0).battleState);

        Character2DAnimationSet sprite = GameObject.Find("Alex").GetComponent<Character2DAnimationSet>();
        // Switching the sprite to its overworld set makes it copy the character's overworldState
        // on the next frame.
        sprite.currentAnimationSet = sprite.overworldAniamtion;
        Ally(0).overworldState = OverWoldAnimation.RUNLR;
        TestScene.Frame();
        Assert.Equal(OverWoldAnimation.RUNLR, sprite.overworldState);
    }

    [Fact]
    public void EscapePausesTimeAndMenuThenResumesBattleControl()
    {
        StartQuietBattle();
        TestScene.Wait(2.5f);
        TestScene.Frame(KeyCode.F3);
        GenericMenuController before = GameManager.OptionController;
        GameObject pauseMenu = GameObject.Find("PauseMenu");

        TestScene.Frame(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.Instance().IsGamePaused);
        Assert.Same(pauseMenu.GetComponent<PauseMenuController>(), GameManager.OptionController);
        Assert.All(pauseMenu.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
        float paused = Time.time;
        // With timeScale at 0, frames add no game time, so the clock stands still and energy stays
        // at 32.
        TestScene.Wait(2);
        Assert.Equal(paused, Time.time);
        Assert.Equal(32, Ally(0).CurrentEnergy);

        TestScene.Frame(KeyCode.Escape);
        Assert.Equal(GameManager.GameState.CombatScreen, GameManager.Instance().GAMESTATE);
        Assert.Same(before, GameManager.OptionController);
        Assert.All(pauseMenu.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
        // Pausing again, then E and F in the pause menu, opens the options window; Escape closes
        // it and hands control straight back to the battle controller.
        TestScene.Frame(KeyCode.Escape);
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.F);
        Assert.True(GameObject.Find("OptionsWindow(Clone)"));
        TestScene.Frame(KeyCode.Escape);
        Assert.False(GameObject.Find("OptionsWindow(Clone)"));
        Assert.Same(before, GameManager.OptionController);
        TestScene.Frame(KeyCode.E);
        TestScene.Frame(KeyCode.Alpha1);
        TestScene.Frame(KeyCode.F3);
        // The final attack shows battle input working after the menus, with the same 136 as the
        // pad test.
        TestScene.Frame(KeyCode.F);
        Assert.Equal(150 - 14, Enemy(0).CurrentHealth);
    }

    [Fact]
    public void CharacterHelpersAddBaseAbilitiesMakeHoldersAndDestroyTheDead()
    {
        StartQuietBattle();
        Character alex = Ally(0);
        CharacterHelper.InsertBaseAbilities(alex);
        // Skip(7) starts at Purify and shows the four base abilities appended after it, while slot
        // 0 still holds Power Strike.
        Assert.Equal(new[] { "Power Strike", "Purify", "Basic Attack", "Defend", "Run", "Use Item" },
            alex.character.Abilities.Skip(7).Prepend(alex.character.Abilities[0]).Select(a => a.abilityName));

        GameObject holder = CharacterHelper.GetNewCharacterPrefab(null);
        Assert.NotNull(holder.GetComponent<Character>());
        // Each call makes a new holder.
        Assert.NotSame(holder, CharacterHelper.GetNewCharacterPrefab(null));

        BattleStarter starter = GameObject.Find("BattleMenuController").GetComponent<BattleStarter>();
        // The dying coroutine is expected to remove the object after more than 0.4 s and by 0.6 s
        // of game time.
        starter.StartCoroutine(starter.StartDying(alex));
        TestScene.Wait(0.4f);
        Assert.NotNull(GameObject.Find("Alex"));
        TestScene.Wait(0.2f);
        Assert.Null(GameObject.Find("Alex"));
    }
}
