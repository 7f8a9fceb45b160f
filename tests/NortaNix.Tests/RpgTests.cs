/*
 * Tests the RPG layer's rules: ability energy pricing, character and stat loading, status-bar
 * drawing, dialogue and cutscene sequencing, and menu animations. Pricing is checked through each
 * ability field, debuff, buff and effect, both set by option name and set directly. The stat tests
 * compare derived values against primary ones. The drawing tests build small solid-colour textures
 * and read single pixels back. Tests that create game objects or load data call TestScene.Reset
 * first and advance time only through TestScene.Wait.
 */
using System.Linq;
using MeldaNorXML;
using NortaNix;
using NortaNix.Battle;
using NortaNix.Interface3D;
using NortaNix.RPG;
using UnityEngine;
using Xunit;

public class RpgTests
{
    [Fact]
    public void OptionsSetByNameRepriceTheAbilityAndReadBackByName()
    {
        UseableAbility a = new UseableAbility();
        string[] types = { "LOGIC", "ENEMYPARTY", "DEFEND", "NORMAL", "MEDIUM" };
        // Zip stops at the shorter sequence, so each option name gets the value at the same
        // position in types. Together these five choices are expected to price the ability at 40.
        foreach (var (name, value) in AbilityData.GetAbilityTypes.Zip(types))
        {
            AbilityData.SetTypeByName(a, name, value);
        }
        Assert.Equal(40, a.EnergyCost);

        Debuff d = new Debuff(a);
        a.AddDebuff(d);
        string[] debuff = { "TAUNT", "HIGH", "MEDIUM", "MEDIUM" };
        foreach (var (name, value) in AbilityData.GetDebuffOptions.Zip(debuff))
        {
            AbilityData.SetDebuffTypeByName(d, name, value);
        }
        // Setting the debuff options raises the expected cost from 40 to 100, so the cost is
        // expected to be recomputed as soon as an attached debuff changes.
        Assert.Equal(100, a.EnergyCost);

        Buff b = new Buff(a);
        a.AddBuff(b);
        string[] buff = { "SHIELD", "HIGH", "HIGH" };
        foreach (var (name, value) in AbilityData.GetBuffOptions.Zip(buff))
        {
            AbilityData.SetBuffOptionByName(b, name, value);
        }
        AbilityEffect e = new AbilityEffect(a);
        a.AddEffect(e);
        AbilityData.SetEffectTypeByName(e, "Effect", "REMOVEPARTYAILMENTS");
        Assert.Equal(205, a.EnergyCost);
        // Each extra component is priced on its own. A SICK debuff, a PHASING buff and a
        // REMOVEBUFF effect are expected to add 10, 15 and 10 on top of 205.
        a.AddDebuff(new Debuff(a) { DebuffType = DebuffType.SICK });
        a.AddBuff(new Buff(a) { BuffType = BuffType.PHASING });
        a.AddEffect(new AbilityEffect(a) { Effect = Effect.REMOVEBUFF });
        Assert.Equal(205 + 10 + 15 + 10, a.EnergyCost);

        Assert.Equal(types, AbilityData.GetAbilityTypes.Select(n => AbilityData.GetTypeByName(a, n)));
        // An option name the ability doesn't know reads back as an empty string, not an error.
        Assert.Equal("", AbilityData.GetTypeByName(a, "Nope"));
        Assert.Equal(debuff, AbilityData.GetDebuffOptions.Select(n => AbilityData.GetDebuffOptionByName(d, n)));
        Assert.Equal(buff, AbilityData.GetBuffOptions.Select(n => AbilityData.GetBuffOptionByName(b, n)));
        Assert.Equal("REMOVEPARTYAILMENTS", AbilityData.GetEffectOptionByName(e, "Effect"));

        // The integer casts walk each enum in declaration order. A buff duration gives zero
        // seconds at index 3, while a debuff duration and tick give zero at index 0.
        Assert.Equal(new float[] { 20, 40, 60, 0 }, Enumerable.Range(0, 4).Select(i => AbilityData.GetBuffDurationInSeconds((BuffDuration)i)));
        Assert.Equal(new float[] { 0, 20, 40, 60 }, Enumerable.Range(0, 4).Select(i => AbilityData.GetDebuffDurationInSeconds((DebuffDuration)i)));
        Assert.Equal(new float[] { 0, 8, 6, 3 }, Enumerable.Range(0, 4).Select(i => AbilityData.GetDebuffTickTime((DebuffTick)i)));
    }

