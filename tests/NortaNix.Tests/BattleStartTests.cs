using System.Linq;
using Xunit;

public class BattleStartTests
{
    [Fact]
    public void SceneStarterBuildsBothPartiesWithTheirAbilities()
    {
        TestScene.StartBattle();

        Assert.Equal(BattleScene.PlayerNames, GameManager.Party().GetPartyMembers.Select(c => c.character.CharacterName));
        Assert.Equal(BattleScene.EnemyNames, GameManager.EnemyParty().GetPartyMembers.Select(c => c.character.CharacterName));
        Character alex = GameManager.Party().GetPartyMembers[0];
        Assert.Equal(140, alex.CurrentHealth);
        Assert.Equal("Power Strike", alex.character.Abilities[0].abilityName);
        Assert.Same(UnityEngine.GameObject.Find("Alex"), alex.characterObject);
    }
}
