using System.Collections.Generic;
using UnityEngine;
using NortaNix.Battle;

namespace NortaNix.RPG
{
	/// <summary>
	/// Static Ability Data and Helper Methods
	/// </summary>
	[System.Serializable]
	public static class AbilityData
	{	
	    #region Hard Coded Variables
	    private const string ENERGYTYPE = "EnergyType";
	    private const string TARGETTYPE = "TargetType";
	    private const string EFFECTTYPE = "EffectType";
	    private const string DAMAGETYPE = "DamageType";
	    private const string STATMODIFIER = "StatModifier";
	    
	    private const string DEBUFFTYPE = "DebuffType";
	    private const string DEBUFFCHANCE = "DebuffChance";
	    private const string DEBUFFDURATION = "DebuffDuration";
	    private const string DEBUFFTICK = "DebuffTick";
	    
	    private const string BUFFTYPE = "BuffType";
	    private const string BUFFSTRENGTH = "BuffStrength";
	    private const string BUFFDURATION = "BuffDuration";
	    
	    private const string EFFECT = "Effect";
	    #endregion
	    
		#region Constructor
	    /// <summary>
	    /// The option lists are built once, before first use. Their order is the order the strings
	    /// are added here.
	    /// </summary>
	    static AbilityData()
	    {
	        //Hard coded UseableAbility Type Variable List//
	        List<string> temp = new List<string>();
	        
	        //Populate//
	        temp.Add(ENERGYTYPE);
	        temp.Add(TARGETTYPE);
	        temp.Add(EFFECTTYPE);
	        temp.Add(DAMAGETYPE);
	        temp.Add(STATMODIFIER);
	        
	        // The accessors return these same lists rather than copies, so a caller that changes
	        // one changes it for everyone.
	        _abilityTypes = temp;
	
	        //Hard Coded Debuff Types List//
	        temp = new List<string>();
	
	        //Populate//
	        temp.Add(DEBUFFTYPE);
	        temp.Add(DEBUFFCHANCE);
	        temp.Add(DEBUFFDURATION);
	        temp.Add(DEBUFFTICK);
	
	        _debuffOptions = temp;
	
	        //Hard Coded Buff Types Lists//
	        temp = new List<string>();
	
	        //Populate//
	        temp.Add(BUFFTYPE);
	        temp.Add(BUFFSTRENGTH);
	        temp.Add(BUFFDURATION);
	
	        _buffOptions = temp;
	
	        //Hard Coded Status Effect Lists//
	        temp = new List<string>();
	
	        //Populate//
	        temp.Add(EFFECT);
	
	        _effectOptions = temp;
	    }
	    #endregion
	
	
	    #region variables
	    private static List<string> _abilityTypes;
	    private static List<string> _debuffOptions;
	    private static List<string> _buffOptions;
	    private static List<string> _effectOptions;
	    #endregion
	
	    #region Accessors
	    public static List<string> GetAbilityTypes
	    {
	        get { return _abilityTypes; }
	    }
	
	    public static List<string> GetDebuffOptions
	    {
	        get{ return _debuffOptions; }
	    }
	
	    public static List<string> GetBuffOptions
	    {
	        get{ return _buffOptions; }
	    }
	
	    public static List<string> GetEffectOptions
	    {
	        get { return _effectOptions; }
	    }
	    #endregion
	
	
	    #region Setters
	    /// <summary>
	    /// Sets the buff option by the name passed in.
	    /// </summary>
	    /// <param name='buff'> Reference to buff object </param>
	    /// <param name='bName'> The buff name </param>
	    /// <param name='bufftype'> A String of the new data </param>
	    public static void SetBuffOptionByName(Buff buff, string bName, string bufftype)
	    {
	        switch(bName)
	        {
	            case BUFFTYPE:
	                // Enum.Parse is case-sensitive and throws on a value that is not defined. An
	                // unknown option name does nothing.
	                buff.BuffType = (BuffType)System.Enum.Parse(typeof(BuffType), bufftype);
	                break;
	            case BUFFSTRENGTH:
	                buff.BuffStrength = (BuffStrength)System.Enum.Parse(typeof(BuffStrength), bufftype);
	                break;
	            case BUFFDURATION:
	                buff.BuffDuration = (BuffDuration)System.Enum.Parse(typeof(BuffDuration), bufftype);
	                break;
	            default:
	                break;
	        }
	    }
	    