    /// <summary>
    /// Healing is priced higher on a whole party than on one ally. At LOW strength that is 20
    /// against 10, and at HEAVY it is 95 against 55. A NONE damage type costs 0 even when it
    /// targets SELF.
    /// </summary>
    [Theory]
    [InlineData(DamageType.NONE, StatModifier.NONE, TargetType.SELF, 0)]
    [InlineData(DamageType.MAGICAL, StatModifier.LOW, TargetType.ENEMY, 5)]
    [InlineData(DamageType.PHYSICAL, StatModifier.MEDIUM, TargetType.ALLY, 10)]
    [InlineData(DamageType.NORMAL, StatModifier.HIGH, TargetType.ENEMY, 35)]
    [InlineData(DamageType.PHYSICAL, StatModifier.HEAVY, TargetType.ENEMYPARTY, 55)]
    [InlineData(DamageType.MAGICAL, StatModifier.NONE, TargetType.ALLIEDPARTY, 15)]
    [InlineData(DamageType.HEALING, StatModifier.LOW, TargetType.ALLY, 10)]
    [InlineData(DamageType.HEALING, StatModifier.LOW, TargetType.ALLIEDPARTY, 20)]
    [InlineData(DamageType.HEALING, StatModifier.MEDIUM, TargetType.SELF, 25)]
    [InlineData(DamageType.HEALING, StatModifier.MEDIUM, TargetType.ALLIEDPARTY, 45)]
    [InlineData(DamageType.HEALING, StatModifier.HIGH, TargetType.ALLY, 40)]
    [InlineData(DamageType.HEALING, StatModifier.HIGH, TargetType.ALLIEDPARTY, 65)]
    [InlineData(DamageType.HEALING, StatModifier.HEAVY, TargetType.ALLY, 55)]
    [InlineData(DamageType.HEALING, StatModifier.HEAVY, TargetType.ALLIEDPARTY, 95)]
    public void CostTableForDamageStrengthAndTargets(DamageType damage, StatModifier modifier, TargetType target, int cost)
    {
        UseableAbility a = new UseableAbility { DamageType = damage, StatModifier = modifier, TargetType = target };
        Assert.Equal(cost, a.EnergyCost);
    }

    [Fact]
    public void CostTableForDebuffsBuffsAndEffects()
    {
        // A fresh ability with a NONE debuff is expected to cost 0. So the helpers' totals come
        // from the one component each helper adds, with no base cost from the ability itself.
        Assert.Equal(0, Debuffed(DebuffType.NONE, DebuffChance.LOW, DebuffDuration.LOW, DebuffTick.LOW));
        Assert.Equal(10, Debuffed(DebuffType.SICK, DebuffChance.NONE, DebuffDuration.NONE, DebuffTick.NONE));
        Assert.Equal(15, Debuffed(DebuffType.TAUNT, DebuffChance.LOW, DebuffDuration.LOW, DebuffTick.LOW));
        // The total of 70 is written as four parts so it can be compared with the chance, duration
        // and tick tiers used here.
        Assert.Equal(10 + 10 + 30 + 20, Debuffed(DebuffType.WEAKENED, DebuffChance.MEDIUM, DebuffDuration.HIGH, DebuffTick.HIGH));

        // A NONE buff type costs nothing even at HIGH strength and duration. Likewise, a NONE
        // strength drops a typed buff to 0, as the last entry of each row below shows.
        Assert.Equal(0, Buffed(BuffType.NONE, BuffStrength.HIGH, BuffDuration.HIGH));
        Assert.Equal(new[] { 10, 20, 40, 0 }, new[] { BuffStrength.LOW, BuffStrength.MEDIUM, BuffStrength.HIGH, BuffStrength.NONE }.Select(s => Buffed(BuffType.INCREASESTAT, s, BuffDuration.LOW)));
        Assert.Equal(new[] { 10, 20, 35, 0 }, new[] { BuffStrength.LOW, BuffStrength.MEDIUM, BuffStrength.HIGH, BuffStrength.NONE }.Select(s => Buffed(BuffType.SHIELD, s, BuffDuration.LOW)));
        Assert.Equal(15 + 15, Buffed(BuffType.PHASING, BuffStrength.HIGH, BuffDuration.MEDIUM));

        Assert.Equal(new[] { 30, 5, 15, 40, 10, 0 }, new[] { Effect.REMOVEBUFFS, Effect.REMOVESTATUSAILMENT, Effect.REMOVEALLSTATUSAILMENTS, Effect.REMOVEPARTYAILMENTS, Effect.REMOVEBUFF, Effect.NONE }.Select(Effected));
    }

