/*
 * Holds the eight overworld clips and the sheet layout that the sprite renderer reads.
 * InitAnimation must run first: it takes columns and rows from the first sheet, records each
 * sheet's last frame index, collects the clips in a fixed order and tags the set OVERWORLD.
 */
using UnityEngine;
using NortaNix;
/* Inplementation of the full overworld animation set
 * for characters */
[System.Serializable]
public sealed class OverworldAnimationSet : Base2DAnimationSet
{
	public Texture2D[] overworldSpriteSheets;
	private OverworldAnimation[] overworldanims;
	
        //Create layout dimensions
	public int columns = 2;
	public int rows = 2;
	public int spriteSize = 256;
	
        //Set all animations that this animation REQUIREs
	public OverworldAnimation idle = new OverworldAnimation();
	public OverworldAnimation walk = new OverworldAnimation();
	public OverworldAnimation walkup = new OverworldAnimation();
	public OverworldAnimation walkback = new OverworldAnimation();
	public OverworldAnimation run = new OverworldAnimation();
	public OverworldAnimation runup = new OverworldAnimation();
	public OverworldAnimation runback = new OverworldAnimation();
	public OverworldAnimation talk = new OverworldAnimation();
	
	public void InitAnimation()
	{
		// If overworldSpriteSheets is null or empty, the exception is caught and logged, the clip
		// array stays unassigned and the set is not tagged OVERWORLD.
		try {

			columns = (int)SetupAnimationInfo(overworldSpriteSheets[0], spriteSize).x;
			rows = (int)SetupAnimationInfo(overworldSpriteSheets[0], spriteSize).y;
			
			this.totalSheets = this.SetupSpriteEndFrames(overworldSpriteSheets, spriteSize);
			
			overworldanims = new OverworldAnimation[] {
				idle,
				walk,
				walkup,
				walkback,
				run,
				runup,
				runback,
				talk
			};
			
			this.AnimationSet = AnimationSet.OVERWORLD;
		}
		catch
		{
			Debug.Log("No overworld animation set ");
		}
	}
	
	
	public override Vector2 GetSize()
	{
		// With 256-pixel sprites on a 1024 by 512 sheet, columns 4 and rows 2 give a UV tile of
		// 0.25 by 0.5.
		return new Vector2(((float)1 / columns), ((float)1 / rows));
	}
	
	public OverworldAnimation[] GetOverWorldAnimations
	{
		get
		{
			return this.overworldanims;
		}
	}
}
