/*
 * Keeps two selection markers over the characters each party has selected, and drives target
 * choice for abilities. Each frame, Update compares the selected names with the last ones it saw.
 * On a change it moves a marker above the matching scene object through UpdateObject and tints the
 * allied marker by name. It also shows the enemy marker only while the input controller selects
 * enemies, and spins both markers. SelectTarget is a coroutine that either fills the caster's
 * target list at once, or switches input to ally or enemy selection and waits until
 * selectingTarget is cleared, then activates the ability.
 */
using UnityEngine;
using System.Collections;
using NortaNix;
using NortaNix.Battle;
using NortaNix.RPG;
using System.Collections.Generic;

public class BattleHelper : MonoBehaviour
{

    /// <summary>
    /// Degrees each marker turns per Update call, so the spin speed follows the frame rate.
    /// </summary>
    public float angle = 1.0f;
    public GameObject alliesSelectionObject;
    public GameObject enemiesSelectionObject;
    public string lastAlliedCharacter = string.Empty;
    public string lastEnemyCharacter = string.Empty;
    /// <summary>
    /// UpdateObject adds this to the character's y to place the marker above it.
    /// </summary>
    public float twirlSpeed = 4f;
    /// <summary>
    /// SelectTarget sets this to true at its start and waits on it each frame; for single-target
    /// abilities, code outside SelectTarget must clear it.
    /// </summary>
    public bool selectingTarget = false;

    void Update()
    {
        // Any failure in this block, such as having no selected character yet, is swallowed, so
        // the marker spin below still runs.
        try
        {
            // An empty name means nothing has been tracked yet, so the first selection places and
            // tints the marker as every later change does.
            if (lastAlliedCharacter != GameManager.Party().SelectedCharacter.character.CharacterName)
            {
                lastAlliedCharacter = GameManager.Party().SelectedCharacter.character.CharacterName;
                UpdateObject(lastAlliedCharacter, true);
                switch (lastAlliedCharacter)
                {
                    // Color32 alpha runs from 0 to 255, so 73 makes the tint about 29 percent
                    // opaque. Setting it on sharedMaterial changes every renderer that shares the
                    // material. Names other than these four move the marker but keep the last
                    // tint.
                    case "Alex": Color32 alexColor = Color.cyan;
                        alexColor.a = 73;
                        alliesSelectionObject.renderer.sharedMaterial.SetColor("_TintColor", alexColor); 
                        break;
                    case "Dan": Color32 danColor = Color.magenta;
                        danColor.a = 73;
                        alliesSelectionObject.renderer.sharedMaterial.SetColor("_TintColor", danColor); 
                        break;
                    case "Kathie": Color32 kathieColor = Color.red;
                        kathieColor.a = 73;
                        alliesSelectionObject.renderer.sharedMaterial.SetColor("_TintColor", kathieColor); 
                        break;
                    case "Brian": Color32 brianColor = Color.yellow;
                        brianColor.a = 73;
                        alliesSelectionObject.renderer.sharedMaterial.SetColor("_TintColor", brianColor); 
                        break;
                }
            }
        }
        catch { }
        if (alliesSelectionObject)
        {
            // Turns the marker about its own position, so it spins in place rather than orbiting.
            alliesSelectionObject.transform.RotateAround(alliesSelectionObject.transform.position, new Vector3(1, 1, 52f), angle);
        }
        try
        {
            // The renderer is toggled only when its state has to change, so that it is visible
            // exactly while the input controller is in enemy selection.
            if (GameManager.Instance().GetInputController().charSelectType != characterSelectionType.ENEMY && enemiesSelectionObject.renderer.enabled)
            {
                enemiesSelectionObject.renderer.enabled = false;
            }
            else if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ENEMY && !enemiesSelectionObject.renderer.enabled)
            {
                enemiesSelectionObject.renderer.enabled = true;
            }
            // The first enemy seen is placed here; the comparison below then finds the names equal
            // and does nothing.
            if (lastEnemyCharacter == string.Empty)
            {
                lastEnemyCharacter = GameManager.EnemyParty().SelectedCharacter.character.CharacterName;
                UpdateObject(lastEnemyCharacter, false);
            }
            if (lastEnemyCharacter != GameManager.EnemyParty().SelectedCharacter.character.CharacterName)
            {
                lastEnemyCharacter = GameManager.EnemyParty().SelectedCharacter.character.CharacterName;
                UpdateObject(lastEnemyCharacter, false);
            }
        }
        catch { }
        if (enemiesSelectionObject)
        {
            enemiesSelectionObject.transform.RotateAround(enemiesSelectionObject.transform.position, new Vector3(1, 1, 52f), angle);
        }
    }

    void UpdateObject(string lastchar, bool isAlly)
    {
        // Finds the scene object by the character's name, so that object must have the same name;
        // if none exists, the null access throws and Update's catch drops it. Example: a character
        // at y 2 with twirlSpeed 4 puts the marker at y 6.
        Vector3 lastcharposition = GameObject.Find(lastchar).transform.position;
        lastcharposition.Set(lastcharposition.x, lastcharposition.y + twirlSpeed, lastcharposition.z);
        
        if (isAlly)
        {
            alliesSelectionObject.transform.position = lastcharposition;
        }
        else
        {
            enemiesSelectionObject.transform.position = lastcharposition;
        }
        
    }
    /// <summary>
    /// Selects the target.
    /// 
    /// Add characters to targets via the abilities target type
    /// i.e. single,all,self,etc
    /// </summary>
    /// <returns>The target.</returns>
    /// <param name="c">The character popping the charge.</param>
    /// <param name="a">The ability being used.</param>
    public IEnumerator SelectTarget(Character c, UseableAbility a)
    {
        // Set before the switch so that the party cases can clear it again and skip the wait
        // below.
        selectingTarget = true;
        switch (a.TargetType)
        {
            // Single-target types only switch the input mode here; the chosen character is read
            // after the wait.
            case TargetType.ENEMY:
                GameManager.Instance().GetInputController().charSelectType = characterSelectionType.ENEMY;
                break;
            case TargetType.ALLY: 
                GameManager.Instance().GetInputController().charSelectType = characterSelectionType.ALLY;
                break;
            case TargetType.ALLIEDPARTY:
                // Party-wide types add every member of that party straight into the caster's list.
                foreach(Character ally in GameManager.Party().GetPartyMembers)
                {
                    c.targets.Add(ally);
                }
                selectingTarget = false;
            break;
            case TargetType.ENEMYPARTY:
                foreach (Character enemy in GameManager.EnemyParty().GetPartyMembers)
                {
                    c.targets.Add(enemy);
                }
                selectingTarget = false;
                break;        	
        }

        // Yields once per frame, at the end of the frame, until selectingTarget becomes false.
        while (selectingTarget)
        {
            yield return new WaitForEndOfFrame();
        }
        if (a.TargetType != TargetType.ENEMYPARTY || a.TargetType != TargetType.ALLIEDPARTY)
        {
            // Only ALLY and ENEMY add a single target: the character selected in that party at the
            // moment the wait ends.
            switch (a.TargetType)
            {
                case TargetType.ALLY:
                    c.targets.Add(GameManager.Party().SelectedCharacter);
                    break;
                case TargetType.ENEMY:
                    c.targets.Add(GameManager.EnemyParty().SelectedCharacter);
                    break;
            }
        }
        // The ability receives the caster with its filled target list; afterwards input goes back
        // to ally selection.
        a.ActivateAbility(c);
        GameManager.Instance().GetInputController().charSelectType = characterSelectionType.ALLY;
    }
}
