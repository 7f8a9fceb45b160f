/*
 * Stores six attributes and the combat stats derived from them. Setting an attribute recomputes
 * its combat stat at once, using a fixed multiplier. SetStat and GetStatByName reach every stat by
 * the same names StatData lists. An owning PixelWalker, if attached, supplies the level for energy
 * regeneration and the name for the damage log.
 */
using UnityEngine;


namespace NortaNix.RPG
{
	[System.Serializable]
	public class PsiBaseStats
	{
	    #region private vars
	    /// <summary>
	    /// Back-reference to the owning character. It stays null until SetPixelWalker is called.
	    /// </summary>
	    private PixelWalker pixelwalker;
	    protected float Might;
	    protected float Physique;
	    protected float Acumen;
	    protected float Vigor;
	    protected float Guard;
	    protected float Reject;
	    
	    /// <summary>
	    /// Combat stats start at 0 and change only when an attribute setter or SetStat writes them.
	    /// MaxEnergy starts at 100.
	    /// </summary>
	    protected float PhysicalDamage      = 0;
	    protected float MaxHealthPoints     = 0;
	    protected float MagicalDamage       = 0;
	    protected float EnergyRegeneration  = 0;
	    protected float PhysicalDefense     = 0;
	    protected float MagicalDefense      = 0;
	    protected float MaxEnergy        = 100;
	    #endregion
	    
	    public PsiBaseStats(){}
	    #region Attribute propeties
	    public float MIGHT
	    {
	        get { return Might; }
	        set { 
	            Might = value; 
	            // Physical damage is Might times 3; for example, Might 5 gives 15. This overwrites
	            // any value set earlier through PHYSICALDAMAGE.
	            PHYSICALDAMAGE = Might*3;
	            // Logs on every set; the name part is empty when no owner is attached.
	            Debug.Log(PHYSICALDAMAGE + " Physical Damage for " + (pixelwalker != null ? pixelwalker.CharacterName : string.Empty));
	        }
	    }
	    
	    public float PHYSIQUE
	    {
	        get { return Physique;}
	        set { 
	            Physique = value; 
	            // Max health is Physique times 10; for example, 12 gives 120.
	            MAXHEALTHPOINTS = Physique*10;
	        }
	    }
	    
	    public float ACUMEN
	    {
	        get { return Acumen; }
	        set { Acumen = value;
	            // ACUMEN returns the value just stored, so magical damage is Acumen times 3.
	            MagicalDamage = ACUMEN*3;
	        }
	    }
	    
	    public float VIGOR
	    {
	        get { return Vigor; }
	        
	        set { Vigor = value;
	            if(pixelwalker != null)
	            {
					// Regeneration is Vigor divided by the owner's level, times 2 (4 times 0.5).
					// For example, Vigor 10 at level 5 gives 4. A level of 0 gives an infinite
					// result, or NaN when Vigor is also 0.
					ENERGYREGENERATION =  (Vigor / pixelwalker.LevelProgress.Currentlevel)*4*.5f;
	            }
                else
                {
                    // Without an owner, the level is taken as 1, so Vigor 10 gives 20.
                    ENERGYREGENERATION =  (Vigor / 1)*4*.5f;
                }
	        }
	    }
	    
	    public float GUARD
	    {
	        get { return Guard; }
	        set { Guard = value;
	            // Physical defense is Guard times 2; for example, 7 gives 14.
	            PHYSICALDEFENSE = Guard*2;
	        }
	    }
	    
	    public float REJECT
	    {
	        get { return Reject; }
	        set { Reject = value;
	            // Magical defense is Reject times 2.
	            MAGICALDEFENSE = Reject*2;
	        }
	    }
	    #endregion
	    
	    #region Combat property methods
	    /// <summary>
	    /// Combat setters only store the value; they never change the attributes. The next
	    /// attribute set overwrites them.
	    /// </summary>
	    public float PHYSICALDAMAGE
	    {
	        get { return PhysicalDamage; }
	        set { PhysicalDamage = value; }
	    }
	    
	    public float MAXHEALTHPOINTS
	    {
	        get { return MaxHealthPoints; }
	        set { MaxHealthPoints = value; }
	    }
	    
	    public float ENERGYREGENERATION
	    {
	        get { return EnergyRegeneration; }
	        set { EnergyRegeneration = value; }
	    }
	    
