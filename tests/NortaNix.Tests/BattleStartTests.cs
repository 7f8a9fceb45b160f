/*
 * Checks how the battle parties are built from scene objects: a full start gives both parties with
 * their names, health, abilities and objects, and objects whose data fails or that lack an
 * animation set are left out.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleStartTests
{
    [Fact]
    public void SceneStarterBuildsBothPartiesWithTheirAbilities()
    {
        TestScene.StartBattle();

        Assert.Equal(BattleScene.PlayerNames, GameManager.Party().GetPartyMembers.Select(c => c.character.CharacterName));
        Assert.Equal(BattleScene.EnemyNames, GameManager.EnemyParty().GetPartyMembers.Select(c => c.character.CharacterName));
        Assert.All(GameManager.Party().GetPartyMembers.Concat(GameManager.EnemyParty().GetPartyMembers), c => Assert.True(c));
        Character alex = GameManager.Party().GetPartyMembers[0];
        Assert.Equal(140, alex.CurrentHealth);
        Assert.Equal("Power Strike", alex.character.Abilities[0].abilityName);
        Assert.Same(UnityEngine.GameObject.Find("Alex"), alex.characterObject);
    }

    [Fact]
    public void ObjectsThatFailAreLeftOutAndTheRestKeepTheirIndexes()
    {
        TestScene.Reset();
        TestScene.CopyAssets();
        // Every character with a max health of 140, Alex among them, gets a value that is not a
        // number.
        File.WriteAllText("Assets/XMLDATA/Characters.xml", File.ReadAllText("Assets/XMLDATA/Characters.xml").Replace("MaxHealth=\"140\"", "MaxHealth=\"many\""));
        GameObject[] objects = new[] { "Alex", "Dan", "Kathie", "Grue", "Shade" }.Select(name => new GameObject(name)).ToArray();
        // Only Kathie, Grue and Shade get an animation set, so Dan fails in both parties.
        foreach (GameObject g in objects.Skip(2))
        {
            g.AddComponent<Character2DAnimationSet>();
        }

        CharacterHelper.InitilizeParty(objects.Take(3).ToArray());
        CharacterHelper.InitilizeEnemyParty(new[] { objects[1], objects[3], objects[4] });
        Assert.Equal(new[] { "Kathie" }, GameManager.Party().GetPartyMembers.Select(c => c.character.CharacterName));
        Assert.Equal(new[] { "Grue", "Shade" }, GameManager.EnemyParty().GetPartyMembers.Select(c => c.character.CharacterName));
        Assert.All(GameManager.Party().GetPartyMembers.Concat(GameManager.EnemyParty().GetPartyMembers), c => Assert.True(c));
        // Indexes follow the position in the built party, not in the input array: Kathie goes from
        // input 2 to 0, and Shade from 2 to 1.
        Assert.Equal(0, objects[2].GetComponent<Character2DAnimationSet>().characterIndex);
        Assert.Equal(1, objects[4].GetComponent<Character2DAnimationSet>().enemyIndex);
    }
}
