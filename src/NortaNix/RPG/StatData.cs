/*
 * Supplies the fixed, ordered list of stat names that PsiBaseStats.SetStat and GetStatByName
 * accept, built once by the static constructor. The status window fills its stat child objects by
 * index from this list, so child i shows the stat at position i.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NortaNix.RPG
{
	/// <summary>
	/// Static Data for stats 
	/// </summary>
	[System.Serializable]
	public static class StatData
	{
	    #region Hard coded pixelwalker Stat Names 
	    /// <summary>
	    /// Each value must match a case string in the PsiBaseStats switches exactly.
	    /// MAXHEALTHPOINTS is "MaxHealth".
	    /// </summary>
	    private const string MIGHT = "Might";
	    private const string PHYSIQUE = "Physique";
	    private const string ACUMEN = "Acumen";
	    private const string VIGOR = "Vigor";
	    private const string GUARD = "Guard";
	    private const string REJECT = "Reject";
	    private const string PHYSICALDAMAGE = "PhysicalDamage";
	    private const string MAXHEALTHPOINTS = "MaxHealth";
	    private const string MAGICALDAMAGE = "MagicalDamage";
	    private const string ENERGYREGENERATION = "EnergyRegeneration";
	    private const string PHYSICALDEFENSE = "PhysicalDefense";
	    private const string MAGICALDEFENSE = "MagicalDefense";
		#endregion
		
		#region Constructor
	    static StatData()
	    {
	        //local reference to stat data//
	        List<string> temp = new List<string>();
	        
	        // Attributes come first, then combat stats. Reordering this list changes which stat
	        // each status window child displays.
	        temp.Add(MIGHT);
	        temp.Add(PHYSIQUE);
	        temp.Add(ACUMEN);
	        temp.Add(VIGOR);
	        temp.Add(GUARD);
	        temp.Add(REJECT);
	        temp.Add(PHYSICALDAMAGE);
	        temp.Add(MAXHEALTHPOINTS);
	        temp.Add(MAGICALDAMAGE);
	        temp.Add(ENERGYREGENERATION);
	        temp.Add(PHYSICALDEFENSE);
	        temp.Add(MAGICALDEFENSE);
	        
	        _statNames = temp;
	    }
	    #endregion
	    
	    #region Variables
	    private static List<string> _statNames;
	    #endregion
	    
	    #region Accessors
	    /// <summary>
	    /// Returns the shared list itself, so a caller that adds or removes entries changes it for
	    /// every later reader.
	    /// </summary>
	    public static List<string> GetStatNames
	    {
	        get { return _statNames; }
	    }
	    #endregion
	}
}
