/*
 * Models a battle ability: its damage, target, modifier and energy settings, its lists of buffs,
 * debuffs and extra effects, and the logic that prices and fires it. The setters for damage type,
 * target type and stat modifier, the add and remove methods, and the setters inside Buff, Debuff
 * and AbilityEffect all recompute EnergyCost, so the stored cost follows the configuration. Use
 * picks targets, either the caster alone or through the battle helper, and ActivateAbility charges
 * the caster, sets the animation state, applies damage or healing and hands out buffs and debuffs.
 */
using UnityEngine;

using NortaNix;


namespace NortaNix.Battle
{
	public class UseableAbility : Useable
	{
		
		public string abilityName;

		/// <summary>
		/// Holds the last computed cost; reading EnergyCost returns this value and does not
		/// recompute it.
		/// </summary>
		float _energyCost;
		
		EffectType _effecttype = EffectType.ABILITY;
		DamageType _damagetype;
		EnergyType _energytype;
		TargetType _targettype;
		StatModifier _statmodifier;
		
		Texture2D _icon;
		
		Debuff[] _debuffs;
		Buff[] _buffs;
		AbilityEffect[] _effects;

		public UseableAbility()
		{
			
		}
		
		/// <summary>
		/// Sums fixed energy points in stages: damage type, then modifier and target, then each
		/// debuff, buff and extra effect. EffectType and EnergyType never enter the price.
		/// </summary>
		public override int CalculateEnergyCost()
		{
			int energyCost= 0;
			
			#region Damage Cost 			
			
			// Only NORMAL (15) and HEALING (5) cost anything here; MAGICAL and PHYSICAL add
			// nothing at this stage.
			switch(_damagetype)
			{
				case DamageType.NONE:
				energyCost += 0;
				break;
				
				case DamageType.MAGICAL:
				energyCost += 0;
				break;
				
				case DamageType.PHYSICAL:
				energyCost += 0;
				break;
				
				case DamageType.NORMAL:
				energyCost += 15;
				break;
				
				case DamageType.HEALING:
				energyCost += 5;
				break;
				
				default:
				break;
			}
			
			#endregion
			
			#region Target
			// A non-healing ability pays for its modifier and adds 15 for hitting a whole party;
			// for example, NORMAL damage with a MEDIUM modifier on the enemy party costs 15 + 10 +
			// 15 = 40.
			if(this.DamageType != DamageType.HEALING)
			{
					switch (_statmodifier)
					{
						case StatModifier.NONE:
							energyCost += 0;
						break;
						
						case StatModifier.LOW:
							energyCost += 5;
						break;
						
						case StatModifier.MEDIUM:
							energyCost += 10;
						break;
						
						case StatModifier.HIGH:
							energyCost += 20;
						break;
						
						case StatModifier.HEAVY:
							energyCost += 40;
						break;
			
						default:
						break;
					}
					
				switch(_targettype)
				{
					case TargetType.ENEMYPARTY:
						energyCost += 15;	
					break;
					case TargetType.ALLIEDPARTY:
						energyCost += 15;	
					break;
				
				default:
					break;
				}
			}
			else
			{
					// Check to see if we are healing an ally
					bool hasally = false;
					
					if(this.TargetType == TargetType.ALLIEDPARTY)
					{
						hasally = true;
					}
					
					// Healing prices the modifier on a scale that is higher for the allied party,
					// and the target adds nothing else; NONE adds nothing. For example, MEDIUM on
					// the allied party costs 5 + 40 = 45, and on any other target 5 + 20 = 25.
					switch(_statmodifier)
					{
						case StatModifier.LOW:
							energyCost += hasally == true ? 15 : 5;
						break;
						case StatModifier.MEDIUM:
							energyCost += hasally == true ? 40 : 20;
						break;
						case StatModifier.HIGH:
							energyCost += hasally == true ? 60 : 35;
						break;
						case StatModifier.HEAVY:
							energyCost += hasally == true ? 90 : 50;
						break;
					}
			}
			
			
			#endregion
			
			#region Debuff
			
			// Each debuff adds points for its type (15 for TAUNT, 10 for any other type but NONE),
			// its chance, its duration and its tick rate; a TAUNT with HIGH chance, MEDIUM
			// duration and LOW tick adds 15 + 20 + 15 = 50. A null entry throws, and the catch
			// ends this stage only, keeping the points summed so far.
			try
			{
				if(_debuffs != null)
				{
					for(int i = 0; i < _debuffs.Length; i ++)
					{
						
						if(_debuffs[i].DebuffType != DebuffType.NONE && _debuffs[i].DebuffType != DebuffType.TAUNT)
						{
							energyCost += 10;	
						}
						else if(_debuffs[i].DebuffType == DebuffType.TAUNT)
						{
							energyCost += 15;	
						}
						
						DebuffChance dc = _debuffs[i].DebuffChance;
						
						switch(dc)
						{
							case DebuffChance.LOW:
							break;
							
							case DebuffChance.MEDIUM:
								energyCost += 10;	
							break;
							
							case DebuffChance.HIGH:
								energyCost += 20;	
							break;
						
							default:
								energyCost += 0;
							break;
						}
						
						DebuffDuration dd = _debuffs[i].DebuffDuration;
						
						if(dd != DebuffDuration.EMPTY || dd != DebuffDuration.NONE)
						{
							switch(dd)
							{
								case DebuffDuration.MEDIUM:
								energyCost += 15;
								break;
								
								case DebuffDuration.HIGH:
								energyCost += 30;
								break;
								
								default:
								
								energyCost += 0;
								break;
							}
						}
						
						
						DebuffTick dtt = _debuffs[i].DebuffTick;
						
						if(dtt != DebuffTick.LOW || dtt != DebuffTick.EMPTY)
						{
							switch(dtt)
							{
								case DebuffTick.MEDIUM:
								energyCost += 10;
								
								break;
								
								case DebuffTick.HIGH:
								energyCost += 20;
								break;
								
									
								default:
								energyCost += 0;	
								break;
							}
						}	
					}
				}
			
			}
			catch
			{
				energyCost += 0;
				
			}
			#endregion
			
			#region Buff
			// Only buffs whose type is not NONE are priced, and only those pay for duration.
			// INCREASESTAT and SHIELD scale with strength (10, 20, then 40 or 35), while PHASING
			// is a flat 15 whatever its strength; a MEDIUM SHIELD with HIGH duration adds 20 + 30
			// = 50.
			try
			{
			if(_buffs != null)
			{
				
					
					for(int i = 0; i < _buffs.Length; i ++)
					{
						
						if(_buffs[i].BuffType != BuffType.NONE)
						{
							
							switch(_buffs[i].BuffType)
							{
								case BuffType.INCREASESTAT:
							{
																
								switch(_buffs[i].BuffStrength)
								{
									
									case BuffStrength.LOW:
									
									energyCost += 10;	
									
									break;
									
									case BuffStrength.MEDIUM:
									
									energyCost += 20;
									
									break;
									
									
									case BuffStrength.HIGH:
									energyCost += 40;
									break;
									
									default:
										
										break;
										
	
								}
									break;
							}
							
								case BuffType.SHIELD:
								
								switch(_buffs[i].BuffStrength)
								{
									
									case BuffStrength.LOW:
									
									energyCost += 10;	
									
									break;
									
									case BuffStrength.MEDIUM:
									
									energyCost += 20;
									
									break;
									
									
									case BuffStrength.HIGH:
									energyCost += 35;
									break;
									
									default:
										
										break;
										
	
								}
									break;
									
								case BuffType.PHASING:
								
									energyCost += 15;
								
									break;
							
							default:
							
								
								
								break;
							}
							
							
							switch(_buffs[i].BuffDuration)
							{
								
							
								
								case BuffDuration.MEDIUM:
								
								energyCost += 15;
									
									break;
									
									
									case BuffDuration.HIGH:
									
									energyCost += 30;
									
									break;
								
							
							    default:
									
									break;
							}
						}
						
						
						
					}
				
			}
			}
			catch
			{
				energyCost += 0;
					
			}
			#endregion
			
			
			#region Effect
			// Each extra effect adds a flat amount by kind, from 5 for REMOVESTATUSAILMENT up to
			// 40 for REMOVEPARTYAILMENTS; NONE and unlisted kinds add nothing.
			try
			{
				if(_effects != null)
				{
					for(int i = 0; i < _effects.Length; i ++)
					{
						if(_effects[i].Effect != Effect.NONE)
						{
							switch(_effects[i].Effect)
							{
								case Effect.REMOVEBUFF:
								energyCost += 10;	
								break;
								
								case Effect.REMOVEBUFFS:
								energyCost += 30;
								break;
								
								case Effect.REMOVESTATUSAILMENT:
								energyCost += 5;	
								break;
								
								case Effect.REMOVEALLSTATUSAILMENTS:
								energyCost += 15;
								break;
								
								case Effect.REMOVEPARTYAILMENTS:
								energyCost += 40;	
								break;
								
								default:
									break;
							}
						}
					}
				}
				
			}
			catch
			{
				energyCost += 0;	
			}

			#endregion	
			
			return energyCost;
		}
		
