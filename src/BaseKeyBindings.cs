/*
 * Base for the control schemes. It keeps twelve action names in a fixed order, and an action's
 * position in that list is the index into the subclass lists returned by GetDefaultBindings and
 * CurrentBindingSet. Each action has a pair of keys, slot 0 and slot 1. GetCurrentBinding and
 * SetKeyBindings turn a name into that index and read or write one slot of the current pair, while
 * the defaults stay in GetDefaultBindings. Each of four movement directions has two fixed keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

[Serializable]
public partial class BaseKeyBindings {
 
	public enum controlStyle {keyBoardMouse, gamePad};
	controlStyle _controlstyle;
	
	/// <summary>
	/// The order of the names added here must match the order of each subclass's default pair list,
	/// since both are read by the same index; Cancel is fifth, for example, so its keys are the
	/// fifth pair.
	/// </summary>
	public BaseKeyBindings(){
		
		List<KeyCode[]> combinedKeybindings = new List<KeyCode[]>();
		combinedKeybindings.Add (_moveForwardKeys);
		combinedKeybindings.Add (_moveBackKeys);
		combinedKeybindings.Add (_moveLeftKeys);
		combinedKeybindings.Add (_moveRightKeys);
		_movementKeys = combinedKeybindings;
		
		List<string> defaultOverworldKeybindingNames = new List<string>();
		defaultOverworldKeybindingNames.Add (pause);
		defaultOverworldKeybindingNames.Add (inventory);
		defaultOverworldKeybindingNames.Add (nextOption);
		defaultOverworldKeybindingNames.Add (previousOption);
		defaultOverworldKeybindingNames.Add (cancel);
		defaultOverworldKeybindingNames.Add (interact);
		defaultOverworldKeybindingNames.Add (Ability1);
		defaultOverworldKeybindingNames.Add (Ability2);
		defaultOverworldKeybindingNames.Add (Ability3);
		defaultOverworldKeybindingNames.Add (Ability4);
		defaultOverworldKeybindingNames.Add (nextCharacter);
		defaultOverworldKeybindingNames.Add (lastCharacter);
		_defaultOverworldKeybindingNames = defaultOverworldKeybindingNames;
	}

	/// <summary>
	/// These strings are the names callers pass to GetCurrentBinding, for example "NextAbility" for
	/// the next-option action.
	/// </summary>
	static string pause = "Pause",
							inventory = "Inventory",
							nextOption = "NextAbility",
							previousOption = "LastAbility",
							cancel = "Cancel",
							interact = "Interact",	
							Ability1 = "Ability1",
							Ability2 = "Ability2",
							Ability3 = "Ability3",
							Ability4 = "Ability4",
							nextCharacter = "NextCharacter",
							lastCharacter = "LastCharacter";
	static KeyCode[] _moveForwardKeys = {KeyCode.W, KeyCode.UpArrow};
	static KeyCode[] _moveBackKeys = {KeyCode.S, KeyCode.DownArrow};
	static KeyCode[] _moveLeftKeys = {KeyCode.A, KeyCode.LeftArrow};
	static KeyCode[] _moveRightKeys = {KeyCode.D, KeyCode.RightArrow};
	List<KeyCode[]> _movementKeys;
	List<string> _defaultOverworldKeybindingNames;
	
	public controlStyle ControlStyle{
		get{return _controlstyle;}
		set{_controlstyle = value;}
	}
	
	/// <summary>
	/// Starts from the forward pair and appends the first two keys of each later set, giving W,
	/// UpArrow, S, DownArrow, A, LeftArrow, D, RightArrow, an order that lines up with
	/// GetMovementAxisNames.
	/// </summary>
	public virtual KeyCode[] GetMovementKeys(){
		KeyCode[] movementKeys = null;
		
		foreach(KeyCode[] set in _movementKeys){
			if(movementKeys == null){
				movementKeys = set;
			}else{
				movementKeys = ArrayHelper.AddItemToArray(movementKeys, set[0]);
				movementKeys = ArrayHelper.AddItemToArray(movementKeys, set[1]);
			}
		}
		return movementKeys;
	}
	
	/// <summary>
	/// count is the position of the name being checked, and the inner loop returns only when i
	/// reaches it, so a match reads CurrentBindingSet(count)[Set]; "Cancel" reads pair 4. Set picks
	/// slot 0 or 1 of the two-key pair, and an unknown action returns KeyCode.None.
	/// </summary>
	public virtual KeyCode GetCurrentBinding(string action, int Set = 0){
		int count = 0;
		foreach (string basekey in _defaultOverworldKeybindingNames){
			if (basekey == action){
				for(int i = 0; i < _defaultOverworldKeybindingNames.Count; i++){
					if(i == count){
						KeyCode[] curkeyset = CurrentBindingSet(i);
						return curkeyset[Set];
					}
				}
			}
			count ++;
		}
		return KeyCode.None;
	}
	
	/// <summary>
	/// Writes into the array returned by CurrentBindingSet. In both subclasses that array is this
	/// instance's copy of the default pair, so the defaults stay as they are. An unknown action does
	/// nothing.
	/// </summary>
	public virtual void SetKeyBindings(string action, string binding, int Set){
		// Uses the same index lookup as GetCurrentBinding, but the loop keeps going after a match,
		// so the write happens once for each matching name.
		int count = 0;
		foreach (string basekey in _defaultOverworldKeybindingNames){
			if (basekey == action){
				for(int i = 0; i < _defaultOverworldKeybindingNames.Count; i++){
					if(i == count){
						KeyCode[] curkeyset = CurrentBindingSet(i);
						curkeyset[Set] = GetBindingFromString(binding);
					}
				}
			}
			count ++;
		}
				
	}
	
	/// <summary>
	/// Any KeyCode name is recognised, keyboard keys and joystick buttons alike. Any other string
	/// becomes KeyCode.Underscore.
	/// </summary>
	KeyCode GetBindingFromString(string binding){
		// Enum.IsDefined and Enum.Parse match names exactly as written, so "escape" or
		// "joystickbutton0" becomes KeyCode.Underscore while "Escape" becomes KeyCode.Escape.
		KeyCode retVal = new KeyCode();
		switch(binding)
		{
		case "JoystickButton0":		retVal = KeyCode.JoystickButton0;			break;
		case "JoystickButton1":		retVal = KeyCode.JoystickButton1;			break;
		case "JoystickButton2":		retVal = KeyCode.JoystickButton2;			break;
		case "JoystickButton3":		retVal = KeyCode.JoystickButton3;			break;
		case "JoystickButton4":		retVal = KeyCode.JoystickButton4;			break;
		case "JoystickButton5":		retVal = KeyCode.JoystickButton5;			break;
		case "JoystickButton6":		retVal = KeyCode.JoystickButton6;			break;
		case "JoystickButton7":		retVal = KeyCode.JoystickButton7;			break;
		case "JoystickButton8":		retVal = KeyCode.JoystickButton8;			break;
		case "JoystickButton9":		retVal = KeyCode.JoystickButton9;			break;
		case "JoystickButton10":	retVal = KeyCode.JoystickButton10;			break;
		case "JoystickButton11":	retVal = KeyCode.JoystickButton11;			break;
		case "JoystickButton12":	retVal = KeyCode.JoystickButton12;			break;
		case "JoystickButton13":	retVal = KeyCode.JoystickButton13;			break;
		case "JoystickButton14":	retVal = KeyCode.JoystickButton14;			break;
		case "JoystickButton15":	retVal = KeyCode.JoystickButton15;			break;
		case "JoystickButton16":	retVal = KeyCode.JoystickButton16;			break;
		case "JoystickButton17":	retVal = KeyCode.JoystickButton17;			break;
		case "JoystickButton18":	retVal = KeyCode.JoystickButton18;			break;
		case "JoystickButton19":	retVal = KeyCode.JoystickButton19;			break;
	    default: retVal = Enum.IsDefined(typeof(KeyCode), binding) ? (KeyCode)Enum.Parse(typeof(KeyCode), binding) : KeyCode.Underscore; break;
		}
		
		return retVal;
	}
	
	public virtual string[] GetMovementAxisNames(){
		return new string[4]{"Vertical", "Vertical","Horizontal", "Horizontal"};
	}
	
	/// <summary>
	/// Clamps Set to a slot, so 5 becomes 1 and -3 becomes 0. It then takes that slot of each
	/// default pair in action order, returning one key per action.
	/// </summary>
	public KeyCode[] GetDefaultOverWorldKeySet(int Set){
		KeyCode[] defaultKeySet = new KeyCode[0];
		
		if (Set >= 1)
			Set = 1;
		else
			Set = 0;
		
		foreach(KeyCode[] def in GetDefaultBindings()){
			defaultKeySet = ArrayHelper.AddItemToArray(defaultKeySet, def[Set]);
		}
		return defaultKeySet;
	}
	
	/// <summary>
	/// Returns a new array each time, so changing it leaves the name list alone.
	/// </summary>
	public string[] GetOverWorldKeybindingNames{
		get{return _defaultOverworldKeybindingNames.ToArray();}
	}
		
		
	/// <summary>
	/// The base returns 0 for every axis.
	/// </summary>
	public virtual float GetAxisInput(string axis){
		return 0;
	}

} 