	    /// <summary>
	    /// Sets the type by the name passed in.
	    /// </summary>
	    /// <param name='ability'> Reference to ability object </param>
	    /// <param name='tName'> The type name </param>
	    /// <param name='abilityType'> A String of the new data </param>
	    public static void SetTypeByName(UseableAbility ability, string tName, string abilityType)
	    {
	        switch(tName)
	        {
	            case ENERGYTYPE:                
	                ability.EnergyType = (EnergyType)System.Enum.Parse(typeof(EnergyType), abilityType);
	                break;
	            case EFFECTTYPE:
	                ability.EffectType = (EffectType)System.Enum.Parse(typeof(EffectType), abilityType);
	                break;
	            case TARGETTYPE:
	                ability.TargetType = (TargetType)System.Enum.Parse(typeof(TargetType), abilityType);
	                break;
	            case DAMAGETYPE:
	                ability.DamageType = (DamageType)System.Enum.Parse(typeof(DamageType), abilityType);
	                break;
	            case STATMODIFIER:
	                ability.StatModifier = (StatModifier)System.Enum.Parse(typeof(StatModifier), abilityType);
	                break;
	            default:
	                break;
	        }
	    }
	    
	    /// <summary>
	    /// Sets the debuff type by the name passed in.
	    /// </summary>
	    /// <param name='debuff'>  Reference to debuff object </param>
	    /// <param name='dName'> The debuff name </param>
	    /// <param name='debuffType'> A String of the new data </param>
	    public static void SetDebuffTypeByName(Debuff debuff,string dName, string debuffType)
	    {
	        switch(dName)
	        {
	            case DEBUFFTYPE:
	                debuff.DebuffType = (DebuffType)System.Enum.Parse(typeof(DebuffType), debuffType);
	                break;
	            case DEBUFFCHANCE:
	                debuff.DebuffChance = (DebuffChance)System.Enum.Parse(typeof(DebuffChance), debuffType);
	                break;
	            case DEBUFFDURATION:
	                debuff.DebuffDuration = (DebuffDuration)System.Enum.Parse(typeof(DebuffDuration), debuffType);
	                break;
	            case DEBUFFTICK:
	                debuff.DebuffTick = (DebuffTick)System.Enum.Parse(typeof(DebuffTick), debuffType);
	                break;
	            default:
	                break;
	        }
	    }
	    
	    /// <summary>
	    /// Sets the type by the name passed in.
	    /// </summary>
	    /// <param name='effect'> Reference to AbilityEffect Object </param>
	    /// <param name='eName'> The Effect name </param>
	    /// <param name='effectType'> A String of the new data </param>
	    public static void SetEffectTypeByName(AbilityEffect effect, string eName, string effectType)
	    {
	        // With no default case, any name other than EFFECT is ignored.
	        switch(eName)
	        {
	            case EFFECT:
	                effect.Effect = (Effect)System.Enum.Parse(typeof(Effect), effectType);
	                break;
	
	        }
	    }
	    #endregion
	
	    #region Getters
	    /// <summary>
	    /// Gets the type by name.
	    /// </summary>
	    /// <returns>The type by name.</returns>
	    /// <param name='ability'> Reference to the UseableAbility Object </param>
	    /// <param name='tName'> The name of the type </param>
	    public static string GetTypeByName(UseableAbility ability, string tName)
	    {
	        // An unknown type name returns an empty string rather than throwing.
	        string temp = string.Empty;
	        switch(tName)
	        {
	            case ENERGYTYPE:
	                temp = ability.EnergyType.ToString();
	                break;
	            case EFFECTTYPE:
	                temp = ability.EffectType.ToString();
	                break;
	            case TARGETTYPE:
	                temp = ability.TargetType.ToString();
	                break;
	            case DAMAGETYPE:
	                temp = ability.DamageType.ToString();
	                break;
	            case STATMODIFIER:
	                temp = ability.StatModifier.ToString();
	                break;
	            default:
	                break;
	        }
	        return temp;
	    }
	    
