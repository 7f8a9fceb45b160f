/*
 * Keyboard-and-mouse binding scheme. Twelve static default key pairs, in the base class's action
 * order, are cloned into a per-instance current list that CurrentBindingSet hands to the base
 * class for reading and rebinding. LoadKeyboardBindings writes every default back into that
 * current list through SetKeyBindings.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class KeyBoardBindings : BaseKeyBindings {

	/// <summary>
	/// Slot 0 holds the keys InputController reads, and slot 1 holds alternates, such as Mouse0,
	/// the left mouse button, for Interact. The character keys use F3 and F2 in both slots.
	/// </summary>
	static KeyCode[] _keyboardPauseKeys = {KeyCode.Escape, KeyCode.Pause};
	static KeyCode[] _keyboardInventorykeys = {KeyCode.I, KeyCode.F1};
	static KeyCode[] _keyboardNextOptionKeys = {KeyCode.E, KeyCode.C};
	static KeyCode[] _keyboardPreviousOptionKeys = {KeyCode.Q, KeyCode.Z};
	static KeyCode[] _keyboardCancelKeys = {KeyCode.LeftShift, KeyCode.Tab};
	static KeyCode[] _keyboardInteractKeys = {KeyCode.F, KeyCode.Mouse0};
	static KeyCode[] _keyboardAbility1Keys = {KeyCode.Alpha1, KeyCode.Keypad1};
	static KeyCode[] _keyboardAbility2Keys = {KeyCode.Alpha2, KeyCode.Keypad2};
	static KeyCode[] _keyboardAbility3Keys = {KeyCode.Alpha3, KeyCode.Keypad3};
	static KeyCode[] _keyboardAbility4Keys = {KeyCode.Alpha4, KeyCode.Keypad4};
	static KeyCode[] _keyboardNextCharacterKeys = {KeyCode.F3, KeyCode.F3};
	static KeyCode[] _keyboardLastCharacterKeys = {KeyCode.F2, KeyCode.F2};
	
	
	List<KeyCode[]> _defaultOverWorldKeyboardBindings;
	List<KeyCode[]> _currentOverWorldKeyboardBindings;


	public KeyBoardBindings():base(){
		
	List<KeyCode[]> defaultOverWorldKeyboardBindings = new List<KeyCode[]>();
		defaultOverWorldKeyboardBindings.Add (_keyboardPauseKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardInventorykeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardNextOptionKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardPreviousOptionKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardCancelKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardInteractKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardAbility1Keys);
		defaultOverWorldKeyboardBindings.Add (_keyboardAbility2Keys);
		defaultOverWorldKeyboardBindings.Add (_keyboardAbility3Keys);
		defaultOverWorldKeyboardBindings.Add (_keyboardAbility4Keys);
		defaultOverWorldKeyboardBindings.Add (_keyboardNextCharacterKeys);
		defaultOverWorldKeyboardBindings.Add (_keyboardLastCharacterKeys);
		_defaultOverWorldKeyboardBindings = defaultOverWorldKeyboardBindings;
		// Cloning each pair keeps rebinding inside this instance's arrays and leaves the static
		// defaults, which every instance shares, unchanged.
		_currentOverWorldKeyboardBindings = defaultOverWorldKeyboardBindings.ConvertAll(pair => (KeyCode[])pair.Clone());
		
		
		ControlStyle = controlStyle.keyBoardMouse;
		
	}

	
	/// <summary>
	/// Returns the unchanged defaults, which GetDefaultOverWorldKeySet reads.
	/// </summary>
	public override IEnumerable<KeyCode[]> GetDefaultBindings(){
		return _defaultOverWorldKeyboardBindings;
	}
	

	/// <summary>
	/// Set here is an action index (0 to 11), not a binding slot. It returns this instance's current
	/// pair, a copy of the default, so writes through it leave the defaults alone.
	/// </summary>
	public override KeyCode[] CurrentBindingSet(int Set){

		return _currentOverWorldKeyboardBindings[Set];
	}

	/// <summary>
	/// Passes each default key's name through SetKeyBindings, which puts the default keys back. The
	/// two logs show slot 1 of Interact before and after.
	/// </summary>
	public void LoadKeyboardBindings(){
		int count = 0;
		
		Debug.Log (GetCurrentBinding("Interact", 1));
		for(int i = 0; i < 2; i++){
			
			foreach (string keybind in GetOverWorldKeybindingNames){
				// count picks the action and i the slot. On pass 1, count 5 writes "Mouse0" into
				// Interact's slot 1, which GetBindingFromString parses through Enum.Parse.
				SetKeyBindings(keybind, _defaultOverWorldKeyboardBindings[count][i].ToString(), i);
				count ++;
			}
			count = 0;
			
		}
		Debug.Log (GetCurrentBinding("Interact", 1));

	}
}
