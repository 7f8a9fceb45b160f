using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using NortaNix.Input;

/// <summary>
/// Base of every menu. Each public method the menu's own class declares is one option, and
/// activating an option calls that method through SetMenuState.
/// </summary>
public class GenericMenuController : MonoBehaviour {

	public OptionController optionController = new OptionController();
	private GenericMenuController _parent;

	/// <summary>
	/// Builds the option list once: one option per public, parameterless, void method declared by
	/// this controller's own class, in the order they are written. Start, Update and Awake are left out,
	/// and so are this base class's own methods: a plain GenericMenuController has no options.
	/// </summary>
	public void InitilizeOptions()
	{
		if(optionController.GetOption.Length > 0)
		{
			return;
		}
		List<MethodInfo> methods = new List<MethodInfo>(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
		methods.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
		foreach(MethodInfo method in methods)
		{
			if(method.ReturnType == typeof(void) && method.GetParameters().Length == 0 && !method.IsSpecialName && method.DeclaringType != typeof(GenericMenuController) &&
				method.Name != "Start" && method.Name != "Update" && method.Name != "Awake")
			{
				Option option = new Option();
				option.messagee = gameObject;
				option.message = method.Name;
				option.selectedMessage = "OptionSelected";
				option.activateMessage = "SetMenuState";
				optionController.AddOption(option);
			}
		}
	}

	/// <summary>
	/// Builds the option list afresh.
	/// </summary>
	public void ForceInitilize()
	{
		optionController = new OptionController();
		InitilizeOptions();
	}

	/// <summary>
	/// Stands for the highlight: logs the menu, the option and its new selected state.
	/// </summary>
	public void OptionSelected(string[] option)
	{
		Debug.Log(name + " [" + option[0] + "] Selected: " + option[1]);
	}

	/// <summary>
	/// Calls this controller's own public method named by state. Other controllers on the same
	/// object are not called, and a state with no method does nothing.
	/// </summary>
	public void SetMenuState(string state)
	{
		MethodInfo method = GetType().GetMethod(state, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
		if(method != null)
		{
			method.Invoke(this, null);
		}
	}

	/// <summary>
	/// Shows or hides the menu's window: every child object. The controller's own object stays active.
	/// </summary>
	public void WindowActivation(bool state)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(state);
		}
	}

	public GenericMenuController Parent
	{
		get{return _parent;}
		set{_parent = value;}
	}

	/// <summary>
	/// Shows the parent's window, hides this one and returns the parent. With no parent this throws,
	/// so the caller keeps its controller.
	/// </summary>
	public GenericMenuController RevertToParent()
	{
		if(_parent == null)
		{
			throw new UnityException(name + " has no parent menu");
		}
		_parent.WindowActivation(true);
		WindowActivation(false);
		return _parent;
	}

	/// <summary>
	/// Destroys the window and takes control.
	/// </summary>
	public void CloseWindow(GameObject window)
	{
		Destroy(window);
		GameManager.OptionController = this;
	}

	/// <summary>
	/// Copies the prefab at its position, makes this menu the copy's parent, shows or hides this
	/// window by keepVisible and hands control to the copy's controller.
	/// </summary>
	public void LoadWindowFromPrefab(GameObject prefab, bool keepVisible)
	{
		GameObject window = Instantiate(prefab, prefab.transform.position, Quaternion.identity) as GameObject;
		window.SetActive(true);

		GenericMenuController windowController = window.GetComponent<GenericMenuController>();
		windowController.Parent = this;

		WindowActivation(keepVisible);

		GameManager.OptionController = windowController;
	}
}