    /// <summary>
    /// Each helper builds its own ability and reads CalculateEnergyCost directly, so the helpers
    /// share no state between cases.
    /// </summary>
    static int Debuffed(DebuffType type, DebuffChance chance, DebuffDuration duration, DebuffTick tick)
    {
        UseableAbility a = new UseableAbility();
        a.AddDebuff(new Debuff(a) { DebuffType = type, DebuffChance = chance, DebuffDuration = duration, DebuffTick = tick });
        return a.CalculateEnergyCost();
    }

    static int Buffed(BuffType type, BuffStrength strength, BuffDuration duration)
    {
        UseableAbility a = new UseableAbility();
        a.AddBuff(new Buff(a) { BuffType = type, BuffStrength = strength, BuffDuration = duration });
        return a.CalculateEnergyCost();
    }

    static int Effected(Effect effect)
    {
        UseableAbility a = new UseableAbility();
        a.AddEffect(new AbilityEffect(a) { Effect = effect });
        return a.CalculateEnergyCost();
    }

    [Fact]
    public void CharactersLoadWithTheirStatsAndLevelProgression()
    {
        TestScene.Reset();
        // Character ID 2 is loaded from the characters XML. It is expected to be at level 3 with
        // 90 XP and 300 XP to the next level, followed by twelve stat values in StatData name
        // order.
        PixelWalker dan = new CharactersXML().GetPixelWalkerByID(2);

        Assert.Equal(new float[] { 3, 90, 300 }, new[] { dan.LevelProgress.Currentlevel, dan.LevelProgress.GetCurrentXP, dan.LevelProgress.GetXpUntilLevelUp });
        Assert.Equal(new float[] { 5, 16, 3, 18, 6, 4, 15, 160, 9, 12, 12, 8 }, StatData.GetStatNames.Select(dan.CharacterStats.GetStatByName));
    }

    [Fact]
    public void PrimaryStatsDeriveCombatStats()
    {
        PixelWalker walker = new PixelWalker();
        walker.LevelProgress.Currentlevel = 4;
        PsiBaseStats s = walker.CharacterStats;
        // Only the first six names in GetStatNames are set. The remaining six are expected to be
        // derived from these six and the level of 4.
        foreach (var (name, value) in StatData.GetStatNames.Zip(new float[] { 5, 12, 7, 20, 3, 6 }))
        {
            s.SetStat(name, value);
        }
        // Setting a name that isn't in the stat list is expected to change nothing, and reading it
        // back gives 0.
        s.SetStat("Luck", 99);

        Assert.Equal(new float[] { 5, 12, 7, 20, 3, 6, 15, 120, 21, 10, 6, 12 }, StatData.GetStatNames.Select(s.GetStatByName));
        Assert.Equal(0, s.GetStatByName("Luck"));

        PsiBaseStats loose = new PsiBaseStats();
        // On a bare PsiBaseStats, a VIGOR of 20 is expected to give an ENERGYREGENERATION of 40.
        loose.VIGOR = 20;
        Assert.Equal(40, loose.ENERGYREGENERATION);
    }

    /// <summary>
    /// Fills a texture row by row. Index i maps to x = i % width and y = i / width, so with width
    /// 10, i = 13 is the pixel at x 3, y 1.
    /// </summary>
    static Texture2D Filled(int width, int height, System.Func<int, int, Color32> pixel)
    {
        Texture2D t = new Texture2D(width, height);
        Color32[] p = new Color32[width * height];
        for (int i = 0; i < p.Length; i++)
        {
            p[i] = pixel(i % width, i / width);
        }
        t.SetPixels32(p);
        return t;
    }

    /// <summary>
    /// Clear has zero alpha, so an overlay pixel left Clear lets the layers beneath it show
    /// through.
    /// </summary>
    static readonly Color32 Black = new Color32(0, 0, 0, 255), Red = new Color32(255, 0, 0, 255), Blue = new Color32(0, 0, 255, 255), Clear = new Color32(0, 0, 0, 0);

