/*
 * On scene start, builds the player party and then the enemy party from the assigned GameObjects,
 * and fills each member's ability slots from the abilities file, one slot per furniture ID.
 */
using UnityEngine;
using NortaNix.RPG;
using MeldaNorXML;

public class SceneStarter : MonoBehaviour {

    public GameObject[] playerCharacters;
    public GameObject[] enemies;

	// Use this for initialization
	void Start () {
        CharacterHelper.InitilizeParty(playerCharacters);

        Character[] playerParty = GameManager.Party().GetPartyMembers;

        // Add abilities for player characters.
        foreach (Character c in playerParty)
        {
            int i = 0;
            foreach (int j in c.character.FurnitureID)
            {
                // A fresh UseableAbilityXml reloads the file for every slot.
                UseableAbilityXml abilities = new UseableAbilityXml();
                // Slot i takes the ability whose ID is the i-th furniture ID; an ID of 0 or past
                // the total yields a blank UseableAbility.
                c.character.Abilities[i] = abilities.GetUseableAbilityByID(j);
                i++;
            }
        }


        // Add abilities for enemies.
        CharacterHelper.InitilizeEnemyParty(enemies);

        Character[] enemyParty = GameManager.EnemyParty().GetPartyMembers;
        foreach (Character c in enemyParty)
        {
            int i = 0;
            foreach (int j in c.character.FurnitureID)
            {
                UseableAbilityXml abilities = new UseableAbilityXml();
                c.character.Abilities[i] = abilities.GetUseableAbilityByID(j);
                i++;
            }
        }
	}
}