	    /// <summary>
	    /// Gets the debuff option by name.
	    /// </summary>
	    /// <returns>The debuff option by name.</returns>
	    /// <param name='debuff'> Reference to the Debuff Object </param>
	    /// <param name='option'> The name of the option </param>
	    public static string GetDebuffOptionByName(Debuff debuff, string option)
	    {
	        string temp = string.Empty;
	        switch(option)
	        {
	            case DEBUFFTYPE:
	                temp = debuff.DebuffType.ToString();
	                break;
	            case DEBUFFCHANCE:
	                temp = debuff.DebuffChance.ToString();
	                break;
	            case DEBUFFDURATION:
	                temp = debuff.DebuffDuration.ToString();
	                break;
	            case DEBUFFTICK:
	                temp = debuff.DebuffTick.ToString();
	                break;
	            default:
	                break;
	        }
	        return temp;
	
	    }
	
	    /// <summary>
	    /// Gets the buff option by name.
	    /// </summary>
	    /// <returns>The buff option by name.</returns>
	    /// <param name='buff'> Reference to a Buff Object </param>
	    /// <param name='option'> The name of the option </param>
	    public static string GetBuffOptionByName(Buff buff, string option)
	    {
	        string temp = string.Empty;
	        switch(option)
	        {
	            case BUFFTYPE:
	                temp = buff.BuffType.ToString();
	                break;
	            case BUFFSTRENGTH:
	                temp = buff.BuffStrength.ToString();
	                break;
	            case BUFFDURATION:
	                temp = buff.BuffDuration.ToString();
	                break;
	            default:
	                break;
	        }
	        return temp;
	    }
	
	    /// <summary>
	    /// Gets the effect option by name.
	    /// </summary>
	    /// <returns>The effect option by name.</returns>
	    /// <param name='aEffect'> Reference to an AbilityEffect Object </param>
	    /// <param name='option'> The name of the option </param>
	    public static string GetEffectOptionByName(AbilityEffect aEffect, string option)
	    {
	        string temp = string.Empty;
	        switch(option)
	        {
	            case EFFECT:
	                temp = aEffect.Effect.ToString();
	                break;
	            default:
	                break;
	        }
	        return temp;
	    }
	    #endregion
	
	    #region Data Helpers
	    /// <summary>
	    /// Gets the duration of the buff in seconds.
	    /// </summary>
	    /// <returns>The buff duration in seconds.</returns>
	    /// <param name='duration'> The duration member of the buff object </param>
	    public static float GetBuffDurationInSeconds(BuffDuration duration)
	    {
	        float temp = 0;
	        // An undefined duration falls through and returns 0 seconds.
	        switch(duration)
	        {
	            case BuffDuration.LOW:
	                temp = 20;
	                break;
	            case BuffDuration.MEDIUM:
	                temp = 40;
	                break;
	            case BuffDuration.HIGH:
	                temp = 60;
	                break;
	        }
	        return temp;
	    }
	
	    /// <summary>
	    /// Gets the debuff duration in seconds.
	    /// </summary>
	    /// <returns>The debuff duration in seconds.</returns>
	    /// <param name='duration'> The duration member of the debuff object </param>
	    public static float GetDebuffDurationInSeconds(DebuffDuration duration)
	    {
	        float temp = 0;
	        switch(duration)
	        {
	            case DebuffDuration.LOW:
	                temp = 20;
	                break;
	            case DebuffDuration.MEDIUM:
	                temp = 40;
	                break;
	            case DebuffDuration.HIGH:
	                temp = 60;
	                break;
	        }
	        return temp;
	    }
	
	    /// <summary>
	    /// Gets the debuff tick time.
	    /// </summary>
	    /// <returns>The debuff tick time.</returns>
	    /// <param name='ticktype'> The tick member of the debuff object </param>
	    public static float GetDebuffTickTime(DebuffTick ticktype)
	    {
	        float temp = 0;
	        // A higher tick setting means a shorter interval: LOW is 8 s, MEDIUM is 6 s and HIGH
	        // is 3 s. Anything else returns 0.
	        switch(ticktype)
	        {
	            case DebuffTick.LOW:
	                temp = 8;
	                break;
	            case DebuffTick.MEDIUM:
	                temp = 6;
	                break;
	            case DebuffTick.HIGH:
	                temp = 3;
	                break;
	        }
	        return temp;
	    }
	    #endregion
	}
}
