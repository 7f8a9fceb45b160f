/*
 * Checks the battle rules of a single Character and the sprite-sheet animation set: damage against
 * the matching defence, healing capped at max health, debuffs and buffs setting and clearing their
 * effects, the poses that follow them, tick scheduling, and expiry on a running battle clock. Most
 * tests build one character through NewCharacter, which resets the scene first, so each starts
 * from a clean engine state. The clock and animation tests instead run frames through TestScene
 * and read the results off the parties and the renderer's material.
 */
using System.Linq;
using System.Reflection;
using MeldaNorXML;
using NortaNix;
using NortaNix.Battle;
using UnityEngine;
using Xunit;

public class BattleRuleTests
{
    /// <summary>
    /// Resets the scene, then fills a fresh holder's Character from the XML record found by name
    /// and starts it at full health, so a second call wipes out the first character's scene.
    /// </summary>
    static Character NewCharacter(string name)
    {
        TestScene.Reset();
        CharactersXML xml = new CharactersXML();
        Character c = CharacterHelper.GetNewCharacterPrefab(null).GetComponent<Character>();
        c.character = xml.GetPixelWalkerByID(xml.GetCharacterIdByName(name));
        c.CurrentHealth = c.character.CharacterStats.MAXHEALTHPOINTS;
        return c;
    }

    /// <summary>
    /// LOW duration and no ticking by default, built on a blank UseableAbility.
    /// </summary>
    internal static Debuff NewDebuff(DebuffType type, DebuffTick tick = DebuffTick.NONE)
    {
        Debuff d = new Debuff(new UseableAbility());
        d.DebuffType = type;
        d.DebuffDuration = DebuffDuration.LOW;
        d.DebuffTick = tick;
        return d;
    }

    static Buff NewBuff(BuffType type, BuffStrength strength)
    {
        Buff b = new Buff(new UseableAbility());
        b.BuffType = type;
        b.BuffStrength = strength;
        b.BuffDuration = BuffDuration.LOW;
        return b;
    }

    /// <summary>
    /// Reads a non-public instance float field of Character by reflection; a renamed field makes
    /// GetField return null and the call throw.
    /// </summary>
    static float Private(Character c, string field)
    {
        return (float)typeof(Character).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
    }

    [Fact]
    public void DamageLosesTheMatchingDefenceAndHealingStopsAtMaxHealth()
    {
        Character alex = NewCharacter("Alex");
        // 30 physical damage is expected to deal 22, taking health from 140 to 118, and to switch
        // the pose to HIT.
        Assert.Equal(22, alex.TakeDamage(30, EnergyType.NORMAL, DamageType.PHYSICAL));
        Assert.Equal(118, alex.CurrentHealth);
        Assert.Equal(InBattleAnimation.HIT, alex.battleState);
        alex.battleState = InBattleAnimation.IDLE;
        // Hits of 8 and 5, no more than the 8 the first hit lost to defence, are expected to take
        // nothing and leave the IDLE pose alone.
        alex.TakeDamage(8, EnergyType.NORMAL, DamageType.PHYSICAL);
        alex.TakeDamage(5, EnergyType.NORMAL, DamageType.PHYSICAL);
        Assert.Equal(118, alex.CurrentHealth);
        Assert.Equal(InBattleAnimation.IDLE, alex.battleState);
        // 20 magical ENTROPY damage takes 14 (118 to 104); HEALING damage then adds health, and
        // 1000 of it stops at the maximum of 140.
        alex.TakeDamage(20, EnergyType.ENTROPY, DamageType.MAGICAL);
        Assert.Equal(104, alex.CurrentHealth);
        alex.TakeDamage(1000, EnergyType.BELIEF, DamageType.HEALING);
        Assert.Equal(140, alex.CurrentHealth);
    }

