/// <summary>
/// Declares the shared game enumerations, each member given an explicit integer. ButtonState and
/// characterSelectionType sit in the global namespace, the rest in NortaNix. An enum's default
/// value is the member numbered 0, so an unset BuffDuration reads as LOW while an unset
/// DebuffChance reads as NONE.
/// </summary>
public enum ButtonState
{
    normal = 0,
    hover = 1,
    armed = 2,
}

public enum characterSelectionType
{
    ALLY = 0,
    ENEMY = 1,
    NONE = 2,
}

namespace NortaNix
{
    public enum AbilityType
    {
        ACTIVE = 0,
        PASSIVE = 1,
    }

    public enum AnimPlayType
    {
        Loop = 0,
        Once = 1,
        Hold = 2,
    }

    /// <summary>
    /// AnimationsXML stores this value by name and reads it back with Enum.Parse, so renaming a
    /// member breaks loading sets already saved.
    /// </summary>
    public enum AnimationSet
    {
        OVERWORLD = 0,
        BATTLE = 1,
        SPECIAL = 2,
    }

    /// <summary>
    /// NONE is 3 here, not 0, so it is never the default.
    /// </summary>
    public enum BuffDuration
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        NONE = 3,
    }

    public enum BuffStrength
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        NONE = 3,
    }

    public enum BuffType
    {
        SHIELD = 0,
        INCREASESTAT = 1,
        PHASING = 2,
        NONE = 3,
    }

    public enum DamageType
    {
        NONE = 0,
        MAGICAL = 1,
        PHYSICAL = 2,
        NORMAL = 3,
        HEALING = 4,
    }

    public enum DebuffChance
    {
        NONE = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
    }

    public enum DebuffDuration
    {
        NONE = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
        EMPTY = 4,
    }

    public enum DebuffRemoveType
    {
        SINGLE = 0,
        ALLSINGLE = 1,
        ALLPARTY = 2,
    }

    public enum DebuffTick
    {
        NONE = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
        EMPTY = 4,
    }

    public enum DebuffType
    {
        NONE = 0,
        SICK = 1,
        BLIND = 2,
        TIRED = 3,
        SEALED = 4,
        WEAKENED = 5,
        TAUNT = 6,
    }

    /// <summary>
    /// NONE is 5, so the default Effect is REMOVEBUFFS.
    /// </summary>
    public enum Effect
    {
        REMOVEBUFFS = 0,
        REMOVESTATUSAILMENT = 1,
        REMOVEALLSTATUSAILMENTS = 2,
        REMOVEPARTYAILMENTS = 3,
        REMOVEBUFF = 4,
        NONE = 5,
    }

    public enum EffectType
    {
        ATTACK = 0,
        ABILITY = 1,
        DEFEND = 2,
        ITEM = 3,
        RUN = 4,
    }

    public enum EnergyType
    {
        NONE = 0,
        ENTROPY = 1,
        BELIEF = 2,
        LOGIC = 3,
        NORMAL = 4,
    }

    public enum HealOverTimeStrength
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        HEAVY = 3,
    }

    public enum HealStrength
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
        HEAVY = 3,
    }

    /// <summary>
    /// Member names become the attribute names under AnimationLocations, and frame list i is saved
    /// under the name at position i and read back to that index, so renaming or reordering members
    /// changes how stored sets map to animations.
    /// </summary>
    public enum InBattleAnimation
    {
        IDLE = 0,
        ATTACK = 1,
        DEFEND = 2,
        TRANSITION = 3,
        SKILL = 4,
        ITEM = 5,
        HIT = 6,
        SHATTER = 7,
        WEAK = 8,
    }

    public enum ItemType
    {
        FOOD = 0,
        DRINKS = 1,
        MEDICINE = 2,
        SALVAGE = 3,
    }

    public enum OverWoldAnimation
    {
        WALKLR = 0,
        WALKFORWARD = 1,
        WALKBACKWARD = 2,
        RUNLR = 3,
        RUNFORWARD = 4,
        RUNBACKWARD = 5,
        IDLE = 6,
    }

    public enum StatModifier
    {
        NONE = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
        HEAVY = 4,
    }

    public enum TargetType
    {
        SELF = 0,
        ALLY = 1,
        ENEMY = 2,
        ALLIEDPARTY = 3,
        ENEMYPARTY = 4,
    }
}
