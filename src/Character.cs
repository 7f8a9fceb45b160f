/*
 * Wraps a PixelWalker record in a Unity component that holds battle state: health, energy, status
 * flags, targets and animation poses. The health and energy setters clamp against the record's
 * CharacterStats, and a drop in health to zero goes through IsAlive to switch the pose to SHATTER.
 * AddBuff and AddDebuff put an effect in the first empty slot of the record's buff or debuff array
 * and stamp its expiry from Time.time. They then call a private handler that applies the effect,
 * and RemoveDebuff calls the matching undo handler before it clears the slot. The character field
 * must be set before any of these members run.
 */
using UnityEngine;
using System.Collections.Generic;
using NortaNix;
using NortaNix.RPG;
using NortaNix.Battle;

/// <summary>
/// Class that wraps our RPG.Character 
/// with the Unity's (MonoBehaviour) 
/// </summary>
public class Character : MonoBehaviour
{
    /// <summary>
    /// Backing field of IsAlive; writing it directly skips the change to the SHATTER pose.
    /// </summary>
    public bool isAlive = true;
    public OverWoldAnimation overworldState = OverWoldAnimation.IDLE;
    public OverWoldAnimation defaultOverworld = OverWoldAnimation.IDLE;
    public InBattleAnimation battleState = InBattleAnimation.IDLE;
    /// <summary>
    /// Pose the character returns to; IsAlive and IsWeakened overwrite it.
    /// </summary>
    public InBattleAnimation defaultPose = InBattleAnimation.IDLE;
    public int currentAbilityPage = 0;

    /* Could get degraded if we store the entire character vs some character information */
    public PixelWalker character; //The character entity
    public GameObject characterObject; //The Overworld representation of the character

    public bool isPlayerTarget = false; //Marks the targetted character
    /// <summary>
    /// BattleHelper.SelectTarget fills this before the ability is activated with this character.
    /// </summary>
    public List<Character> targets = new List<Character>(); //list of targets the character wishes to target
    public bool isSienced = false; //Debuff To Character and their Energy abilities will have a decrease in performance.
    public bool isShiled = false; //Buff: Absorbs up to x amount of damage based off of Buff Strength
    public bool isPhasing = false; //Buff: Increases Evasion
    public bool isSick = false; //Debuff
    public bool isTired = false; //Debuff
    public bool isWeakened = false; //Debuff
    public bool isTaunted = false; //Debuff
    public bool isSelectinTarget = false;

    
    #region Battle related properties
    
    /* Character Hit Points */
    private float _currentHealth = 1;

    /* Character Energy */
    private float _currentEnergy;

    /* Evasion */
    private float _hitchance = 100;

    /* Phase cahnce */
    private float _phaseChance = 0;


    /// <summary>
    /// Backing field of IsCasting.
    /// </summary>
    private bool isCasting = false;
    #endregion

    #region Properties
    public float CurrentEnergy
    {
        get
        {
            return _currentEnergy;
        }
        set
        {
            // Only the upper bound is enforced: with MAXENERGY 50, setting 70 stores 50, while a
            // lower value is stored as given.
            if (value <= character.CharacterStats.MAXENERGY)
            {
                _currentEnergy = value;
            }
            else
            {
                _currentEnergy = character.CharacterStats.MAXENERGY;
            }
        }
    }
    public float CurrentHealth
    {
        get
        {
            return _currentHealth;
        }
        set
        {
            // There are three bands: a value strictly between 0 and max is stored, zero or less
            // stores 0 and kills the character, and max or more stores max. With max 100, setting
            // 100 or 130 stores 100 without the log line, and setting -5 stores 0.
            if(value < character.CharacterStats.MAXHEALTHPOINTS && value > 0)
            {
                _currentHealth = value;
                Debug.Log(character.CharacterName + "Health is [" + _currentHealth.ToString() + "]");
            }
            else if (value <= 0)
                {
                    _currentHealth = 0;
                    IsAlive = _currentHealth <= 0 ? false : true;
                    Debug.Log("Character [ " + this.character.CharacterName + "] Has died!");
                }
            else
                {
                    //deny
                    _currentHealth = character.CharacterStats.MAXHEALTHPOINTS;
                }
        }
    }
    # endregion

