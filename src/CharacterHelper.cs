using UnityEngine;
using MeldaNorXML;
using NortaNix.RPG;
using NortaNix.Battle;
/// <summary>
/// Character Related Helper Methods.
/// </summary>
public static class CharacterHelper
{
    static UseableAbility[] baseAbilities;

    /// <summary>
    /// Adds the base abilities (all characters need these by design)
    /// </summary>
    /// <param name="c">C.</param>
    public static void InsertBaseAbilities(Character c)
    {
        // Base abilities are fetched again on every call.
        baseAbilities = new BaseAbilities().GetBaseAbilities();

        // The character's own abilities come first, followed by the base abilities.
        int abilityAmount = c.character.Abilities.Length;
        int baseAmount = baseAbilities.Length;

        UseableAbility[] allAbilities = new UseableAbility[baseAmount + abilityAmount];
        for (int i = 0; i < (abilityAmount+baseAmount); i++)
        {
            allAbilities[i] =  (i < abilityAmount ? c.character.Abilities[i] : baseAbilities[i - abilityAmount]);
        }
        c.character.Abilities = allAbilities;
    }

    /// <summary>
    /// Initilizes the party.
    /// Will intilize with the player party
    /// </summary>
    /// <param name="characters">Characters.</param>
    public static void InitilizeParty(GameObject[] characters)
    {
        CharactersXML xml = new CharactersXML();
        Character cs = null;
        int count = 0; 
        try
        {
            foreach (GameObject g in characters)
            {
                try
                {
                    cs = null;
                    int id = xml.GetCharacterIdByName(g.name);

                    PixelWalker pw = xml.GetPixelWalkerByID(id);

                    // "New Character" is what the lookup returns when no entry matches, so unknown
                    // objects are skipped.
                    if (pw.CharacterName == "New Character")
                    {
                        Debug.Log("No Pixel Walker : with the name [" + g.name + "] exists!");
                        continue;
                    }
                    cs = GetNewCharacterPrefab(cs).GetComponent<Character>();

                    cs.character = pw;
                    cs.characterObject = g;
                    // Health must be set after character is assigned, because the setter reads
                    // CharacterStats.
                    cs.CurrentHealth = cs.character.CharacterStats.MAXHEALTHPOINTS;
                    GameManager.Party().AddPartyMember(cs);

                    // The animation set must be present on g; if it is missing, the catch destroys
                    // the helper object.
                    g.GetComponent<Character2DAnimationSet>().characterIndex = count;
                    g.GetComponent<Character2DAnimationSet>().enemyIndex = -1;

                    Debug.Log("Should Probably Add the characters to party better");
                    // The holder GameObject stays with the Character the party keeps; only a holder
                    // that did not make it into the party is destroyed.
                    if (GameManager.Party().PartyMemberExists(cs))
                    {
                        count++;
                    }
                    else
                    {
                        Object.Destroy(cs.gameObject);
                    }
                }
                catch
                {
                    Debug.Log(g.name + "Isn't a character");
                    // A failure before this object's holder exists leaves cs null; a holder that was
                    // already added leaves the party with it, so the next index stays right.
                    if (cs != null)
                    {
                        GameManager.Party().RemovePartyMember(cs);
                        Object.Destroy(cs.gameObject);
                    }
                }
            }
        }
        catch
        {
            Debug.Log("Not All Characters Added");
        }
    }

    /// <summary>
    /// Initilizes Enemy Party --  Typically for rpg battles
    /// </summary>
    /// <param name="characters">Array of characters passed in</param>
    public static void InitilizeEnemyParty(GameObject[] characters)
    {
        CharactersXML xml = new CharactersXML();
        Character cs = null;
        int count = 0;
        try
        {
            foreach (GameObject g in characters)
            {
                try
                {
                    cs = null;
                    int id = xml.GetCharacterIdByName(g.name);

                    PixelWalker pw = xml.GetPixelWalkerByID(id);

                    if (pw.CharacterName == "New Character")
                    {
                        Debug.Log("No Pixel Walker : with the name [" + g.name + "] exists!");
                        continue;
                    }
                    cs = GetNewCharacterPrefab(cs).GetComponent<Character>();

                    cs.character = pw;
                    cs.characterObject = g;
                    cs.CurrentHealth = cs.character.CharacterStats.MAXHEALTHPOINTS;
                    GameManager.EnemyParty().AddPartyMember(cs);

                    g.GetComponent<Character2DAnimationSet>().characterIndex = -1;
                    g.GetComponent<Character2DAnimationSet>().enemyIndex = count;
 
                    Debug.Log("Should Probably Add the characters to party better");
                    if (GameManager.EnemyParty().PartyMemberExists(cs))
                    {
                        count++;
                    }
                    else
                    {
                        Object.Destroy(cs.gameObject);
                    }
                }
                catch
                {
                    Debug.Log(g.name + "Isn't a character");
                    if (cs != null)
                    {
                        GameManager.EnemyParty().RemovePartyMember(cs);
                        Object.Destroy(cs.gameObject);
                    }
                }
            }
        }
        catch
        {
            Debug.Log("Not All Characters Added");
        }
    }


    /// <summary>
    /// Gets the new character prefab.
    /// </summary>
    /// <returns>A new instance of a character</returns>
    /// <param name="c">Character We wish to add</param>
    public static GameObject GetNewCharacterPrefab(Character c)
    {
        GameObject prefab = new GameObject();
        prefab.AddComponent<Character>();
        return prefab;
    }
}
