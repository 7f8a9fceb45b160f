using UnityEngine;
using System.Collections;

/* Handles the timer for defending, skill, and attack during battle
 * related to actual time (seconds in game)
 */
public class BattleStarter : MonoBehaviour
{
		/// <summary>
		/// Once set, startBattle is never cleared here, so updates keep running for the rest of
		/// this component's life.
		/// </summary>
		[SerializeField]
		private bool startBattle = false;
		private float lastBattleUpdateTime;
		private float battleUpdateTime = 1;

		// Use this for initialization
		void Start ()
		
		{
				
		}
		//Called by StartBattle thats "pushed" by BattleControllers content container "Visible" method.
		public void StartBattle ()
		{
				if (!startBattle) {
						startBattle = true;
				}
		}
		void Update ()
		{
				if (!startBattle)
						return;
				// Runs BattleUpdate at most once per frame and only after at least
				// battleUpdateTime (1 second) since the last run. A long frame does not trigger
				// catch-up runs.
				if (Time.time > battleUpdateTime + lastBattleUpdateTime)
						BattleUpdate (Time.time);
		}
		//The battle update contoller, in which is commented throughout, basically changes the current health, current energy, isalive property, and checks
		//buffs as well as buff times.
		//Instead of being a Corotuine, we now have this method placed into Update and call it per time incerements.
		void BattleUpdate (float time)
		{
				//Increase or decrease the energy level
				foreach (Character c in GameManager.Party().GetPartyMembers) {
						// Tired characters regenerate at half rate, e.g. regeneration 5 gives 2.5,
						// and Mathf.Round makes that 2 (round half to even).
						float tiredPenalty = (c.isTired ? 0.5f : 1f);
						if (c.isAlive)
								c.CurrentEnergy = Mathf.Round ((c.CurrentEnergy + c.character.CharacterStats.ENERGYREGENERATION * tiredPenalty));
				}
			
				foreach (Character c in GameManager.EnemyParty().GetPartyMembers) {
						float tiredPenalty = (c.isTired ? 0.5f : 1f);
						if (c.isAlive)
								c.CurrentEnergy = Mathf.Round ((c.CurrentEnergy + c.character.CharacterStats.ENERGYREGENERATION * tiredPenalty));
				}
		
		
		
				// Buff expiry is checked for both parties, as are debuffs in the loop below.
				foreach (Character c in System.Linq.Enumerable.Concat (GameManager.Party().GetPartyMembers, GameManager.EnemyParty().GetPartyMembers)) {
						if (c.isAlive) {
								for (int i = 0; i < c.character.CurrentBuffs.Length; i++) {
										if (c.character.CurrentBuffs [i] != null) {
												if (time >= c.character.CurrentBuffs [i].ExpireTime) {
														c.character.CurrentBuffs [i] = null;
														Debug.Log ("Removed Buff from [" + c.character.CharacterName + "]");
												}
										}
								}
						}
				}
		
				//Debuff loop
				foreach (Character c in System.Linq.Enumerable.Concat (GameManager.Party().GetPartyMembers, GameManager.EnemyParty().GetPartyMembers)) {
						if (c.isAlive) {
								for (int i = 0; i < c.character.CurrentDebuffs.Length; i++) {
										if (c.character.CurrentDebuffs [i] != null) {
												// Only ticking debuffs are ticked. TimesTicked
												// indexes TickTimes, so the array must hold an entry
												// for every tick that can happen before expiry.
												if (c.character.CurrentDebuffs [i].DebuffTick != NortaNix.DebuffTick.NONE)
												if (time >= c.character.CurrentDebuffs [i].TickTimes [c.character.CurrentDebuffs [i].TimesTicked]) {
														c.character.CurrentDebuffs [i].Tick();
														Debug.Log("Ticked at [" + time.ToString() +"]");
												}
												// The expiry check runs even when the debuff ticked
												// on this pass, so a final tick and the removal can
												// happen in one update.
												if (time >= c.character.CurrentDebuffs [i].ExpireTime) {
														c.RemoveDebuff (i);
														Debug.Log ("Removed Debuff from [" + c.character.CharacterName + "]");
												}
										}
								}
						}
				}
				// Takes the time passed in rather than re-reading Time.time, so the next update is
				// spaced from when this one started.
				lastBattleUpdateTime = time;
		}
		public IEnumerator StartDying (Character c)
		{
				float speed = c.characterObject.GetComponent<Character2DAnimationSet> ().battleAnimations.death.speed;
				int frames = c.characterObject.GetComponent<Character2DAnimationSet> ().battleAnimations.death.frames.Length;
				// Death length is frame count over frames per second, e.g. 8 frames at 4 fps waits
				// 2 s. Integer frames divided by a float speed keeps the fraction.
				float deathtime = (frames / speed);
				yield return new WaitForSeconds (deathtime);
				Destroy (c.characterObject);
		}
}
