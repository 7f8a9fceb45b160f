using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the menus' frame animations.
/// </summary>
public class MenuAnimationManager : MonoBehaviour {

	/// <summary>
	/// Puts the animated object at the location and plays the animation on it.
	/// </summary>
	public void RegisterAnimation(PsiAnimation animation, Transform location)
	{
		animation.AnimatedObject.transform.position = location.position;
		StartCoroutine(PlayAnimation(animation));
	}

	/// <summary>
	/// Every AnimationSpeed seconds the next sprite goes onto the animated object's renderer. ONCE
	/// stops after the last frame; LOOP wraps to the first through CurrentFrame.
	/// </summary>
	IEnumerator PlayAnimation(PsiAnimation animation)
	{
		animation.CurrentFrame = 0;
		animation.IsPlaying = true;
		while(animation.IsPlaying)
		{
			animation.AnimatedObject.renderer.material.mainTexture = animation.GetAnimation[animation.CurrentFrame];
			yield return new WaitForSeconds(animation.AnimationSpeed);
			if(animation.PlayType == PsiAnimation.animationType.ONCE && animation.CurrentFrame == animation.GetTotalFrames - 1)
			{
				animation.IsPlaying = false;
			}
			else
			{
				animation.CurrentFrame++;
			}
		}
	}
}