		public DamageType DamageType
		{
			get 
			{
				return _damagetype;	
			}
			set
			{
				// An unchanged value returns before repricing. Switching to NONE first resets
				// StatModifier to NONE, which reprices on its own, and the cost is then computed
				// again with both changes in place.
				if(value != _damagetype)
				{

					_damagetype = value;	
				}
				else
				{
					return;
				}
				
				if(_damagetype == DamageType.NONE)
				{
					this.StatModifier = StatModifier.NONE;
				}
				_energyCost = CalculateEnergyCost();
			}
		}
		
		public EnergyType EnergyType
		{
			get
			{
				return _energytype;	
			}
			set
			{
				// Changing the energy type does not reprice, since CalculateEnergyCost never reads
				// it.
				if(value != _energytype)
				{
					_energytype = value;
					
				}
			}
		}
		
		public TargetType TargetType
		{
			get 
			{
				return _targettype;
			}
			set
			{
				if(value != _targettype)
				{
					_targettype = value;	
				}
				else
				{
					return;	
				}
				_energyCost = CalculateEnergyCost();
			}
		}
		
		public EffectType EffectType
		{
			get
			{
				return _effecttype;	
			}
			set
			{
				// This does not reprice either; the effect type only selects the animation in
				// ActivateAbility.
				if(value != _effecttype)
				{	
					_effecttype = value;	
				}
				else
				{
					return;	
				}
				
			}
		}
		
