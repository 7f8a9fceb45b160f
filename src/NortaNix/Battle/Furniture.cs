/*
 * Holds a furniture piece's name, paired lists of stats to raise and lower with their amounts, and
 * an optional ability, id and icon. Each stat list is stored as a copy of the arrays passed to its
 * setter, so later changes to the caller's arrays do not reach it.
 */
using UnityEngine;

using NortaNix;


namespace NortaNix.Battle
{	
		public class Furniture
		{
			public string _setPeiceName;	
			
			string[] _statsToIncrease;
			float[] _increaseAmount;
			
			string[] _statsToDecrease;
			float[] _decreaseAmount;
			
			UseableAbility _ability;
			int _abilityid;
			Texture2D _icon;
		
			
			public Furniture()
			{
				_setPeiceName = "Blank Furniture";
			}
			
			public void SetStatsToIncrease(string[] stats, float[] amt)
			{
			
				// Accepts at most four stats, and only when every stat has an amount; any other
				// input is ignored and the previous lists stay in place.
				if(stats.Length < 5 && amt.Length < 5 && stats.Length == amt.Length)
				{
					string[] s = new string[stats.Length];
					float[] a = new float[s.Length];
					
					for(int i = 0; i < stats.Length; i ++)
					{
						s.SetValue(stats[i], i);
						a.SetValue(amt[i], i);
					}
				
				_statsToIncrease = s;
				_increaseAmount = a;
				}
				
			}
			
			public void SetStatsToDecrease(string[] stats, float[] amt)
			{
			
				// Follows the same four-entry, equal-length rule as the increase list.
				if(stats.Length < 5 && amt.Length < 5 && stats.Length == amt.Length)
				{
					string[] s = new string[stats.Length];
					float[] a = new float[s.Length];
					
					for(int i = 0; i < stats.Length; i ++)
					{
						s.SetValue(stats[i], i);
						a.SetValue(amt[i], i);
					}
					
				_statsToDecrease = s;
				_decreaseAmount = a;
				}
				
			}
			
			public string[] GetIncreasedStat
			{
				get
				{
					return _statsToIncrease;
				}	
			}
			
			public float[] GetIncreaseAmount
			{
				get
				{
					return _increaseAmount;
				}	
			}
			
			public string[] GetDecreasedStat
			{
				get
				{
					return _statsToDecrease;
				}	
			}
			
			
			public float[] GetDecreasedAmount
			{
				get
				{
					return _decreaseAmount;
				}	
			}
			
			public UseableAbility Ability
			{
				get
				{
					return _ability;	
				}
				set
				{
					// A null assignment is ignored, so once set the ability can be replaced but
					// not cleared.
					if(value != null)
					{
					_ability = value;
					}
				}
			}
			
			public int AbilityID
			{
				get
				{
					return _abilityid;	
				}
				set
				{
					_abilityid = value;
				}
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
