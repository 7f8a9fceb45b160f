/*
 * Each frame, finds the enemy Character at this object's enemyIndex and, once its energy reaches
 * 50, clears its targets and picks party slot 0 to 3 at random. If that member is alive, it
 * becomes the target and a random ability from slots 0 to 3 is activated.
 */
using UnityEngine;

using NortaNix.Interface3D;
using NortaNix.Battle;
using NortaNix.RPG;

public class EnemyAI : MonoBehaviour {

    UseableAbility[] _baseAbilities;
    Character _enemy;

	// Use this for initialization
	void Start () {
        _baseAbilities = new BaseAbilities().GetBaseAbilities();
	}
	
	// Update is called once per frame
	void Update () {

        _enemy = GameManager.EnemyParty().GetPartyMembers[gameObject.GetComponent<Character2DAnimationSet>().enemyIndex];
        int abilityIndex = Random.Range(0, 4);
        if (_enemy.CurrentEnergy >= 50)
        {
            _enemy.targets.Clear();
            try
            {
                int rand = Random.Range(0, 4);
                if (GameManager.Party().GetPartyMembers[rand].IsAlive)
                {
                    _enemy.targets.Add(GameManager.Party().GetPartyMembers[rand]);
                    _enemy.character.Abilities[abilityIndex].ActivateAbility(_enemy);
                }
            }
            catch
            {
                // Any exception while choosing or using the ability is only logged.
                Debug.Log("he's dead jim");
            }
        }
    }
}