	    public float PHYSICALDEFENSE
	    {
	        get { return PhysicalDefense; }
	        set { PhysicalDefense = value; }
	    }
	    
	    public float MAGICALDEFENSE
	    {
	        get { return MagicalDefense; }
	        set { MagicalDefense = value; }
	    }
	    
	    public float MAGICALDAMAGE
	    {
	        get { return MagicalDamage; }
	        set { MagicalDamage = value; }
	    }
	    
	    /// <summary>
	    /// Read-only, so SetStat has no case for it and it stays at 100.
	    /// </summary>
	    public float MAXENERGY
	    {
	        get { return MaxEnergy; }
	    }
	    #endregion
	    
	    #region Helper methods
	    /// <summary>
	    /// Sets the stat.
	    /// </summary>
	    /// <param name='statName'> The name of the stat to be modified </param>
	    /// <param name='statvalue'> The value that will be assigned to the stat </param>
	    public void SetStat(string statName, float statvalue)
	    {
	        // Matching is exact and case-sensitive, and an unknown name is ignored silently.
	        // Attribute names go through the attribute setters, so they also recompute the linked
	        // combat stat.
	        switch(statName)
	        {
	            case "Might":
	                MIGHT = statvalue;
	                break;
	            case "Physique":
	                PHYSIQUE = statvalue;
	                break;
	            case "Acumen":
	                ACUMEN = statvalue;
	                break;
	            case "Vigor":
	                VIGOR = statvalue;
	                break;
	            case "Guard":
	                GUARD = statvalue;
	                break;
	            case "Reject":
	                REJECT = statvalue;
	                break;
	            case "PhysicalDamage":
	                PHYSICALDAMAGE = statvalue;
	                break;
	            // The key is "MaxHealth", not the property's own name.
	            case "MaxHealth":
	                MAXHEALTHPOINTS = statvalue;
	                break;
	            case "MagicalDamage":
	                MAGICALDAMAGE = statvalue;
	                break;
	            case "EnergyRegeneration":
	                ENERGYREGENERATION = statvalue;
	                break;
	            case "PhysicalDefense":
	                PHYSICALDEFENSE = statvalue;
	                break;
	            case "MagicalDefense":
	                MAGICALDEFENSE = statvalue;
	                break;
	            default:
	                break;
	        }
	    }
	    
	    /// <summary>
	    /// Gets the stat by name.
	    /// </summary>
	    /// <returns>The stat by name, or 0 with a warning if the name is unknown.</returns>
	    /// <param name='statName'> The name of the stat to retrieve </param>
	    public float GetStatByName(string statName)
	    {
			// An unknown name returns 0 after a warning, so a 0 result alone cannot tell a missing
			// name from a real zero.
			float temp = 0;
			switch(statName)
        	{
	            case "Might":
	                temp = MIGHT;
	                break;
	            case "Physique":
	                temp = PHYSIQUE;
	                break;
	            case "Acumen":
	                temp = ACUMEN;
	                break;
	            case "Vigor":
	                temp = VIGOR;
	                break;
	            case "Guard":
	                temp = GUARD;
	                break;
	            case "Reject":
	                temp = REJECT;
	                break;
	            case "PhysicalDamage":
	                temp = PHYSICALDAMAGE;
	                break;
	            case "MaxHealth":
	                temp = MAXHEALTHPOINTS;
	                break;
	            case "MagicalDamage":
	                temp = MAGICALDAMAGE;
	                break;
	            case "EnergyRegeneration":
	                temp = ENERGYREGENERATION;
	                break;
	            case "PhysicalDefense":
	                temp = PHYSICALDEFENSE;
	                break;
	            case "MagicalDefense":
	                temp = MAGICALDEFENSE;
	                break;
	            default:
	                Debug.LogWarning(statName + " Does not exist");
	                break;
	        } 
	        
	        return temp;
	    }
	    
	    /// <summary>
	    /// Sets the pixel walker.
	    /// </summary>
	    /// <param name='p'> P passed from the super pixelwalker </param>
	    public void SetPixelWalker(PixelWalker p)
	    {
	        // PixelWalker's constructor calls this with itself. Attaching an owner does not
	        // recompute regeneration that Vigor already set.
	        pixelwalker = p;
	    }
	    #endregion

	}
}