    [Fact]
    public void StatusBarShowsHealthAndEnergyUpToThePercentage()
    {
        TestScene.Reset();
        GameObject shown = new GameObject("Bar");
        shown.AddComponent<Renderer>();
        StatusBar bar = new StatusBar
        {
            background_t = Filled(10, 2, (x, y) => Black),
            healthbar_t = Filled(10, 2, (x, y) => Red),
            energybar_t = Filled(10, 2, (x, y) => y == 1 ? Blue : Clear),
        };
        bar.SetPrefab(shown);
        bar.Initlize();
        bar.SetMaxValue(100);

        bar.SetValue(40);
        Color32[] p = bar.GetStatusBar.GetPixels32();
        // The bar's texture is expected to be the very object the prefab's renderer shows, not a
        // copy.
        Assert.Same(bar.GetStatusBar, shown.renderer.material.mainTexture);
        Assert.Equal(new[] { Red, Red, Black, Black }, new[] { p[0], p[3], p[4], p[9] });
        Assert.Equal(new[] { Blue, Blue, Black }, new[] { p[10], p[13], p[14] });

        // Values are clamped to the range from 0 to the maximum. Setting 150 stores 100 and fills
        // the last column, and setting −5 stores 0 and leaves column 0 as background.
        bar.SetValue(150);
        Assert.Equal(100, bar.GetStatusValue);
        Assert.Equal(Red, bar.GetStatusBar.GetPixels32()[9]);
        bar.SetValue(-5);
        Assert.Equal(new[] { 0, 0 }, new[] { bar.GetStatusValue, bar.GetStatusPercent });
        Assert.Equal(Black, bar.GetStatusBar.GetPixels32()[0]);
    }

    [Fact]
    public void InterfaceStatusBarShowsItsOverlaysOnTheGuiTexture()
    {
        TestScene.Reset();
        GameObject shown = new GameObject("Bar");
        shown.AddComponent<GUITexture>();
        InterfaceStatusBar bar = new InterfaceStatusBar { background_t = Filled(10, 1, (x, y) => Black) };
        for (int i = 0; i < 6; i++)
        {
            // Filled calls the lambda straight away inside each iteration, so the captured loop
            // counter still holds that iteration's value. The result is overlay 0 all red, overlay
            // 5 blue from column 2 on, and the others fully clear.
            bar._texturesToAdjust.Add(Filled(10, 1, (x, y) => i == 0 ? Red : i == 5 && x >= 2 ? Blue : Clear));
        }
        bar.SetPrefab(shown);
        bar.Initlize();
        bar.SetMaxValue(5, 10);

        // With overlay 5's maximum at 10, a value of 3 is 30 percent, which covers columns 0–2.
        // Column 3 is expected to stay the black background.
        bar.SetValue(5, 3);
        Color32[] p = bar.GetStatusBar.GetPixels32();
        Assert.Same(bar.GetStatusBar, shown.GetComponent<GUITexture>().texture);
        Assert.Equal(30, bar.GetStatusPercent[5]);
        Assert.Equal(new[] { Red, Blue, Black }, new[] { p[0], p[2], p[3] });
        // A value of 11 is clamped to the maximum of 10, which gives 100 percent and colours the
        // last column.
        bar.SetValue(5, 11);
        Assert.Equal(new[] { 10, 100 }, new[] { bar.GetStatusValue[5], bar.GetStatusPercent[5] });
        Assert.Equal(Blue, bar.GetStatusBar.GetPixels32()[9]);
        bar.SetMaxValue(0, 10);
        bar.SetValue(0, 2);
        // Overlay 0 at 2 of 10 covers columns 0–1. The test checks pixels 1 and 2, expecting red,
        // then the black background.
        Assert.Equal(new[] { Red, Black }, bar.GetStatusBar.GetPixels32().Skip(1).Take(2));
    }

