using UnityEngine;
using System.Collections.Generic;

public abstract partial class BaseKeyBindings {

	/// <summary>
	/// The default key pair of every action, in the order of the action names.
	/// </summary>
	public abstract IEnumerable<KeyCode[]> GetDefaultBindings();

	/// <summary>
	/// The key pair of the action at this index of the action names.
	/// </summary>
	public abstract KeyCode[] CurrentBindingSet(int Set);
}
