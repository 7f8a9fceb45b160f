using UnityEngine;
using NortaNix;
/* Base 2D Class for a full manual animation set 
 * This class handles an entire animation set for
 * use to handle spritesheet based animation 
 * 
 * Animations are selcted and handled by a character
 * 
 * May be used for bosses or important area NPC's
 */
[System.Serializable]
public class Base2DAnimationSet
{
	public int currentSheet = 0; // Current spritesheet being used
	
	protected int totalSheets; //Total spritesheets
	
	/// <summary>
	/// One entry per sheet, holding the highest frame index on that sheet.
	/// </summary>
	protected int[] spriteEndFrames; // Last frame of each frame
	
	protected AnimationSet set; // Set Identifier
	
	/* Setups up this knowledge about spritesheet sizing
	 * for continually relaible defined  animations */
	protected int SetupSpriteEndFrames(Texture2D[] spriteSheet, int spritesize)
	{
		int i = 0;
		foreach(Texture2D sheet in spriteSheet)
		{
			// Frames per sheet minus one, e.g. a 512x512 sheet with 256-pixel sprites holds 4
			// sprites and stores 3.
			int frames = ((sheet.width / spritesize) * (sheet.height / spritesize)) - 1;
			// Appends rather than resets, so calling this twice doubles the list.
			if(spriteEndFrames == null)
			{
				spriteEndFrames = new int[] { frames };
			}
			else
			{
				
				spriteEndFrames = ArrayHelper.AddItemToArray<int>(spriteEndFrames, frames);
			}	
			i++;
		}
		return i;
	}
	
	/* Sets up the colums and rows knowledge for dynamically
	 * updating the current texture. Makes it more reliable
	 * to handle */
	public Vector2 SetupAnimationInfo(Texture2D spritesheet, int spritesize)
	{
		int width = spritesheet.width;
		int height = spritesheet.height;
		// Integer division drops partial tiles, so a 600-pixel width at 256 gives 2 columns.
		int columns = width / spritesize;
		int rows = height / spritesize;
		return new Vector2(columns, rows);
	}	
	/* Get's the size of the RATIO of the sprite and
	 * returns it as a Vector2. 
	 * 
	 * In adition to this method each class implements it's own
	 * UV sub seciton of the texture. Meaning that they behave
	 * differently (CHILD class only to BATTLE ANIMATION SET)*/
	public virtual Vector2 GetSize()
	{
		return new Vector2();
	}
	
	public AnimationSet AnimationSet {
		get {
			return this.set;
		}
		set {
			this.set = value;
		}
	}

	/* Get the sprite sheet from an index */
	public int GetSpriteSheetIndex(int index)
	{
		int outindex = 0;
		int endframe = 0;
		// Sums each sheet's frame count (its stored end frame plus one) to find the sheet. With two
		// 4-frame sheets, 0..3 map to sheet 0 and 4..7 map to sheet 1. An index past every sheet
		// returns the sheet count, one past the last valid sheet.
		foreach(int sheetEndFrame in spriteEndFrames)
		{
			endframe += sheetEndFrame + 1;
			if(index < endframe)
				return outindex;
			outindex++;
		}
		return outindex;
	}
	
}