    [Fact]
    public void DebuffsSetTheirEffectsUntilRemoved()
    {
        Character alex = NewCharacter("Alex");
        alex.AddDebuff(NewDebuff(DebuffType.BLIND));
        alex.AddDebuff(NewDebuff(DebuffType.BLIND));
        alex.AddDebuff(NewDebuff(DebuffType.SEALED));
        // Both BLIND debuffs count, bringing hit chance from 100 to 64; the third argument
        // compares to three decimal places.
        Assert.Equal(64, Private(alex, "_hitchance"), 3);
        Assert.True(alex.isSienced);
        // Slots are removed by index in the order the three debuffs were added.
        alex.RemoveDebuff(0);
        alex.RemoveDebuff(1);
        alex.RemoveDebuff(2);
        Assert.Equal(100, Private(alex, "_hitchance"), 3);
        Assert.False(alex.isSienced);
        Assert.All(alex.character.CurrentDebuffs, d => Assert.Null(d));
    }

    [Fact]
    public void PosesFollowWeaknessCastingAndDeath()
    {
        Character alex = NewCharacter("Alex");
        alex.AddDebuff(NewDebuff(DebuffType.WEAKENED));
        Assert.True(alex.isWeakened);
        Assert.Equal(InBattleAnimation.WEAK, alex.defaultPose);
        Assert.Equal(InBattleAnimation.WEAK, alex.battleState);
        alex.RemoveDebuff(0);
        Assert.False(alex.isWeakened);
        Assert.Equal(InBattleAnimation.IDLE, alex.defaultPose);
        Assert.Equal(InBattleAnimation.IDLE, alex.battleState);

        alex.IsCasting = true;
        Assert.Equal(InBattleAnimation.SKILL, alex.battleState);
        alex.IsCasting = false;
        // Ending the cast leaves SKILL in place rather than going back to the default pose.
        Assert.Equal(InBattleAnimation.SKILL, alex.battleState);
        // Health below zero is stored as 0, and the character counts as dead with SHATTER as both
        // poses.
        alex.CurrentHealth = -5;
        Assert.Equal(0, alex.CurrentHealth);
        Assert.False(alex.IsAlive);
        Assert.Equal(InBattleAnimation.SHATTER, alex.defaultPose);
        Assert.Equal(InBattleAnimation.SHATTER, alex.battleState);
    }

    [Fact]
    public void ShieldAndPhasingBuffsApplyOnceEachAndFillTheFreeSlots()
    {
        Character alex = NewCharacter("Alex");
        alex.CurrentHealth = 100;
        alex.AddBuff(NewBuff(BuffType.SHIELD, BuffStrength.LOW));
        // From 100 health, the LOW shield raises max health from 140 to 154 and current health by
        // the same 14.
        Assert.Equal(154, alex.character.CharacterStats.MAXHEALTHPOINTS);
        Assert.Equal(114, alex.CurrentHealth);
        // Twenty PHASING buffs are offered; the expected 19 × 0.2 phase chance counts one fewer,
        // and every buff slot ends up filled, with the SHIELD holding one.
        for (int i = 0; i < 20; i++)
        {
            alex.AddBuff(NewBuff(BuffType.PHASING, BuffStrength.LOW));
        }
        Assert.True(alex.isPhasing);
        Assert.Equal(19 * 0.2f, Private(alex, "_phaseChance"), 4);
        Assert.All(alex.character.CurrentBuffs, b => Assert.NotNull(b));
    }

    [Fact]
    public void TickTimesHoldOneEntryPastTheTicksThatFit()
    {
        Debuff d = NewDebuff(DebuffType.SICK, DebuffTick.LOW);
        // From start time 5 with LOW ticks the expected times are 13, 21 and 29, one every 8
        // seconds; recalculating from 30 clears the tick count and starts at 38.
        d.CalculateTickTimes(5);
        Assert.Equal(new float[] { 13, 21, 29 }, d.TickTimes);
        d.Tick();
        d.Tick();
        Assert.Equal(2, d.TimesTicked);
        d.CalculateTickTimes(30);
        Assert.Equal(0, d.TimesTicked);
        Assert.Equal(38, d.TickTimes[0]);
    }

