/*
 * Reads battle key and button releases each frame and turns them into battle menu actions: ability
 * slots, ability page changes, cycling the selected ally or enemy, and confirming a target. Start
 * marks the game state as the combat screen and looks up the BattleController by object name;
 * Update does nothing but log once that state changes. The gamepad branch reads controllerBindings
 * and the keyboard-mouse branch reads keyboardBindings, using the same binding names. Target
 * cycling points GameManager.OptionController at the ally or enemy selection controller according
 * to charSelectType, and Interact clears BattleHelper's selectingTarget once a character is
 * selected.
 */
using UnityEngine;

public class CombatInput : GenericMenuController {
		public bool UseMatricomController;
		public GenericMenuController characterSelectionController;
		public GenericMenuController enemySelectionController;
		public GenericMenuController abilitySelectionController;
		/// <summary>
		/// Public so it can be set in the inspector, but Start replaces it with the
		/// BattleController found on the object named BattleMenuController.
		/// </summary>
		public BattleController battleController;
		/// <summary>
		/// Its selectingTarget flag blocks the gamepad ability keys while a target is being chosen,
		/// and it is the only state in which Interact acts.
		/// </summary>
		public BattleHelper battleHelper;

		// Use this for initialization
		void Start ()
		{
				// Set here so the state check at the top of Update passes while this component is
				// active.
				GameManager.Instance ().GAMESTATE = GameManager.GameState.CombatScreen;
				// GameObject.Find returns null when no object has that name, so GetComponent then
				// throws. The catch logs it and leaves battleController with its inspector value.
				try {
						battleController = GameObject.Find ("BattleMenuController").GetComponent<BattleController> ();
				} catch {
						Debug.Log ("GameObject 'BattleController' not found or Component Battle Controller is not attached!");
				}
		}
		void Update ()
		{
				// In any other game state the method logs every frame and returns before reading
				// input.
				if (GameManager.Instance().GAMESTATE != GameManager.GameState.CombatScreen)
				{
					Debug.Log("Exiting CombatInput");
					return;
				} 
				// Only gamepad and keyboard-mouse styles are handled; any other style reads no
				// input.
				if (GameManager.Instance ().GetInputController ().controlstyle == BaseKeyBindings.controlStyle.gamePad) {
						// Binding names count from 1 (Ability1 to Ability4) while menu states
						// count from 0 (Ability0 to Ability3), so binding Ability1 drives state
						// Ability0.
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("Ability1")) && !battleHelper.GetComponent<BattleHelper> ().selectingTarget) {
								battleController.SetMenuState ("Ability0");
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("Ability2")) && !battleHelper.GetComponent<BattleHelper> ().selectingTarget) {
								battleController.SetMenuState ("Ability1");
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("Ability3")) && !battleHelper.GetComponent<BattleHelper> ().selectingTarget) {
								battleController.SetMenuState ("Ability2");
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("Ability4")) && !battleHelper.GetComponent<BattleHelper> ().selectingTarget) {
								battleController.SetMenuState ("Ability3");
						}
						// Page keys are not blocked by selectingTarget. They go through
						// BattleAbilityOptions, which forwards to BattleController and redraws the
						// ability labels.
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("NextAbility"))) {
								abilitySelectionController.GetComponent<BattleAbilityOptions> ().NextAbility ();
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("LastAbility"))) {
								abilitySelectionController.GetComponent<BattleAbilityOptions> ().LastAbility ();
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("NextCharacter"))) {
                            // The ternary keeps the current controller when it already matches the
                            // selection type and swaps to the matching one otherwise. When
                            // charSelectType is neither ALLY nor ENEMY, the controller is left
                            // unchanged.
                            if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ALLY) 
							    GameManager.OptionController = (GameManager.OptionController == characterSelectionController) ? GameManager.OptionController : characterSelectionController;
                            else
                                if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ENEMY) 
                                    GameManager.OptionController = (GameManager.OptionController == enemySelectionController) ? GameManager.OptionController : enemySelectionController;
							// After moving to the next option, the new current option is activated
							// so the highlight follows the cursor.
							GameManager.OptionController.optionController.NextOption ();
							GameManager.OptionController.optionController.GetOption [GameManager.OptionController.optionController.CurrentOption].Activate = true;
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("LastCharacter"))) {
                            if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ALLY) 
                                GameManager.OptionController = (GameManager.OptionController == characterSelectionController) ? GameManager.OptionController : characterSelectionController;
                            else
                                if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ENEMY) 
                                    GameManager.OptionController = (GameManager.OptionController == enemySelectionController) ? GameManager.OptionController : enemySelectionController;
							// Mirrors NextCharacter but steps to the previous option.
							GameManager.OptionController.optionController.PreviousOption();
							GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;
						}
						if (Input.GetKeyUp (GameManager.Instance ().GetInputController ().controllerBindings.GetCurrentBinding ("Interact")) && battleHelper.GetComponent<BattleHelper> ().selectingTarget) {
							// status starts true, so target selection continues unless a selected
							// character with a non-null character is found. Any exception, such as
							// no selected character, also keeps it true.
							bool status = true;
							switch (GameManager.Instance ().GetInputController ().charSelectType) {
								case(characterSelectionType.ALLY) :
									try {
											
											if (GameManager.Party().SelectedCharacter.character != null)
					                        status = false; 
									} catch {
											status = true;
									}
				                    break;
				                case(characterSelectionType.ENEMY):
				                    try {
				                            if (GameManager.EnemyParty().SelectedCharacter.character != null)
				                            	status = false;
				                    } catch {
				                            status = true;
				                    } 
				                
				                    break;
				            }
				            // Writing false ends target selection, which unblocks the gamepad
				            // ability keys on later frames.
				            battleHelper.GetComponent<BattleHelper>().selectingTarget = status;
								// Returning here skips the re-activation of the current option
								// below for this frame.
								return; // This is how the InteractKey "picks" the target
						}
                    // If I am hyperactively telling my controller which character to select....which is bad Form!
                    if (GameManager.OptionController != null && GameManager.OptionController.optionController.CurrentOption >= 0)
                        GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;
				}
				else
				{
                    // Reached only when the style is not gamePad, and acts only for keyBoardMouse.
                    if (GameManager.Instance().GetInputController().controlstyle == BaseKeyBindings.controlStyle.keyBoardMouse)
                    {           
                        // Unlike the other three slots, the keyboard Ability1 key calls Ability0()
                        // directly instead of SetMenuState. None of the keyboard ability keys
                        // check selectingTarget.
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("Ability1")))
                        {
                            battleController.Ability0();
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("Ability2")))
                        {
                            battleController.SetMenuState("Ability1");
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("Ability3")))
                        {
                            battleController.SetMenuState("Ability2");
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("Ability4")))
                        {
                            battleController.SetMenuState("Ability3");
                        }
                        // Page keys behave as in the gamepad branch, forwarding through
                        // BattleAbilityOptions.
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("NextAbility")))
                        {
                            abilitySelectionController.GetComponent<BattleAbilityOptions>().NextAbility();
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("LastAbility")))
                        {
                            abilitySelectionController.GetComponent<BattleAbilityOptions>().LastAbility();
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("NextCharacter")))
                        {
                            // Same controller swap as the gamepad branch, so ally or enemy cycling
                            // depends only on charSelectType, not on which device is used.
                            if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ALLY)
                                GameManager.OptionController = (GameManager.OptionController == characterSelectionController) ? GameManager.OptionController : characterSelectionController;
                            else
                                if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ENEMY)
                                    GameManager.OptionController = (GameManager.OptionController == enemySelectionController) ? GameManager.OptionController : enemySelectionController;
                            GameManager.OptionController.optionController.NextOption();
                            GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;
                        }
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("LastCharacter")))
                        {
                            if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ALLY)
                                GameManager.OptionController = (GameManager.OptionController == characterSelectionController) ? GameManager.OptionController : characterSelectionController;
                            else
                                if (GameManager.Instance().GetInputController().charSelectType == characterSelectionType.ENEMY)
                                    GameManager.OptionController = (GameManager.OptionController == enemySelectionController) ? GameManager.OptionController : enemySelectionController;
                            GameManager.OptionController.optionController.PreviousOption();
                            GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;
                        }
                        // Confirms a target the same way as the gamepad branch: selection ends
                        // only when the selected ally or enemy has a non-null character.
                        if (Input.GetKeyUp(GameManager.Instance().GetInputController().keyboardBindings.GetCurrentBinding("Interact")) && battleHelper.GetComponent<BattleHelper>().selectingTarget)
                        {
                            bool status = true;
                            switch (GameManager.Instance().GetInputController().charSelectType)
                            {
                                case (characterSelectionType.ALLY) :
                                    try
                                    {
                                        if (GameManager.Party().SelectedCharacter.character != null)
                                            status = false;
                                    }
                                    catch
                                    {
                                        status = true;
                                    }
                                    break;
                                case (characterSelectionType.ENEMY) :
                                    try
                                    {
                                        if (GameManager.EnemyParty().SelectedCharacter.character != null)
                                            status = false;
                                    }
                                    catch
                                    {
                                        status = true;
                                    }
                                    break;
                            }
                            battleHelper.GetComponent<BattleHelper>().selectingTarget = status;
                            // Returning here skips the re-activation of the current option below
                            // for this frame.
                            return; // This is how the InteractKey "picks" the target
                        }
                        // If I am hyperactively telling my controller which character to select....which is bad Form!
                        if (GameManager.OptionController != null && GameManager.OptionController.optionController.CurrentOption >= 0)
                            GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;
				}
			}
		}
}
