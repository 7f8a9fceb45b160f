/*
 * Gamepad binding scheme. Twelve static default button pairs, listed in the base class's action
 * order, are cloned into a per-instance current list that CurrentBindingSet hands to the base
 * class for reading and rebinding. The constructor also builds the joystick buttons and axis names
 * that isControllerInput polls, sets the control style to gamePad, and then re-applies every
 * default through SetKeyBindings.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class ControllerBindings : BaseKeyBindings {
	 
	/// <summary>
	/// Most actions hold the same button in slot 0 and slot 1. Some buttons serve two actions:
	/// JoystickButton1 is both Cancel and Ability2, and JoystickButton0 is both Interact and
	/// Ability3. One release therefore reports both actions.
	/// </summary>
	static KeyCode[] _controllerPauseKeys = {KeyCode.JoystickButton7, KeyCode.JoystickButton7};
	static KeyCode[] _controllerInventoryKeys = {KeyCode.JoystickButton6, KeyCode.JoystickButton6};
	static KeyCode[] _controllerNextOptionKeys = {KeyCode.JoystickButton5, KeyCode.JoystickButton5};
	static KeyCode[] _controllerLastOptionKeys = {KeyCode.JoystickButton4, KeyCode.JoystickButton4};
	static KeyCode[] _controllerCancel = {KeyCode.JoystickButton1, KeyCode.JoystickButton1};
	static KeyCode[] _controllerInteract = {KeyCode.JoystickButton0, KeyCode.JoystickButton0};
	static KeyCode[] _controllerAbility1 = {KeyCode.JoystickButton3, KeyCode.JoystickButton3};
	static KeyCode[] _controllerAbility2 = {KeyCode.JoystickButton1, KeyCode.JoystickButton1};
	/// <summary>
	/// Slot 1 here is button 0 of the first joystick only, whereas the JoystickButton codes match
	/// any joystick.
	/// </summary>
	static KeyCode[] _controllerAbility3 = {KeyCode.JoystickButton0, KeyCode.Joystick1Button0};
	static KeyCode[] _controllerAbility4 = {KeyCode.JoystickButton2, KeyCode.JoystickButton2};
	static KeyCode[] _controllerNextCharacterKeys = {KeyCode.JoystickButton9, KeyCode.JoystickButton9};
	static KeyCode[] _controllerLastCharacterKeys = {KeyCode.JoystickButton8, KeyCode.JoystickButton8};
	
	/// <summary>
	/// Buttons 0 to 19, polled by isControllerInput.
	/// </summary>
	List<KeyCode> _possibleJoystickCodes;
	List<string> _controllerAxis;
	/// <summary>
	/// Five axis names. The first four follow the forward, back, left, right order of
	/// GetMovementAxisNames, and Triggers is last.
	/// </summary>
	public List<string> _defaultAxisBindings;
	public List<KeyCode> _defaultBindings;
	List<KeyCode[]> _defaultOverWorldControllerBindings;
	List<KeyCode[]> _currentOverWorldControllerBindings;

	public ControllerBindings():base(){
		
		
		List<KeyCode> possibleJoystickCodes = new List<KeyCode>();
		possibleJoystickCodes.Add (KeyCode.JoystickButton0);
		possibleJoystickCodes.Add (KeyCode.JoystickButton1);
		possibleJoystickCodes.Add (KeyCode.JoystickButton2);
		possibleJoystickCodes.Add (KeyCode.JoystickButton3);
		possibleJoystickCodes.Add (KeyCode.JoystickButton4);
		possibleJoystickCodes.Add (KeyCode.JoystickButton5);
		possibleJoystickCodes.Add (KeyCode.JoystickButton6);
		possibleJoystickCodes.Add (KeyCode.JoystickButton7);
		possibleJoystickCodes.Add (KeyCode.JoystickButton8);
		possibleJoystickCodes.Add (KeyCode.JoystickButton9);
		possibleJoystickCodes.Add (KeyCode.JoystickButton10);
		possibleJoystickCodes.Add (KeyCode.JoystickButton11);
		possibleJoystickCodes.Add (KeyCode.JoystickButton12);
		possibleJoystickCodes.Add (KeyCode.JoystickButton13);
		possibleJoystickCodes.Add (KeyCode.JoystickButton14);
		possibleJoystickCodes.Add (KeyCode.JoystickButton15);
		possibleJoystickCodes.Add (KeyCode.JoystickButton16);
		possibleJoystickCodes.Add (KeyCode.JoystickButton17);
		possibleJoystickCodes.Add (KeyCode.JoystickButton18);
		possibleJoystickCodes.Add (KeyCode.JoystickButton19);
		_possibleJoystickCodes = possibleJoystickCodes;
		
		List<string> controllerAxis = new List<string>();
		controllerAxis.Add ("Horizontal");
		controllerAxis.Add ("Vertical");
		controllerAxis.Add ("Triggers");
		
		_controllerAxis = controllerAxis;
		
		List<string> axisBindings = new List<string>();
		axisBindings.Add ("Vertical");
		axisBindings.Add ("Vertical");
		axisBindings.Add ("Horizontal");
		axisBindings.Add ("Horizontal");
		axisBindings.Add ("Triggers");
		_defaultAxisBindings = axisBindings;
		
		List<KeyCode> bindings = new List<KeyCode>();
		bindings.Add (KeyCode.JoystickButton7);
		bindings.Add (KeyCode.JoystickButton6);
		bindings.Add (KeyCode.JoystickButton4);
		bindings.Add (KeyCode.JoystickButton5);
		bindings.Add (KeyCode.JoystickButton1);
		bindings.Add (KeyCode.JoystickButton0);
		bindings.Add (KeyCode.JoystickButton2);
		bindings.Add (KeyCode.JoystickButton3);
		_defaultBindings = bindings;

		List<KeyCode[]> defaultOverWorldControllerBindings = new List<KeyCode[]>();
		defaultOverWorldControllerBindings.Add (_controllerPauseKeys);
		defaultOverWorldControllerBindings.Add (_controllerInventoryKeys);
		defaultOverWorldControllerBindings.Add (_controllerNextOptionKeys);
		defaultOverWorldControllerBindings.Add (_controllerLastOptionKeys);
		defaultOverWorldControllerBindings.Add (_controllerCancel);
		defaultOverWorldControllerBindings.Add (_controllerInteract);
		defaultOverWorldControllerBindings.Add (_controllerAbility1);
		defaultOverWorldControllerBindings.Add (_controllerAbility2);
		defaultOverWorldControllerBindings.Add (_controllerAbility3);
		defaultOverWorldControllerBindings.Add (_controllerAbility4);
		defaultOverWorldControllerBindings.Add (_controllerNextCharacterKeys);
		defaultOverWorldControllerBindings.Add (_controllerLastCharacterKeys);
		_defaultOverWorldControllerBindings = defaultOverWorldControllerBindings;
		// Each pair is cloned, so SetKeyBindings writes into this instance's own arrays and never
		// into the static defaults, which every instance shares and which
		// _defaultOverWorldControllerBindings keeps.
		_currentOverWorldControllerBindings = defaultOverWorldControllerBindings.ConvertAll(pair => (KeyCode[])pair.Clone());
		
		ControlStyle = controlStyle.gamePad;

		int count = 0;
		// Re-applies every default pair through SetKeyBindings, slot 0 then slot 1. Each default is
		// a KeyCode name, so GetBindingFromString recognises it.
		for(int i = 0; i < 2; i++){
			foreach (string keybind in GetOverWorldKeybindingNames){
				// count picks the action and i the slot, and count resets after each pass. On pass
				// 1, count 8 writes Ability3's slot 1 from the name "Joystick1Button0", which
				// GetBindingFromString parses through Enum.Parse.
				SetKeyBindings(keybind, _defaultOverWorldControllerBindings[count][i].ToString(), i);
				count ++;
			}
			count = 0;
		}
		
		
	}
	
	/// <summary>
	/// Returns the untouched defaults, which GetDefaultOverWorldKeySet reads.
	/// </summary>
	public override IEnumerable<KeyCode[]> GetDefaultBindings(){
		return _defaultOverWorldControllerBindings;
	}
	
	/// <summary>
	/// j is an action index (0 to 11), not a binding slot. The returned array is this instance's
	/// current pair, a copy of the default, so writes to it leave the defaults alone.
	/// </summary>
	public override KeyCode[] CurrentBindingSet(int j){
		return _currentOverWorldControllerBindings[j];
	}
	
	/// <summary>
	/// Returns true as soon as any of buttons 0 to 19 is held this frame, or any of the Horizontal,
	/// Vertical and Triggers axes is nonzero. Unity's Input.GetAxis throws for an axis name that is
	/// not set up in the input manager.
	/// </summary>
	public bool isControllerInput(){
		foreach(KeyCode keycode in _possibleJoystickCodes){
			if(Input.GetKey(keycode)){
				return true;
			}
		}
		
		foreach(string axis in _controllerAxis){
			if(Input.GetAxis(axis) != 0){
				
				return true;	
			}
		}
		return false;
	}


}
