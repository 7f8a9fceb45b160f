using UnityEngine;
using System.Collections;

/// <summary>
/// A button in the 3D interface.
/// </summary>
public class Interface3dButton : MonoBehaviour {

	public ButtonState state = ButtonState.normal;

	/// <summary>
	/// Shows the button armed for a moment, then normal again.
	/// </summary>
	public IEnumerator FlashHeld()
	{
		state = ButtonState.armed;
		yield return new WaitForSeconds(0.2f);
		state = ButtonState.normal;
	}
}
