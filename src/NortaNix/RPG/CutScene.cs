/*
 * Keeps an ordered list of cutscene event kinds, created on first use; only dialog events can be
 * appended one at a time.
 */
using UnityEngine;

namespace NortaNix.RPG
{
	public class CutScene
	{
		public enum CutSceneEvent
		{
			DIALOG,
			MOVEMENT,
			TIMEDELAY,
			ANIMATION	
		}
		
		System.Collections.Generic.List<CutSceneEvent> cutsceneevents;
		
		public void AddDialog()
		{	
			if(cutsceneevents == null)
				cutsceneevents = new System.Collections.Generic.List<CutSceneEvent>();
			cutsceneevents.Add(CutSceneEvent.DIALOG);
		}
		
		public CutSceneEvent[] CutSceneEvents
		{
			get
			{	
				// With no events set, returns an empty array.
				try
				{
					if(cutsceneevents != null)
					return cutsceneevents.ToArray();
				}
				catch
				{
					
				}
				return new CutSceneEvent[0];
			}
			
			set
			{
				// Copies the given events only while no list exists yet, so an assignment after
				// AddDialog or after an earlier assignment is ignored.
				try
				{
					if(cutsceneevents == null)
					{
						cutsceneevents = new System.Collections.Generic.List<CutSceneEvent>();
				
						foreach(CutSceneEvent c in value)
						{
							cutsceneevents.Add (c);	
						}
					}
				}
				catch
				{
				}
				
			}
		}
	}
}
