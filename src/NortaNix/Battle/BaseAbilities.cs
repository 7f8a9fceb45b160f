/*
 * Builds the four stock battle abilities as fresh UseableAbility objects on every call and returns
 * them in the order attack, defend, run, item. The values are assigned through the ability's own
 * setters, which reprice as they go, so each ability comes back with its energy cost already
 * computed.
 */
using UnityEngine;

using NortaNix;

namespace NortaNix.Battle
{
	public class BaseAbilities
	{
		UseableAbility _attack;
	
		UseableAbility _defend;
	
		UseableAbility _item;
	
		
		
		UseableAbility _run;
		
		public BaseAbilities()
		{
		}
		
		public virtual UseableAbility[] GetBaseAbilities()
		{	
			#region Attack
			_attack = new UseableAbility();
			
			_attack.abilityName ="Basic Attack";	
			_attack.DamageType = DamageType.NORMAL;	
			_attack.EffectType = EffectType.ATTACK;
			_attack.EnergyType = EnergyType.NONE;
			_attack.TargetType = TargetType.ENEMY;
			_attack.StatModifier = StatModifier.LOW;
			#endregion
			
			#region Item
			_item = new UseableAbility();	
			
			_item.abilityName = "Use Item";
			_item.DamageType = DamageType.NONE;
			_item.EffectType = EffectType.ITEM;
			_item.EnergyType = EnergyType.NONE;
			_item.TargetType = TargetType.SELF;
			_item.StatModifier = StatModifier.NONE;
			#endregion
			
			#region Run
			// Setting DamageType to NONE resets StatModifier to NONE, so LOW is assigned
			// afterwards to stick; with no damage, a LOW modifier and the whole enemy party the
			// cost comes to 0 + 5 + 15 = 20.
			_run = new UseableAbility();
			
			_run.abilityName = "Run";
			_run.DamageType = DamageType.NONE;
			_run.EffectType = EffectType.RUN;
			_run.EnergyType = EnergyType.NONE;
			_run.TargetType = TargetType.ENEMYPARTY;
			_run.StatModifier = StatModifier.LOW;
			#endregion
			
			#region Defend
			_defend = new UseableAbility();	
			
			_defend.abilityName = "Defend";
			_defend.DamageType = DamageType.NONE;
			_defend.EffectType = EffectType.DEFEND;
			_defend.EnergyType = EnergyType.NONE;
			_defend.TargetType = TargetType.SELF;
			_defend.StatModifier = StatModifier.NONE;
			#endregion
			
			UseableAbility[] ability = new UseableAbility[] {_attack,_defend, _run, _item};
			
			return ability;
		
	}
	}
}
