/*
 * Menu callbacks for the four party slots. Each one makes the party member at its index the
 * party's selected character, logs that member's name and, on the combat screen, refreshes the
 * battle GUI. Any exception inside the block is caught and logged as an empty slot. Start calls
 * InitilizeOptions.
 */
using UnityEngine;

public class CharacterSelectionController : GenericMenuController {	
		// Use this for initialization
		void Start () {
				InitilizeOptions();


		}
		
		public void PlayerSlot1 () {
				try {
						Character SelectedCharacter = GameManager.Party().GetPartyMembers[0];
						// The selection is stored before the GUI lookup, so if the refresh throws,
						// this character stays selected even though the log reports an empty slot.
						GameManager.Party().SelectedCharacter = SelectedCharacter;
						Debug.Log(GameManager.Party().SelectedCharacter.character.CharacterName);
						// The battle GUI is refreshed only on the combat screen. It is looked up
						// by the object name "BattleMenuController", so renaming that object makes this
						// throw, and the catch block logs it as an empty slot.
						if (GameManager.Instance().GAMESTATE == GameManager.GameState.CombatScreen) {
								GameObject.Find ("BattleMenuController").GetComponent<BattleController> ().UpdateBattleGUI ();
						}
				} catch {
						Debug.Log ("There is not player in Slot 1");
				}

		}
		public void PlayerSlot2 () {
				try {
						// Same steps as PlayerSlot1, for index 1; the other slot methods differ
						// only in the index and the message.
						Character SelectedCharacter = GameManager.Party().GetPartyMembers[1];
						GameManager.Party().SelectedCharacter = SelectedCharacter;
						Debug.Log(GameManager.Party().SelectedCharacter.character.CharacterName);
						if (GameManager.Instance().GAMESTATE == GameManager.GameState.CombatScreen) {
								GameObject.Find ("BattleMenuController").GetComponent<BattleController> ().UpdateBattleGUI ();
						}
				} catch {
						Debug.Log ("There is not player in Slot 2");
				}

		}
		public void PlayerSlot3 () {
				try {
						Character SelectedCharacter = GameManager.Party().GetPartyMembers[2];
						GameManager.Party().SelectedCharacter = SelectedCharacter;
						Debug.Log(GameManager.Party().SelectedCharacter.character.CharacterName);
						if (GameManager.Instance().GAMESTATE == GameManager.GameState.CombatScreen) {
								GameObject.Find ("BattleMenuController").GetComponent<BattleController> ().UpdateBattleGUI ();
						}
				} catch {
						Debug.Log ("There is not player in Slot 3");
				}

		}
		public void PlayerSlot4 () {
				try {
						Character SelectedCharacter = GameManager.Party().GetPartyMembers[3];
						GameManager.Party().SelectedCharacter = SelectedCharacter;
						Debug.Log(GameManager.Party().SelectedCharacter.character.CharacterName);
						if (GameManager.Instance().GAMESTATE == GameManager.GameState.CombatScreen) {
								GameObject.Find ("BattleMenuController").GetComponent<BattleController> ().UpdateBattleGUI ();
						}
				} catch {
						Debug.Log ("There is not player in Slot 4");
				}

		}

}
