/*
 * Describes a debuff that an ability applies, with its type, chance, duration and tick rate, and
 * tracks its timed ticks once applied. Each setter reprices the owning ability, so the ability
 * must be attached before any of them changes. After CalculateTickTimes lays out the schedule from
 * a start time, Tick advances the count that TimesTicked reports.
 */
using UnityEngine;

using NortaNix.RPG;

namespace NortaNix.Battle
{
	public class Debuff
	{
		DebuffType debufftype;
		DebuffChance debuffchance;
		DebuffDuration debuffduration;
		DebuffTick debufftick;
		
		UseableAbility _ability;
		
		
		public Debuff()
		{
			
		}
		
		public Debuff( UseableAbility ability)
		{
			_ability = ability;
			
		}
		
		
		public string[] XMLINFO
		{
			get
			{
				// Returns a single string that holds all four names separated by commas, not one
				// entry per name.
				return new string[] {"DebuffType,DebuffChance,DebuffDuration,DebuffTick"};
			}
		}

		public DebuffType DebuffType
		{
			get
			{
				return debufftype;	
			}
			set
			{
				if(value != debufftype)
				{
				  debufftype = value;	
				}
				else
				{
					return;	
				}
				
			  this.UseableAbility.EnergyCost = this.UseableAbility.CalculateEnergyCost();

			}
		}
		
		public DebuffChance DebuffChance
		{
			get
			{
				return debuffchance;	
				
			}
			set
			{
				if(value != debuffchance)
				{
				 debuffchance = value;	
				 
				}
				else
				{
					return;	
				}
				
				this.UseableAbility.EnergyCost = this.UseableAbility.CalculateEnergyCost();
				
			}
		}
		
		public DebuffDuration DebuffDuration
		{
			get
			{
				return debuffduration;	
			}
			set
			{
				if(value != debuffduration)
				{
				debuffduration = value;	
				}
				else
				{
					return;	
				}
				
				this.UseableAbility.EnergyCost = this.UseableAbility.CalculateEnergyCost();
				
			}
		}
		
		public DebuffTick DebuffTick
		{
			get
			{
				return debufftick;	
			}
			set
			{
				if(value != debufftick)
				{
				debufftick = value;
				}
				else
				{
					return;	
				}	
			this.UseableAbility.EnergyCost = this.UseableAbility.CalculateEnergyCost();

			}
		}
		
		float _expireTime;
		public float ExpireTime
		{
			get
			{
				return _expireTime;	
			}
			set
			{
				_expireTime = value;	
			}
		}
		
		int _timesTicked;
		float[] _tickTimes;
		
		/// <summary>
		/// Resets the tick count and fills a schedule of absolute times measured from startTime,
		/// with the duration and tick interval looked up in AbilityData.
		/// </summary>
		public void CalculateTickTimes(float startTime)
		{
			
			// One entry more than the ticks that fit in the duration, so TimesTicked still indexes
			// the array after the last tick. For example, 20 s over 8 s gives 2 ticks and 3 entries.
			int size = (int)(AbilityData.GetDebuffDurationInSeconds(this.DebuffDuration) / AbilityData.GetDebuffTickTime(this.DebuffTick)) + 1;
			_timesTicked = 0;
			
			_tickTimes = new float[size];

			for(int i = 0; i < _tickTimes.Length; i ++)
			{
				float tickT = 0.0f;
				
				// Both branches give startTime + (i + 1) * tick, so the entries are evenly spaced;
				// with start 10 and tick 8, three entries come to 18, 26 and 34.
				if(i == 0)
				{
					tickT = startTime + AbilityData.GetDebuffTickTime(this.DebuffTick);
				}
				else
				{
					tickT = startTime + (i + 1) * AbilityData.GetDebuffTickTime(this.DebuffTick);
				}
				
				_tickTimes[i] = tickT;	
			}
			
		}
		
		/// <summary>
		/// Advances the count by one and leaves the schedule unchanged.
		/// </summary>
		public void Tick()
		{
			_timesTicked ++;	
		}
		
		public int TimesTicked
		{
			get
			{
				return _timesTicked;	
			}
		}
		
		public float[] TickTimes
		{
			get
			{
				return _tickTimes;	
			}
		}



		public UseableAbility UseableAbility 
		{
			get
			{
				return _ability;	
			}
			set
			{
				if(_ability == null)
				{
					_ability = value;	
					
				}
			}
		}
		
		/// <summary>
		/// Uses the same lookup as the buff version: enum text for a known name, and an empty
		/// string otherwise.
		/// </summary>
		public string GetDebuffOptionByName(string option)
		{
			
			string optionvalue = string.Empty;
			
			switch(option)
			{
				case "DebuffType":
				optionvalue = DebuffType.ToString();	
				break;
				
				case "DebuffChance":
				optionvalue = DebuffChance.ToString();	
				break;
				
				case "DebuffDuration":
				optionvalue = DebuffDuration.ToString();	
				break;
				
				case "DebuffTick":
				optionvalue = DebuffTick.ToString();	
				break;
				
				default:
				
				break;	
			}
			
			return optionvalue;
			
		}
		
	}
}