    #region Overidable Methods
    /// <summary>
    /// Puts the buff in the first empty slot, stamps its expiry from the current time and applies
    /// it through OnBuffAdded. A slot that already holds the same type is only logged, and the scan
    /// goes on, so the new buff still lands in a later empty slot. With no empty slot the buff is
    /// dropped; an exception in one slot is logged and the scan moves to the next slot.
    /// </summary>
    public virtual void AddBuff(Buff buff)
    {
        bool added = false;
        for (int i = 0; i < character.CurrentBuffs.Length; ++i)
        {
            //break the loop if the item has been added
            if (added)
            {
                break;
            }
            
            try
            {
                //check if our item isn't null
                if (character.CurrentBuffs[i] != null)
                {
                    if (character.CurrentBuffs[i].BuffType == buff.BuffType)
                    {
                        Debug.Log(" Overriding [" + buff.BuffType + "]");

                    }
                }
                else //We've found a null spot
                    if (character.CurrentBuffs[i] == null)
                    {
                        buff.ExpireTime = Time.time + AbilityData.GetBuffDurationInSeconds(buff.BuffDuration);
                        character.CurrentBuffs[i] = buff;
                        added = true;
                        OnBuffAdded(character.CurrentBuffs[i]);
                    }
            }
            catch { Debug.Log("Adding Buff Failed in character"); }
        }
    }
    /// <summary>
    /// Defense is subtracted before the hit check. For example, 10 physical damage against 4
    /// defense takes 6 health. A hit below 1 after defense does nothing; healing is added to health.
    /// </summary>
    public virtual float TakeDamage(float amount, EnergyType energytype, DamageType damagetype)
    {
        switch (damagetype)
        {
            case DamageType.PHYSICAL: amount -= character.CharacterStats.PHYSICALDEFENSE;                      
                break;
            case DamageType.MAGICAL: amount -= character.CharacterStats.MAGICALDEFENSE;
                break;
            
        }
        // Healing skips both the defense subtraction and the 1-point floor. The returned value is
        // the amount after defense even when no damage was applied, so it can be below 1 or
        // negative.
        if (amount >= 1 && damagetype != DamageType.HEALING)
        { battleState = InBattleAnimation.HIT; CurrentHealth -= amount; }
        else if (damagetype == DamageType.HEALING) { CurrentHealth += amount; }
        return amount;
    }
    public virtual float AddShield(Buff buff)
    {
        float shieldAmount = 0;
        // The shield is a share of max health: 10, 25 or 40 percent. With max 200, a MEDIUM buff
        // gives 50; any other strength gives 0.
        switch (buff.BuffStrength)
        {
            case BuffStrength.LOW:
                shieldAmount = character.CharacterStats.MAXHEALTHPOINTS * 0.10f;
                break;
            case BuffStrength.MEDIUM:
                shieldAmount = character.CharacterStats.MAXHEALTHPOINTS * 0.250f;
                break;
            case BuffStrength.HIGH:
                shieldAmount = character.CharacterStats.MAXHEALTHPOINTS * 0.40f;
                break;
        }
        return shieldAmount;
    }
    public virtual float AddStatIncrease(Buff buff)
    {
        // Every branch leaves this at 0, so the result is 0 for any strength.
        float statIncreaseAmount = 0;
        switch (buff.BuffStrength)
        {
            case BuffStrength.LOW:
                break;
            case BuffStrength.MEDIUM:
                break;
            case BuffStrength.HIGH:
                break;
            default: Debug.Log("Impossible");
                break;
        }
        return statIncreaseAmount;
    }
    public virtual float AddPhasing(Buff buff)
    {
        // Fixed phase chance added for each PHASING buff, whatever its strength.
        return 0.2f;
    }
    /// <summary>
    /// Uses the same slot search as AddBuff, over the debuff array, and applies the debuff through
    /// OnDebuffAdded.
    /// </summary>
    public virtual void AddDebuff(Debuff d)
    {
        bool added = false;
        for (int i = 0; i < character.CurrentDebuffs.Length; ++i)
        {
            if (added)
            {
                break;
            }
            try
            {
                if (character.CurrentDebuffs[i] != null)
                {
                    if (character.CurrentDebuffs[i].DebuffType == d.DebuffType)
                    {
                        Debug.Log("Overriding[" + d.DebuffType + "]");
                    }
                }
                else
                    if (character.CurrentDebuffs[i] == null)
                    {
                        d.ExpireTime = Time.time + AbilityData.GetDebuffDurationInSeconds(d.DebuffDuration);

                        // Tick times are worked out from the same moment the expiry is stamped,
                        // and only for debuffs that tick.
                        if (d.DebuffTick != DebuffTick.NONE) { d.CalculateTickTimes(Time.time); }

                        character.CurrentDebuffs[i] = d;
                        added = true;
                        OnDebuffAdded(d);
                    }
            }
            catch { Debug.Log("Adding Debuff Failed in Character"); }

        }
    }

    /// <summary>
    /// The slot must hold a debuff, because the removal handler reads it before the slot is nulled;
    /// an empty slot or an out-of-range index throws.
    /// </summary>
    public virtual void RemoveDebuff(int index)
    {
        OnDebuffRemoved(character.CurrentDebuffs[index]);
        character.CurrentDebuffs[index] = null;
    }
    #endregion

