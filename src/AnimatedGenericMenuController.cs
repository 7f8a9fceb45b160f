using UnityEngine;

/// <summary>
/// A menu with frame animations and the places they play at.
/// </summary>
public class AnimatedGenericMenuController : GenericMenuController {

	public PsiAnimation[] menuAnimations;
	public Transform[] animationLocation;

	/// <summary>
	/// The content container's appear event: shows the window and pushes "StartBattle" to this object.
	/// </summary>
	public void Visible()
	{
		WindowActivation(true);
		gameObject.SendMessage("StartBattle");
	}
}
