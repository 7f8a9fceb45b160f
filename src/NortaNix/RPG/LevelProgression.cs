/*
 * Holds a character's experience, level and experience needed for the next level as plain floats.
 * It starts at level 1 with 100 needed, and callers change these values directly.
 */
using UnityEngine;

namespace NortaNix.RPG
{
	/// <summary>
	/// Level progression.
	/// </summary>
	[System.Serializable]
	public class LevelProgression
	{
	    #region private vars
	    private float _currentExp;
	    private float _currentLevel     = 1;
	    private float _expToLevel       = 100;
	    #endregion
	    
	    #region Accessors && Modifiers
	    public float Currentlevel
	    {
	        get{ return _currentLevel; }
	        set{ _currentLevel = value; }
	    }
	    
	    public float GetCurrentXP
	    {
	        get{ return _currentExp; }
	    }
	    
	    public float GetXpUntilLevelUp
	    {
	        get{ return _expToLevel; }
	    }
	    
	    /// <summary>
	    /// This property and SetXpUntilLevelUp are write-only; read the values back through
	    /// GetCurrentXP and GetXpUntilLevelUp.
	    /// </summary>
	    public float SetCurrentXP
	    {
	        set{ _currentExp = value; }
	    }
	    
	    public float SetXpUntilLevelUp
	    {
	        set{ _expToLevel = value; }
	    }
	    #endregion
	    
	}
}
