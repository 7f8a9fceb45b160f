/*
 * Round-trips game data through the XML readers and writers. Each test writes through one reader
 * instance and checks through new ones, so every assertion shows what reached disk rather than
 * what an instance held in memory. TestScene.Reset and CopyAssets give each test a known set of
 * files, and the counts and IDs asserted below depend on that starting data. The tests cover
 * appending characters, abilities, furniture and animation sets, numbering on empty or missing
 * files, repeated names, and lookups past either end.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MeldaNorXML;
using NortaNix;
using NortaNix.Battle;
using NortaNix.RPG;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Adds one record of each kind and reads it back. The copied data holds six characters,
    /// sixteen abilities, sixteen furniture pieces and two animation sets, so the new records take
    /// IDs 7, 17, 17 and 3.
    /// </summary>
    [Fact]
    public void AddedCharactersAbilitiesFurnitureAndAnimationSetsReadBackInFreshReaders()
    {
        TestScene.Reset();
        TestScene.CopyAssets();

        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture formats 2.5 as "2,5", so the floats below only come back equal if saving
        // and loading agree regardless of the current culture; the finally block puts the old
        // culture back so later reads and tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            PixelWalker man = new PixelWalker { CharacterName = "Old Man" };
            man.CharacterStats.SetStat("Might", 5);
            man.CharacterStats.SetStat("Guard", 2.5f);
            man.LevelProgress.Currentlevel = 4;
            man.LevelProgress.SetCurrentXP = 50.5f;
            man.LevelProgress.SetXpUntilLevelUp = 400;
            // The IDs are out of order, so the read-back at the end shows that their order is kept
            // as written.
            man.FurnitureID = new[] { 3, 1, 2, 4, 5, 6, 7, 8 };
            new CharactersXML().AddCharacter(man);

            UseableAbility jab = new UseableAbility { abilityName = "Quick Jab" };
            jab.DamageType = DamageType.NORMAL;
            jab.TargetType = TargetType.ENEMYPARTY;
            // The debuff is added before its type is set, yet it reads back as BLIND, so the
            // ability holds this same debuff object until AddAbility writes it.
            Debuff blind = new Debuff(jab);
            jab.AddDebuff(blind);
            blind.DebuffType = DebuffType.BLIND;
            new UseableAbilityXml().AddAbility(jab);

            Furniture table = new Furniture { _setPeiceName = "Tea Table", AbilityID = 4 };
            table.SetStatsToIncrease(new[] { "Might" }, new[] { 2.5f });
            table.SetStatsToDecrease(new string[0], new float[0]);
            new FurnitureXML().AddFurniture(table);

            CharacterAnimationSet manSet = new CharacterAnimationSet { AnimationSetName = "Old Man Battle", AnimationSetType = AnimationSet.SPECIAL };
            // Slots 0 and 1 are the ones read back below as IDLE and ATTACK.
            manSet.AnimationFrameLocations[0] = new[] { 5, 6 };
            manSet.AnimationFrameLocations[1] = new[] { 7, 8, 9 };
            new AnimationsXML().AddSpriteSheet(manSet);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        CharactersXML characters = new CharactersXML();
        // Seven characters with the new one at ID 7, so character IDs start at 1 and the new
        // record is appended last.
        Assert.Equal(7, characters.GetTotalCharacters());
        Assert.Equal(7, characters.GetCharacterIdByName("Old Man"));
        PixelWalker loaded = characters.GetPixelWalkerByID(7);
        Assert.Equal("Old Man", loaded.CharacterName);
        // Might 5 reads back as PHYSICALDAMAGE 15; the overlay test shows the same threefold link,
        // with Might 500 giving 1500.
        Assert.Equal(new float[] { 15, 2.5f }, new[] { loaded.CharacterStats.PHYSICALDAMAGE, loaded.CharacterStats.GetStatByName("Guard") });
        Assert.Equal(new float[] { 4, 50.5f, 400 }, new[] { loaded.LevelProgress.Currentlevel, loaded.LevelProgress.GetCurrentXP, loaded.LevelProgress.GetXpUntilLevelUp });
        Assert.Equal(new[] { 3, 1, 2, 4, 5, 6, 7, 8 }, loaded.FurnitureID);

        UseableAbilityXml abilities = new UseableAbilityXml();
        Assert.Equal(17, abilities.GetTotalAbilities());
        UseableAbility jabLoaded = abilities.GetUseableAbilityByID(17);
        Assert.Equal("Quick Jab", jabLoaded.abilityName);
        Assert.Equal(TargetType.ENEMYPARTY, jabLoaded.TargetType);
        Assert.Equal(DebuffType.BLIND, jabLoaded.Debuffs[0].DebuffType);
        // EnergyCost was never set on the jab, yet it reads back as 40, while a lookup that finds
        // nothing gives 0.
        Assert.Equal(40, jabLoaded.EnergyCost);

        Furniture tableLoaded = new FurnitureXML().GetFurnitureByID(17);
        Assert.Equal("Tea Table", tableLoaded._setPeiceName);
        Assert.Equal(new[] { "Might" }, tableLoaded.GetIncreasedStat);
        Assert.Equal(new[] { 2.5f }, tableLoaded.GetIncreaseAmount);
        Assert.Equal(4, tableLoaded.AbilityID);

        AnimationsXML sets = new AnimationsXML();
        Assert.Equal(3, sets.GetTotalAnimationSets());
        CharacterAnimationSet manSetLoaded = sets.GetCharacterAnimationSetByID(3);
        Assert.Equal("Old Man Battle", manSetLoaded.AnimationSetName);
        Assert.Equal(AnimationSet.SPECIAL, manSetLoaded.AnimationSetType);
        Assert.Equal(new[] { 5, 6 }, manSetLoaded.GetAnmiationFramesBySet(InBattleAnimation.IDLE));
        Assert.Equal(new[] { 7, 8, 9 }, manSetLoaded.GetAnmiationFramesBySet(InBattleAnimation.ATTACK));
        // A frame slot that was never filled reads back as ten zeros.
        Assert.Equal(new int[10], manSetLoaded.GetAnmiationFramesBySet(InBattleAnimation.WEAK));
        Assert.Equal(new[] { 32, 33, 34, 35 }, sets.GetCharacterAnimationSetByID(1).GetAnmiationFramesBySet(InBattleAnimation.WEAK));

        // The name lists put "None" at index 0, so a character's index matches its ID: eight names
        // for seven characters. Root element names such as "Characters" must not appear as
        // entries.
        string[] names = CharacterData.GetCharacterNames();
        Assert.Equal(new[] { "None", "Alex", "Dan", "Kathie", "Brian", "Grue", "Shade" }, names.Take(7));
        Assert.Equal(8, names.Length);
        Assert.DoesNotContain("Characters", names);
        string[] furniture = FurnitureData.GetFurnitureNames();
        Assert.Equal(18, furniture.Length);
        Assert.Equal("None", furniture[0]);
        Assert.DoesNotContain("Furniture", furniture);
        // Eighteen ability names for seventeen abilities, with "Mend" at index 3 and the root name
        // "UseableAbilitys" absent.
        string[] abilityNames = abilities.GetAbilityNames;
        Assert.Equal(18, abilityNames.Length);
        Assert.Equal("Mend", abilityNames[3]);
        Assert.DoesNotContain("UseableAbilitys", abilityNames);

        // New writes a document whose root must match the scenario template's root node for node.
        new NewXML().New("Test");
        Assert.True(XNode.DeepEquals(XDocument.Load("Assets/Resources/XMLTemplates/Scenario.xml").Root, XDocument.Load("Assets/Resources/XMLDocs/Test.xml").Root));
    }

    /// <summary>
    /// After StartBattle, each party member's stored ability list must equal, by name, the first
    /// eight abilities that member has in the scene.
    /// </summary>
    [Fact]
    public void CharacterFurnitureAndAbilitiesLoadOnFirstReadAndMatchSceneStarter()
    {
        TestScene.StartBattle();
        CharactersXML characters = new CharactersXML();

        PixelWalker alex = characters.GetPixelWalkerByID(1);
        Assert.Equal("Iron Anvil", alex.Furniture[0]._setPeiceName);
        Assert.Equal("Power Strike", alex.Abilities[0].abilityName);
        foreach (Character member in GameManager.Party().GetPartyMembers)
        {
            // Each member's stored record is found through its name rather than its position in
            // the party.
            PixelWalker walker = characters.GetPixelWalkerByID(characters.GetCharacterIdByName(member.character.CharacterName));
            Assert.Equal(member.character.Abilities.Take(8).Select(a => a.abilityName), walker.Abilities.Select(a => a.abilityName));
        }
    }

    /// <summary>
    /// Each file is cut down to a bare root, then A, B, A are added through new readers: the
    /// repeated A is not stored again, and numbering starts at 1.
    /// </summary>
    [Fact]
    public void StoresNumberFromOneOnAnEmptyRootAndKeepExistingNames()
    {
        TestScene.Reset();
        TestScene.CopyAssets();
        File.WriteAllText("Assets/XMLDATA/Characters.xml", "<Characters />");
        File.WriteAllText("Assets/XMLDATA/UseableAbilities.xml", "<UseableAbilitys />");
        File.WriteAllText("Assets/Sprites - Demo/Resources/GameData/Furniture.xml", "<Furniture />");
        File.WriteAllText("Assets/Sprites - Demo/Resources/GameData/AnimationSets.xml", "<SpriteSheets />");

        foreach (string name in new[] { "A", "B", "A" })
        {
            new CharactersXML().AddCharacter(new PixelWalker { CharacterName = name });
            new UseableAbilityXml().AddAbility(new UseableAbility { abilityName = name });
            Furniture f = new Furniture { _setPeiceName = name };
            f.SetStatsToIncrease(new string[0], new float[0]);
            f.SetStatsToDecrease(new string[0], new float[0]);
            new FurnitureXML().AddFurniture(f);
            new AnimationsXML().AddSpriteSheet(new CharacterAnimationSet { AnimationSetName = name });
        }

        CharactersXML characters = new CharactersXML();
        Assert.Equal(2, characters.GetTotalCharacters());
        Assert.Equal(new[] { 1, 2 }, new[] { characters.GetCharacterIdByName("A"), characters.GetCharacterIdByName("B") });
        UseableAbilityXml abilities = new UseableAbilityXml();
        Assert.Equal(2, abilities.GetTotalAbilities());
        Assert.Equal(new[] { 1, 2 }, new[] { abilities.GetAbilityIDByname("A"), abilities.GetAbilityIDByname("B") });
        Assert.Equal(new[] { "A", "B" }, new FurnitureXML().GetFurnitureNames);
        Assert.Equal(new[] { "A", "B" }, new AnimationsXML().GetAnimationSetNames);

        // With the directory gone, a reader reports zero characters, and adding through it writes
        // the file again, giving the first ID 1.
        Directory.Delete("Assets/XMLDATA", true);
        CharactersXML missing = new CharactersXML();
        Assert.Equal(0, missing.GetTotalCharacters());
        missing.AddCharacter(new PixelWalker { CharacterName = "C" });
        Assert.Equal(1, new CharactersXML().GetCharacterIdByName("C"));
    }

    /// <summary>
    /// Uses the data left by Reset. Character lookups at 0 or past the end return a default walker
    /// named "New Character", a name miss gives -1, an ability miss gives an empty ability, and
    /// furniture and animation set misses return null.
    /// </summary>
    [Fact]
    public void LookupsOutOfRangeGiveBlanks()
    {
        TestScene.Reset();
        CharactersXML characters = new CharactersXML();
        Assert.Equal("New Character", characters.GetPixelWalkerByID(0).CharacterName);
        Assert.Equal("New Character", characters.GetPixelWalkerByID(7).CharacterName);
        Assert.Equal(-1, characters.GetCharacterIdByName("Nobody"));

        UseableAbility blank = new UseableAbilityXml().GetUseableAbilityByID(999);
        Assert.Null(blank.abilityName);
        Assert.Equal(0, blank.EnergyCost);
        Assert.Null(new FurnitureXML().GetFurnitureByID(0));
        Assert.Null(new FurnitureXML().GetFurnitureByID(17));
        Assert.Null(new AnimationsXML().GetCharacterAnimationSetByID(3));
    }
}