		public StatModifier StatModifier
		{
			get
			{
				return _statmodifier;
			}
			set
			{
				// Unlike the other setters, this one reprices even for an unchanged value, and in
				// that case it forces the modifier back to NONE while the damage type is NONE.
				if(value != _statmodifier)
				{
				 _statmodifier = value;	
				}
				else if(_damagetype == DamageType.NONE)
				{
					_statmodifier = StatModifier.NONE;
					
				}
				_energyCost = CalculateEnergyCost();
			}
		}
		
		/// <summary>
		/// Grows the array by one and appends, then reprices the ability as removal does.
		/// </summary>
		public void AddDebuff(Debuff debuff)
		{
			int size = 0;
			
			// With no array yet, reading Length throws, and the catch starts a one-entry array
			// that holds only the new debuff.
			try
			{
				size = _debuffs.Length + 1;
			}
			catch
			{
				size = 1;	
			}
			
			
			Debuff[] debuffarray  = new Debuff[size];
			
			for(int i = 0; i < size; i ++)
			{
				if(i != size - 1)
				{
				 debuffarray.SetValue(_debuffs[i], i);
				}
				else
				{
					debuffarray.SetValue(debuff,i);	
				}
				
			}
			
			_debuffs = debuffarray;
			EnergyCost = CalculateEnergyCost();
		}
		
		/// <summary>
		/// Uses the same grow-and-append steps as AddDebuff, including the one-entry start when no
		/// array exists, then reprices.
		/// </summary>
		public void AddBuff(Buff buff)
		{
			int size = 0;
			
			try
			{
				size = _buffs.Length + 1;
			}
			catch
			{
				size = 1;	
			}
			
			
			Buff[] bufferarray  = new Buff[size];
			
			for(int i = 0; i < size; i ++)
			{
				if(i!=size -1)
				{
					bufferarray.SetValue(_buffs[i], i);
				}
				else
				{
					bufferarray.SetValue(buff,i);	
				}
				
				
				
				
			}
			
			_buffs = bufferarray;
			EnergyCost = CalculateEnergyCost();
		}
		
		public void AddEffect(AbilityEffect effect)
		{
			int size = 0;
			
			try
			{
				size = _effects.Length + 1;
			}
			catch
			{
				size = 1;	
			}
			
			
			AbilityEffect[] effectarray = new AbilityEffect[size];
			
			for(int i = 0; i < size; i ++)
			{
				if(i!=size - 1)
				{
					effectarray.SetValue(_effects[i] , i);
				}
				else
				{
					effectarray.SetValue(effect, i);
				}
				
				
			}
			
			_effects = effectarray;
			EnergyCost = CalculateEnergyCost();
		}
		
		/// <summary>
		/// Copies every entry except the one at index, in order, into an array one shorter, then
		/// reprices; for example, removing index 1 from [a, b, c] leaves [a, c]. With no array yet,
		/// size stays 0 and an empty array is stored.
		/// </summary>
		public void RemoveDebuff(int index)
		{
			int size = 0;
			
			try
			{
				size = _debuffs.Length - 1;
			}
			catch
			{
			}
		
			if(size > -1)
			{
				Debuff[] debuffarray = new Debuff[size];
				
				for(int i = 0, j = 0; j < size && i < _debuffs.Length; i ++)
				{
					if(i != index)
					{
						debuffarray.SetValue(_debuffs[i], j);
						j++;
					}
					
				}
				
				_debuffs = debuffarray;
			}
			
			EnergyCost = CalculateEnergyCost();
			
		}
		
