/*
 * Holds one extra effect of an ability and reprices that ability whenever the effect actually
 * changes, by writing CalculateEnergyCost back into its EnergyCost, so the ability must be
 * attached before the effect is set.
 */
using UnityEngine;

namespace NortaNix.Battle
{
	public class AbilityEffect
	{
		Effect _effect = Effect.NONE;
		
		UseableAbility _ability;
		
		
		public AbilityEffect()
		{
			
		}
		
		public AbilityEffect(UseableAbility ability)
		{ 
		 _ability = ability;
		}

		

		public Effect Effect
		{
			get
			{
				return _effect;	
			}
			set
			{
				if(value != _effect)
				{
					_effect = value;	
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
		
		public string GetEffectOptionByName(string option)
		{
			
			string optionvalue = string.Empty;
			
			switch(option)
			{
				case "Effect":
				optionvalue = Effect.ToString();	
				break;
				
				
				default:
				
				break;	
			}
			
			return optionvalue;
		}
	}
}
