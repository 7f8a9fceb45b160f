using UnityEngine;
using NortaNix;
/* Final implementation of the battle animation set */
[System.Serializable]
public sealed class BattleAnimationSet : Base2DAnimationSet
{	
	public Texture2D[] battleSpriteSheets; // List of all the spritesheets for BATTLE
	
	private BattleAnimation[] battleanims; // The animations for battle
	
	/* Set search dimesions to 2 x 2 */
	public int columns = 2;
	public int rows = 2;
	public int spriteSize = 256;
	
	/* Create the 9 animations and initialize them*/
	public BattleAnimation idle = new BattleAnimation();
	public BattleAnimation attack = new BattleAnimation();
	public BattleAnimation defend = new BattleAnimation();
	public BattleAnimation trans = new BattleAnimation();
	public BattleAnimation skill = new BattleAnimation();
	public BattleAnimation item = new BattleAnimation();
	public BattleAnimation hit = new BattleAnimation();
	public BattleAnimation death = new BattleAnimation();	
	public BattleAnimation weak = new BattleAnimation();
	
	/* Initialize This Animation By Assigning All Animations */
	public void InitAnimation()
	{		
		// Layout comes from the first sheet, so serialized columns and rows are overwritten. This
		// needs at least one sheet, or it throws.
		columns = (int)SetupAnimationInfo(battleSpriteSheets[0], spriteSize).x;
		rows = (int)SetupAnimationInfo(battleSpriteSheets[0], spriteSize).y;
		totalSheets = SetupSpriteEndFrames(battleSpriteSheets, spriteSize);
		// Order here is the search order used by the animation coroutine. Adding a clip field
		// without listing it here means it never plays.
		battleanims = new BattleAnimation[] {
			idle,
			attack,
			defend,
			trans,
			skill,
			item,
			hit,
			death,
			weak
		};
			this.AnimationSet = AnimationSet.BATTLE;
			
	}
	
	/* return settings for this animation set's UV subparts */
	public override Vector2 GetSize()
	{
		// UV scale of one tile, e.g. 2 columns and 4 rows gives (0.5, 0.25).
		return new Vector2(((float)1/columns), ((float)1/rows));
	}
	public BattleAnimation[] GetBattleAnimations
	{
		get
		{
			return this.battleanims;
		}
	}
}
