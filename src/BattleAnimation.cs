using NortaNix;

/* Extension class for the character sprite animation
 * Handles a battle specific sprite animation for the character(s)
 * in the party.
 * 
 * Only battle animations and overworld animations are distint,
 * separate, single funtional classes derived from the same
 * base class.
 * 
 * Data source is location to first frame and max frames
 * for each animaiton.
 */
[System.Serializable]
public class BattleAnimation : Base2DAnimation
{
	/// <summary>
	/// Used to match this clip to the character's current battle state.
	/// </summary>
	public InBattleAnimation battleAnimation;
}
