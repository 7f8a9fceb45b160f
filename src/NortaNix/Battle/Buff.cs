/*
 * Describes a buff that an ability grants: its type, strength and duration, plus an expiry time.
 * Changing any of the three kinds through its property reprices the owning ability at once, so the
 * ability must be attached first. Setting a value equal to the current one skips the repricing.
 */
using UnityEngine;

namespace NortaNix.Battle
{
	public class Buff
	{
		BuffType bufftype = BuffType.NONE;
		BuffStrength buffstrength = BuffStrength.NONE;
		BuffDuration buffduration = BuffDuration.NONE;
		
		UseableAbility _ability;

		float expireTime;
		
		public Buff()
		{}
		
		public Buff(UseableAbility ability)
		{
		 _ability = ability;	
		}
		
		public BuffType BuffType
		{
			get 
			{
				return bufftype;	
			}
			
			set
			{
				if(value != bufftype)
				{
					bufftype = value;	
				}
				else
				{
					return;	
				}
				
				_ability.EnergyCost = _ability.CalculateEnergyCost();
			}
		}
		
		public BuffStrength BuffStrength
		{
			get
			{
				return buffstrength;	
			}
			set
			{
				if(value != buffstrength)
				{
					buffstrength = value;	
				}
				else
				{
					return;	
				}
				
				_ability.EnergyCost = _ability.CalculateEnergyCost();
			}
		}
		
		public BuffDuration BuffDuration
		{
			get
			{
				return buffduration;	
			}
			set
			{
				if(value != buffduration)
				{
					buffduration = value;	
				}
				else
				{
					return;	
				}
				
				_ability.EnergyCost = _ability.CalculateEnergyCost();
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
				// Attaches only once; while an ability is held, new values are ignored.
				if(_ability == null)
				{
					_ability = value;	
					
				}
			}
		}
		
		/// <summary>
		/// Returns the enum text of the named kind, or an empty string for any other name; names
		/// match case-sensitively.
		/// </summary>
		public string GetbuffOptionByName(string option)
		{
			
			string optionvalue = string.Empty;
			
			switch(option)
			{
				case "BuffType":
				optionvalue = BuffType.ToString();	
				break;
				
				case "BuffStrength":
				optionvalue = BuffStrength.ToString();	
				break;
				
				case "BuffDuration":
				optionvalue = BuffDuration.ToString();	
				break;
				
				
				default:
				
				break;	
			}
			
			return optionvalue;
			
		    
		}
		
		public float ExpireTime
		{
			get
			{
				return expireTime;	
			}
			set
			{
				expireTime = value;	
			}
		}
	}
}