    [Fact]
    public void DialogueLinesAndCutsceneEvents()
    {
        // Each line is split at the colon into the speaker and the spoken text.
        DialogActionHandler dialog = new DialogActionHandler(new[] { "Alex:Hello there", "Grue:Grr", "Dan:Run!" });
        Assert.Equal(new[] { "Alex", "Hello there" }, new[] { dialog[0].sayer, dialog[0].text });
        // An index past either end is expected to give an entry whose fields are null rather than
        // to throw.
        Assert.Null(dialog[3].text);
        Assert.Null(dialog[-1].sayer);
        Assert.Equal("Alex", dialog.CurrentAction.sayer);
        // NextAction advances before returning, and it wraps from the last line back to the first.
        // After three calls, CurrentAction is back on the first line.
        Assert.Equal(new[] { "Grr", "Run!", "Hello there" }, new[] { dialog.NextAction.text, dialog.NextAction.text, dialog.NextAction.text });
        Assert.Equal("Alex", dialog.CurrentAction.sayer);

        CutScene scene = new CutScene();
        scene.AddDialog();
        scene.AddDialog();
        Assert.Equal(new[] { CutScene.CutSceneEvent.DIALOG, CutScene.CutSceneEvent.DIALOG }, scene.CutSceneEvents);
        CutScene set = new CutScene();
        set.CutSceneEvents = new[] { CutScene.CutSceneEvent.MOVEMENT, CutScene.CutSceneEvent.TIMEDELAY };
        // The second assignment is expected to leave the first array in place.
        set.CutSceneEvents = new[] { CutScene.CutSceneEvent.ANIMATION };
        Assert.Equal(new[] { CutScene.CutSceneEvent.MOVEMENT, CutScene.CutSceneEvent.TIMEDELAY }, set.CutSceneEvents);
    }

    [Fact]
    public void RegisteredAnimationMovesItsObjectAndStepsThroughTheSprites()
    {
        TestScene.Reset();
        MenuAnimationManager manager = new GameObject("MenuAnimationManager").AddComponent<MenuAnimationManager>();
        GameObject window = new GameObject("Window");
        window.AddComponent<Renderer>();
        PsiAnimation animation = new GameObject("Animation").AddComponent<PsiAnimation>();
        animation.AnimatedObject = window;
        // Each step of Play waits 0.3 seconds, which is longer than the 0.25-second speed, so
        // every sample is expected to land one frame further on.
        animation.AnimationSpeed = 0.25f;
        Texture2D[] sprites = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        foreach (Texture2D t in sprites)
        {
            animation.AddFrame(t);
        }
        Transform location = new GameObject("Location").transform;
        location.position = new Vector3(1, 2, 3);

        animation.PlayType = PsiAnimation.animationType.ONCE;
        // Registering is expected to move the animated object to the location straight away and
        // show the first sprite.
        manager.RegisterAnimation(animation, location);
        Assert.Equal(location.position, window.transform.position);
        // With ONCE, the animation stays on the last sprite after it runs out and stops playing.
        // With LOOP, it returns to sprite 0 and keeps playing.
        Assert.Equal(new Texture[] { sprites[0], sprites[1], sprites[2], sprites[2] }, Play(window, 4));
        Assert.False(animation.IsPlaying);

        animation.PlayType = PsiAnimation.animationType.LOOP;
        manager.RegisterAnimation(animation, location);
        Assert.Equal(new Texture[] { sprites[0], sprites[1], sprites[2], sprites[0] }, Play(window, 4));
        Assert.True(animation.IsPlaying);
    }

    static Texture[] Play(GameObject window, int steps)
    {
        Texture[] seen = new Texture[steps];
        for (int i = 0; i < steps; i++)
        {
            // The first sample is taken before any waiting, so it records the frame set when the
            // animation was registered.
            if (i > 0)
            {
                TestScene.Wait(0.3f);
            }
            seen[i] = window.renderer.material.mainTexture;
        }
        return seen;
    }

    [Fact]
    public void AnimationFramesRemoveByIndexOrFromTheEnd()
    {
        TestScene.Reset();
        PsiAnimation animation = new GameObject("Animation").AddComponent<PsiAnimation>();
        Texture2D a = new Texture2D(1, 1), b = new Texture2D(1, 1), c = new Texture2D(1, 1);
        animation.sprites.AddRange(new[] { a, b, c });

        Assert.Same(b, animation.RemoveFrame(1));
        // An index out of range, and RemoveLastFrame on an empty list, are each expected to return
        // a texture of width 0 rather than null.
        Assert.Equal(0, animation.RemoveFrame(5).width);
        Assert.Same(c, animation.RemoveLastFrame());
        Assert.Equal(new[] { a }, animation.sprites);
        animation.RemoveLastFrame();
        Assert.Equal(0, animation.RemoveLastFrame().width);
    }
}