    [Fact]
    public void EnemyBuffsAndDebuffsExpireInTheBattleClock()
    {
        BattleTests.StartQuietBattle();
        Character shade = GameManager.EnemyParty().GetPartyMembers[1];
        shade.AddDebuff(NewDebuff(DebuffType.TIRED));
        shade.AddBuff(NewBuff(BuffType.PHASING, BuffStrength.LOW));
        // The 22 seconds of game time are expected to outlast the LOW duration of both effects on
        // the enemy at index 1.
        TestScene.Wait(22);
        Assert.False(shade.isTired);
        Assert.All(shade.character.CurrentDebuffs, d => Assert.Null(d));
        Assert.All(shade.character.CurrentBuffs, b => Assert.Null(b));
    }

    static BattleAnimationSet TwoSheets()
    {
        BattleAnimationSet set = new BattleAnimationSet();
        set.battleSpriteSheets = new Texture2D[] { new Texture2D(512, 512), new Texture2D(512, 512) };
        set.battleSpriteSheets[0].name = "Sheet0";
        set.battleSpriteSheets[1].name = "Sheet1";
        return set;
    }

    [Fact]
    public void SpriteSheetIndexCountsEverySheetsFrames()
    {
        BattleAnimationSet set = TwoSheets();
        set.InitAnimation();
        // Frames 0 to 3 map to sheet 0 and 4 to 7 to sheet 1, four to a sheet, and frame 8 gives
        // 2, one past the last sheet.
        Assert.Equal(new[] { 0, 0, 1, 1, 2 }, new[] { 0, 3, 4, 7, 8 }.Select(set.GetSpriteSheetIndex));
    }

    [Fact]
    public void AnimationPlaysAPoseFromItsSheetThenReturnsToTheDefaultPose()
    {
        Character alex = NewCharacter("Alex");
        GameManager.Party().AddPartyMember(alex);
        GameObject g = new GameObject("AlexSprite");
        // The object stays inactive while it is set up, since the frame loop only starts scripts
        // of active objects; Start runs on the first frame after SetActive(true).
        g.SetActive(false);
        g.AddComponent<Renderer>();
        Character2DAnimationSet animation = g.AddComponent<Character2DAnimationSet>();
        BattleAnimationSet set = animation.battleAnimations = TwoSheets();
        BattleAnimation[] clips = { set.idle, set.attack, set.defend, set.trans, set.skill, set.item, set.hit, set.death, set.weak };
        for (int c = 0; c < clips.Length; c++)
        {
            // Each clip is tagged with the enum value at its array position, and all get frames 0
            // and 1 at speed 4.
            clips[c].battleAnimation = (InBattleAnimation)c;
            clips[c].frames = new int[] { 0, 1 };
            clips[c].speed = 4;
        }
        set.idle.type = AnimPlayType.Loop;
        // Attack frames 5 and 6 fall on the second sheet, so playing the attack switches the
        // texture to Sheet1.
        set.attack.frames = new int[] { 5, 6 };
        animation.characterIndex = 0;
        g.SetActive(true);
        TestScene.Wait(0.5f);
        // Half a second in, the looping idle shows its second frame, at texture offset (0, 0.5).
        Assert.Equal(new Vector2(0, 0.5f), g.renderer.sharedMaterial.GetTextureOffset("_MainTex"));

        alex.battleState = InBattleAnimation.ATTACK;
        TestScene.Wait(0.3f);
        Assert.Equal("Sheet1", g.renderer.sharedMaterial.mainTexture.name);
        TestScene.Wait(1);
        Assert.Equal(InBattleAnimation.IDLE, alex.battleState);
        Assert.Equal("Sheet0", g.renderer.sharedMaterial.mainTexture.name);
    }
}
