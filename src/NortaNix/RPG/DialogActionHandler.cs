/*
 * Parses script lines of the form speaker:text into DialogAction values and steps through them in
 * order, wrapping to the first after the last.
 */
using UnityEngine;

namespace NortaNix.RPG
{
	public struct DialogAction
	{
		string _dialog;
		string _sayer;
	
		public string text
		{
			get
			{		
				return _dialog;	
			}
			
			set
			{
				// Each line needs a colon: the text before the first colon becomes the sayer, and
				// the part up to any second colon becomes the dialog, so "Guard:Halt" gives sayer
				// Guard and text Halt.
				string[] details = value.Split(':');
				_sayer = details[0];
				_dialog = details[1];
			}
		}
		
		public string sayer
		{
			get
			{
				return _sayer;
			}
		}
	}
	
	public class DialogActionHandler
	{
		
		DialogAction[] _actions;
		int _currentAction;
		
		
		public DialogActionHandler(string[] script)
		{
			_actions = new DialogAction[script.Length];
			
			for(int i = 0; i < script.Length; i ++)
			{
				DialogAction d = new DialogAction();
				d.text = script[i];
				
				_actions[i] = d;
			}
		}
		
		// Returns an Action give the index value
		public DialogAction this[int i]
		{
			get
			{
				// An index out of range gives a default action whose text and sayer are null.
				if( i < 0 || _actions.Length <= i)
				{
					return new DialogAction();	
				}
				else
				{
					return _actions[i];
				}
			}
		}
		
		// Returns the next Action in the DialogAction Array
		public DialogAction NextAction
		{
			get
			{
				// With three actions and the current one at 2, this returns action 0 and resets
				// the position to 0.
				int nextaction = _currentAction + 1;
				if(nextaction >= _actions.Length)
				{
					_currentAction = 0;
					nextaction = 0;
					return _actions[0];
				}
				
				else
				{
					_currentAction ++;
					return _actions[nextaction];
				}
			}
			
		}
		
		// Returns the current Action
		public DialogAction CurrentAction
		{
			get
			{
				return _actions[_currentAction];
			}
		}
		
	}

}