		/// <summary>
		/// Removes in the same way as RemoveDebuff, and so do the effect removals below.
		/// </summary>
		public void RemoveBuff(int index)
		{
			int size = 0;
			
			try
			{
				size = _buffs.Length - 1;
			}
			catch{}
			
			if(size > -1)
			{
				Buff[] bufferarray = new Buff[size];
				
				for(int i = 0, j = 0; j < size && i < _buffs.Length; i ++)
				{
					if(i != index)
					{
						bufferarray.SetValue(_buffs[i], j);
						j++;
					}
					
				}
				
				_buffs = bufferarray;
			}
			EnergyCost = CalculateEnergyCost();
			
		}
		
		public void RemoveEffect(int index)
		{
			int size = 0;
			
			try
			{
				size = _effects.Length - 1;
			}
			catch
			{}
			if(size > -1)
			{
				AbilityEffect[] effectarray = new AbilityEffect[size];
				
				for(int i = 0, j = 0; j < size && i < _effects.Length; i ++)
				{
					if(i != index)
					{
						effectarray.SetValue(_effects[i], j);
						j++;
					}
					
				}
				
				_effects = effectarray;
			}
			
			EnergyCost = CalculateEnergyCost();
		}
		
		/// <summary>
		/// Returns null for an index at or past the end.
		/// </summary>
		public Debuff GetDebuff(int index)
		{
			if(index < _debuffs.Length)
			{
				return _debuffs[index];	
			}
			return null;
		}
		
		/// <summary>
		/// Assigning any of these arrays directly does not reprice, unlike the add and remove
		/// methods.
		/// </summary>
		public Debuff[] Debuffs
		{
			get
			{
				return _debuffs;	
			}
			set
			{
				_debuffs = value;
			}
		}
		
		public Buff[] Buffs
		{
			get
			{
				return _buffs;	
			}
			set
			{
				_buffs = value;
			}
		}
		
		public AbilityEffect[] Effects
		{
			get
			{
				return _effects;	
			}
			set
			{
				_effects = value;
			}
		}
		
		public float EnergyCost
		{
			get
			{
				return _energyCost;	
			}
			set
			{
				_energyCost = value;	
			}
		}
		
		/// <summary>
		/// Scales level-based damage: 1.0 for NONE and LOW, 1.5 for MEDIUM, 2.0 for HIGH and 3.0
		/// for HEAVY.
		/// </summary>
		public float DamageModifier()
		{
			float damagemodifier = 1.0f;
			
			switch(StatModifier)
			{
				case StatModifier.NONE :
				break;
				
				case StatModifier.LOW :
				break;
				
				case StatModifier.MEDIUM :
				damagemodifier += 0.5f;
				break;
				
				case StatModifier.HIGH :
				damagemodifier += 1.0f;
				break;
				
				case StatModifier.HEAVY :
				
				damagemodifier += 2.0f;
				break;
				
				default :
				break;
			}
			
			return damagemodifier;
				
		}
		
		/// <summary>
		/// Gives the healing amount as a share of the given character's maximum health by modifier:
		/// 10%, 30%, 50% or all of it, for example 60 for MEDIUM on a character with 200. Any other
		/// modifier gives 1.
		/// </summary>
		public float HealingModifier(Character c)
		{
			float m =  0.0f;
			
			switch(_statmodifier)
			{
				case StatModifier.LOW:
				
					m += c.character.CharacterStats.MAXHEALTHPOINTS * 0.1f;
				
				break;
				
				case StatModifier.MEDIUM:
				
					m += c.character.CharacterStats.MAXHEALTHPOINTS * 0.3f;
				break;
				
				case StatModifier.HIGH:
				m += c.character.CharacterStats.MAXHEALTHPOINTS * 0.5f;
				break;
				
				case StatModifier.HEAVY:
					m +=  c.character.CharacterStats.MAXHEALTHPOINTS;
				break;
				
				default:
				
				m+= 1;
				break;
			}
			
			return m;
		}
		
