/*
 * Per-frame input dispatcher. Update checks for the release of each action's slot 0 key in
 * whichever binding set controlstyle picks, and turns each release into a call on GameManager's
 * pause toggle, the current option controller, the battle menu or the battle helper. The two
 * branches differ. On keyboard, Cancel reverts to the parent option controller and the ability
 * keys only log. On gamepad, the ability keys set battle menu states in combat, Interact can end
 * target selection, and the character keys cycle the selection outside combat. GetControllerByName
 * looks up menu controllers by object name.
 */
using UnityEngine;
using System;

[Serializable]
public class InputController : MonoBehaviour {

	/// <summary>
	/// Chooses the branch in Update; it is separate from the ControlStyle of either binding object.
	/// </summary>
	public BaseKeyBindings.controlStyle controlstyle;
	public ControllerBindings controllerBindings = new ControllerBindings();
	public KeyBoardBindings keyboardBindings = new KeyBoardBindings();
	/// <summary>
	/// Decides whether target confirmation and character cycling use the ally side or the enemy
	/// side.
	/// </summary>
	public characterSelectionType charSelectType;
	
	public GenericMenuController[] menuControllers;
	public GenericMenuController mainMenuController;
	public GenericMenuController characterSelectionController;
	public GenericMenuController enemySelectionController;
	public GenericMenuController pauseMenu;
	public GenericMenuController abilityMenu;
	public GenericMenuController battleMenu;
	
	/// <summary>
	/// Interact checks this for null before reading its BattleHelper's selectingTarget.
	/// </summary>
	public GameObject battleHelper;
	
	// Use this for initialization
	void Start () {
	}
	
	
		
