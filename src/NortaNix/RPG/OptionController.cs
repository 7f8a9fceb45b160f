/*
 * Tracks which option in an ordered list is selected, moving forward or backward with wraparound
 * and keeping each option's Selected flag in step. The index starts at -1, meaning nothing is
 * selected, and Unity serializes only the list.
 */
using UnityEngine;

namespace NortaNix.RPG
{
	[System.Serializable]
	public class OptionController
	{
		[SerializeField]
		System.Collections.Generic.List<Option> options = new System.Collections.Generic.List<Option> ();
		
		int currentOption = -1;
		
		public void NextOption ()
		{
			// From -1 the first call selects option 0; past the last option it wraps back to 0.
			if (currentOption + 1 < options.Count) {
				if (currentOption != -1) {
					options [currentOption].Selected = false;
				}
				currentOption++;
						
			} else if (currentOption + 1 >= options.Count) {
				options [currentOption].Selected = false;
				currentOption = 0;
			}
			options [currentOption].Selected = true;
		}
		
		public void PreviousOption ()
		{
			if (currentOption - 1 >= 0) {
				if (currentOption != -1) {
					options [currentOption].Selected = false;
					currentOption--;
					options [currentOption].Selected = true;
				} else {
					currentOption = options.Count - 1;
					options [currentOption].Selected = true;	
				}
				
			} else if (currentOption - 1 < 0) {
				// This branch is reached from -1 or from option 0, and either way the last option
				// becomes selected.
				if (currentOption != -1) {
					options [currentOption].Selected = false;	
				}
				currentOption = options.Count - 1;
				options [currentOption].Selected = true;
			}
		}
		
		public Option[] GetOption {
			get {
				return options.ToArray ();
			}	
		}
		
		public void AddOption (Option o)
		{
			options.Add (o);	
		}
		
		public int CurrentOption {
			get {
				return currentOption;	
			}	
		}
	}
}