    #region DebuffHelperMethods (When an Overwhelming amount of a specific debuff is added to a character, use these as a pseudo delegate)
    /// <summary>
    /// Raises the buff added event.
    /// </summary>
    /// <param name="b">The buff.</param>
    private void OnBuffAdded(Buff b)
    {
        switch (b.BuffType)
        {
            case BuffType.SHIELD: 
                float amount = AddShield(b);
                // Max health goes up before current health so that the CurrentHealth clamp does
                // not cut off the added amount. Example: with max 100 and health 80, a LOW shield
                // gives 10, so max becomes 110 and health 90.
                character.CharacterStats.MAXHEALTHPOINTS += amount;
                CurrentHealth += amount;
                Debug.Log("Shield Added to [" + character.CharacterName + "]for[" + amount.ToString() +"]");
                break;
            case BuffType.PHASING:
                // Phase chance stacks, so two PHASING buffs give 0.4.
                _phaseChance += AddPhasing(b);
                Debug.Log("Adding Phase to [ " + character.CharacterName +"]");
                isPhasing = true;
            break;
            case BuffType.INCREASESTAT:
                break;   
        }
    }

    /// <summary>
    /// Raises the debuff added event.
    /// </summary>
    /// <param name="d">The debuff.</param>
    private void OnDebuffAdded(Debuff d)
    {
        switch (d.DebuffType)
        {
            case DebuffType.BLIND:
                // Multiplying lets removal divide back: 100 becomes 80, a second blind makes 64,
                // and removing one returns it to 80.
                this._hitchance *= .80f;
                Debug.Log(this.character.CharacterName + " hit chance has been lowered to [" + this._hitchance.ToString() + "]");
            break;            
            case DebuffType.SEALED:
                this.isSienced = true;
                Debug.Log(this.character.CharacterName + " is now Sealed");
                break;
            case DebuffType.SICK:
                this.isSick = true;
                Debug.Log(this.character.CharacterName + " is now Sick"); 
                break;            
            // TAUNT has no effect to add here or to undo on removal.
            case DebuffType.TAUNT:
                break;            
            case DebuffType.TIRED:
                this.isTired = true;
                Debug.Log(this.character.CharacterName + " is now tired"); 
                break;            
            case DebuffType.WEAKENED:
                // Setting this through the property also switches both poses to WEAK.
                this.IsWeakened = true;
                Debug.Log(this.character.CharacterName + " is now Weakend"); 
                break;   
        }
    }

    /// <summary>
    /// Raises the debuff removed event.
    /// </summary>
    /// <param name="d">The debuff.</param>
    private void OnDebuffRemoved(Debuff d)
    {
        switch (d.DebuffType)
        {
            case DebuffType.BLIND:
                this._hitchance /= .80f;
                Debug.Log(this.character.CharacterName + " hit chance has returned to normal [" + this._hitchance.ToString() + "]");
                break;
            case DebuffType.SEALED:
                this.isSienced = false;
                Debug.Log(this.character.CharacterName + " is no longer Sealed");
                break;
            case DebuffType.SICK:
                this.isSick = false;
                Debug.Log(this.character.CharacterName + " is no longer sick"); 
                break;            
            case DebuffType.TAUNT:
                break;            
            case DebuffType.TIRED:
                this.isTired = false;
                Debug.Log(this.character.CharacterName + " is no longer tired"); 
                break;            
            case DebuffType.WEAKENED:
                // Goes through the IsWeakened property so the pose returns to idle as well.
                this.IsWeakened = false;
                Debug.Log(this.character.CharacterName + " is no longer weakend"); 
                break;   
        }
    }
    #endregion

    public bool IsCasting
    {
        get
        {
            return isCasting;
        }
        set
        {
            // Starting a cast switches to the SKILL pose; clearing the flag leaves battleState as
            // it is.
            if (value == true)
            {
                battleState = InBattleAnimation.SKILL;
            }
            isCasting = value;
        }
    }
    public bool IsAlive 
    { 
        get
        {
            return isAlive;
        }
        set
        {
            // Shatter if Dead
            if (value == false)
            {
                // Both the default and the current pose become SHATTER; setting the property to
                // true later does not restore them.
                defaultPose = InBattleAnimation.SHATTER;
                battleState = InBattleAnimation.SHATTER;
            }
            isAlive = value;
        }
    }
    public bool IsWeakened
    { 
        get
        {
            return isWeakened;
        }
        set
        {
            // Live in fear and hurt if Weakened..
            if (value == true)
            {
                // Weakness changes the resting pose as well, and clearing it resets both poses to
                // IDLE.
                defaultPose = InBattleAnimation.WEAK;
                battleState = InBattleAnimation.WEAK;
            }
            else
            {
                defaultPose = InBattleAnimation.IDLE;
                battleState = InBattleAnimation.IDLE;
            }
            isWeakened = value;
        }
    }
} //E.O.C