	void Update () {
		
		
		
		// Every check uses GetKeyUp, so actions fire on the frame the key is released. Only slot 0
		// is read, so alternates such as Keypad1 do nothing here.
		switch(controlstyle){
			case BaseKeyBindings.controlStyle.keyBoardMouse:
				
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Pause", 0))){
				GameManager.Instance ().PauseUnpause();
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Inventory", 0))){
				Debug.Log("Inventory");
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("NextAbility", 0))){
				// In combat the step goes to the battle menu as a state name. Elsewhere it goes to
				// the current option controller, and the catch logs when that call throws, for
				// example when GameManager.OptionController is null.
				if(GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen) {
					battleMenu.SetMenuState("NextAbility");
				}else{
					try{
						GameManager.OptionController.optionController.NextOption();
					}
					catch{
						Debug.Log("No [Input Controller]");
					}
				}
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("LastAbility", 0))){
				if(GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen) {
					battleMenu.SetMenuState("LastAbility");
				}else{
					try{
						GameManager.OptionController.optionController.PreviousOption();
					}
					catch{
						Debug.Log("No [Option Controller]");
					}
				}
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Cancel", 0))){
				try{
					// The current option controller is replaced by whatever RevertToParent
					// returns; if that throws, it stays unchanged and the failure is logged.
					GameManager.OptionController = GameManager.OptionController.RevertToParent();
				}
				catch{
					Debug.Log ("Failure");
				}
			}
			
			// The && checks run left to right, so a null option controller is caught before it is
			// used, and a negative CurrentOption skips activation.
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Interact", 0) ) && GameManager.OptionController != null &&
				GameManager.OptionController.optionController.CurrentOption >= 0){
				GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;	
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Ability1", 0))){
				Debug.Log("Ability1");
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Ability2", 0))){
				Debug.Log("Ability2");
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Ability3", 0))){
				Debug.Log("Ability3");
			}
			
			if(Input.GetKeyUp(keyboardBindings.GetCurrentBinding("Ability4", 0))){
				Debug.Log("Ability4");
			}
			

			break;
		
		case BaseKeyBindings.controlStyle.gamePad:
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Pause", 0))){
				GameManager.Instance().PauseUnpause();
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Inventory", 0))){
				Debug.Log("Inventory");
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("NextAbility", 0))){
				if(GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen) {
					battleMenu.SetMenuState("NextAbility");
				}else{
					try{
						GameManager.OptionController.optionController.NextOption();
					}
					catch{
						Debug.Log("No [Input Controller]");
					}
				}
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("LastAbility", 0))){
				if(GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen) {
					battleMenu.SetMenuState("LastAbility");
				}else{
					try{
						GameManager.OptionController.optionController.PreviousOption();
					}
					catch{
						Debug.Log("No [Option Controller]");
					}
				}
			}
			
			// On gamepad, Cancel only logs, and only outside combat.
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Cancel", 0)) && GameManager.Instance ().GAMESTATE != GameManager.GameState.CombatScreen){
				Debug.Log("Cancel");
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Interact", 0) )){
				// While a target is being picked, selection ends only when the side named by
				// charSelectType has a selected character whose character is not null; any
				// exception keeps selection going. ENEMY with no enemy chosen, for example, leaves
				// selectingTarget true. The return then skips the other checks for this frame.
				if(battleHelper != null && battleHelper.GetComponent<BattleHelper>().selectingTarget){
					bool status = true;
					switch(charSelectType){
						case characterSelectionType.ALLY:
							try{
								if(GameManager.Party().SelectedCharacter.character != null){
									status = false;
								}
							}
							catch{
								status = true;
							}
							break;
						case characterSelectionType.ENEMY:
							try{
								if(GameManager.EnemyParty().SelectedCharacter.character != null){
									status = false;
								}
							}
							catch{
								status = true;
							}
							break;
					}
					battleHelper.GetComponent<BattleHelper>().selectingTarget = status;
					return;
					
				}else{
					// Outside target selection, Interact activates the current option, as it does
					// on keyboard.
					if(GameManager.OptionController != null && GameManager.OptionController.optionController.CurrentOption >= 0){
						GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;	
					}
				}
			}
			
			// Ability keys map to zero-based state names, Ability1 to "Ability0", and act only in
			// combat while no target is being picked.
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Ability1", 0)) && GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen && !battleHelper.GetComponent<BattleHelper>().selectingTarget){
				battleMenu.SetMenuState("Ability0");
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Ability2", 0)) && GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen && !battleHelper.GetComponent<BattleHelper>().selectingTarget){
				battleMenu.SetMenuState("Ability1");
			}
			
			if(GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen && Input.GetKeyUp(controllerBindings.GetCurrentBinding("Ability3", 0)) && !battleHelper.GetComponent<BattleHelper>().selectingTarget && GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen){
				battleMenu.SetMenuState("Ability2");
			}
			
			if(Input.GetKeyUp(controllerBindings.GetCurrentBinding("Ability4", 0)) && GameManager.Instance ().GAMESTATE == GameManager.GameState.CombatScreen && !battleHelper.GetComponent<BattleHelper>().selectingTarget){
				battleMenu.SetMenuState("Ability3");
			}
			
			// A positive Triggers axis also counts as NextCharacter. GetAxisInput returns 0 in the
			// classes shown here, so only the button triggers this.
			// On the combat screen CombatInput steps the characters, so this only acts elsewhere.
			if(GameManager.Instance ().GAMESTATE != GameManager.GameState.CombatScreen && (Input.GetKeyUp(controllerBindings.GetCurrentBinding("NextCharacter", 0)) || controllerBindings.GetAxisInput("Triggers") > 0)){
				
				// The ally or enemy selection controller is made current first and then stepped.
				// The option it lands on is activated at once, so cycling also selects the
				// character.
				switch(charSelectType){
					case characterSelectionType.ALLY:
						if(GameManager.OptionController != characterSelectionController){
							GameManager.OptionController = characterSelectionController;
						}
						break;
					
					case characterSelectionType.ENEMY:
						if(GameManager.OptionController != enemySelectionController){
							GameManager.OptionController = enemySelectionController;
						}
						break;
				}
			
				
				GameManager.OptionController.optionController.NextOption();
				
				
				GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;	
			}
			
			
			// Mirror of the NextCharacter block: it steps back with PreviousOption and is also
			// triggered by a negative Triggers value.
			if(GameManager.Instance ().GAMESTATE != GameManager.GameState.CombatScreen && (Input.GetKeyUp(controllerBindings.GetCurrentBinding("LastCharacter", 0)) || controllerBindings.GetAxisInput("Triggers") < 0)){
			
				switch(charSelectType){
					case characterSelectionType.ALLY:
						if(GameManager.OptionController != characterSelectionController){
							GameManager.OptionController = characterSelectionController;
						}
						break;
					
					case characterSelectionType.ENEMY:
						if(GameManager.OptionController != enemySelectionController){
							GameManager.OptionController = enemySelectionController;
						}
						break;
				}
				
				GameManager.OptionController.optionController.PreviousOption();
				GameManager.OptionController.optionController.GetOption[GameManager.OptionController.optionController.CurrentOption].Activate = true;	
			}
			
			break;
			
		}
	}
	
	/// <summary>
	/// Returns the axis value when it is nonzero and 0 otherwise, so -0.5 stays -0.5.
	/// </summary>
	public virtual float AxisInput(string axis){
		
		if(Input.GetAxis(axis) > 0 || Input.GetAxis(axis) < 0){
			return Input.GetAxis(axis);
		}else{
			return 0;
		}

	}
	
	/// <summary>
	/// True only on the frame k is released.
	/// </summary>
	public virtual bool JoyButtonUp(KeyCode k){
		if(Input.GetKeyUp(k)){
			return true;
		}else{
			return false;
		}

	}
	
	/// <summary>
	/// Given a menucontroller's name, it will return the menucontroller which has that name, or the current option controller if it can't find it
	/// </summary>
	/// <param name='name'>
	/// Menu controller's name.
	/// </param>
	public GenericMenuController GetControllerByName(string name){
		
		// The current option controller is the fallback. The loop does not stop at a match, so
		// when two controllers share a name the later one wins.
		GenericMenuController controller = GameManager.OptionController;
		
		for(int i = 0; i < menuControllers.Length; i++){
			if(menuControllers[i].name == name){
				controller = menuControllers[i];
			}
		}
		
		return controller;
	}
} 
