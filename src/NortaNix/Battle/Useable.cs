/*
 * Base for usable things: by default, using does nothing and costs zero energy.
 */
using UnityEngine;

using NortaNix.Battle;


namespace NortaNix.Battle
{
	public class Useable
	{
		public Useable()
		{
			
		}
		
		public virtual void Use(Character c)
		{
			
			
		}


		public virtual int CalculateEnergyCost()
		{
			
			return 0;
		}
	
	}
	
}
