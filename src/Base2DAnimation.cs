using UnityEngine;
using NortaNix;
/* Base class for the character sprite animation
 * Handles the base sprite animation for the character(s)
 * in the party.
 * 
 * Battle animations and overworld animations are distint,
 * separate, single funtional classes derived from the same
 * base class.
 * 
 * Data source is location to first frame and max frames
 * for each animaiton.
 */

public class Base2DAnimation
{
	/// <summary>
	/// Each entry is an absolute frame index counted across all sheets, not within one sheet.
	/// </summary>
	public int[] frames; // Frames in animation, by index
	public float speed; // Speed of the animation in frames per second
	
	/// <summary>
	/// Set after the first full loop and cleared once a non-Hold animation finishes, so the
	/// animation runs once before falling back to the default pose.
	/// </summary>
	public bool startedPlaying = false;
	public AnimPlayType type = AnimPlayType.Once;
}