		/// <summary>
		/// Returns the named setting as enum text, or an empty string for an unknown name.
		/// </summary>
		public string GetAbilityOptionByName(string option)
		{
			
			string optionvalue = string.Empty;
			
			switch(option)
			{
				case "EnergyType":
				optionvalue = EnergyType.ToString();	
				break;
				
				case "EffectType":
				optionvalue = EffectType.ToString();	
				break;
				
				case "TargetType":
				optionvalue = TargetType.ToString();	
				break;
				
				case "DamageType":	
				optionvalue = DamageType.ToString();	
				break;
				
				case "StatModifier":
				optionvalue = StatModifier.ToString();	
				break;
				
				default:
				
				break;	
			}
			
			return optionvalue;
		}
		 
		/// <summary>
		/// A SELF ability targets only the caster and fires at once. Any other target type clears
		/// the caster's targets and passes the caster and this ability to the SelectTarget
		/// coroutine of the scene object named BattleHelper.
		/// </summary>
		public override void Use(Character c)
		{
			switch(this.TargetType)
			{
				case TargetType.SELF:
					c.targets.Clear();
					c.targets.Add(c);
					ActivateAbility(c);
				break;
				
				
				default:

				c.targets.Clear();
				BattleHelper bh = GameObject.Find("BattleHelper").GetComponent<BattleHelper>();
				bh.StartCoroutine(bh.SelectTarget(c, this));
					
				
				break;
				
					
			}
		}
		
		public void ActivateAbility(Character c)
		{
				
				
				
			// Fires only if the caster is alive, is not already casting, has isSienced false and
			// has enough energy; otherwise it returns with nothing changed. IsCasting stays true
			// while the steps below run and is cleared at the end.
			if(c.CurrentEnergy >= EnergyCost &&  !c.isSienced && !c.IsCasting && c.isAlive)	
			{
				c.IsCasting = true;
				c.CurrentEnergy = c.CurrentEnergy - EnergyCost;			
				
				
				
				float damage=0.0f;
				
					
				// Level times DamageModifier is added to the matching stat for PHYSICAL and
				// MAGICAL, and is used alone for NORMAL; at level 4 with a MEDIUM modifier that
				// part is 6. HEALING has no case, so damage stays 0 and the amount comes from
				// HealingModifier for each target.
				switch(DamageType)
				{
					case DamageType.PHYSICAL:
						damage += c.character.CharacterStats.PHYSICALDAMAGE + c.character.LevelProgress.Currentlevel * DamageModifier();
						break;
						
					case DamageType.MAGICAL:
						damage += c.character.CharacterStats.MAGICALDAMAGE + c.character.LevelProgress.Currentlevel * DamageModifier();
						break;
						
					case DamageType.NORMAL:
						damage += c.character.LevelProgress.Currentlevel * DamageModifier();
						break;
						
					case DamageType.NONE:
						damage += 0.0f;
						break;
				}
				
				// RUN has no case here, so it leaves battleState as it was.
				switch(this.EffectType)
				{
					case EffectType.ABILITY:
						c.battleState =InBattleAnimation.SKILL;
						break;
						
					case EffectType.ATTACK:
				
						c.battleState =InBattleAnimation.ATTACK;
						break;
						
					case EffectType.DEFEND:
						
						c.battleState = InBattleAnimation.DEFEND;
						break;
						
					case EffectType.ITEM:
						
						c.battleState = InBattleAnimation.ITEM;
						break;
					
				}
				
				// Dead targets are skipped; healing passes its amount through TakeDamage with the
				// HEALING type, so each target receives a share of its own maximum health.
				foreach(Character target in	c.targets)
				{
						if(target.IsAlive && DamageType != DamageType.HEALING)
						{
							target.TakeDamage(damage,EnergyType, DamageType);
							
						}else if(target.IsAlive && DamageType == DamageType.HEALING)
						{
							target.TakeDamage(HealingModifier(target) , EnergyType, DamageType);
							
						}
				}
				
				
				
				// Every buff, and then every debuff, goes to every target as the same instance; a
				// null Buffs or Debuffs array throws, and the empty catch skips that stage.
				try
				{
					if(Buffs.Length > 0)
					{
						foreach(Buff b in Buffs)
						{
							foreach(Character target in c.targets)
							{
								target.AddBuff(b);
							}
						}
					}
				}
				catch{}
				
				try
				{
					
					if(Debuffs.Length > 0)
					{
						foreach(Debuff d in Debuffs)
						{
							foreach(Character target in c.targets)
							{
								target.AddDebuff(d);
							}
						}
					}
				}
				catch{}
					
					

			}	
			else
			{
				return;	
			}
			c.IsCasting = false;
		}
		
		
		
		public Texture2D Icon
		{
			get
			{
				return _icon;	
			}
			set
			{
				_icon = value;
			}
		}

	}
}
