/*
 * Holds party members in insertion order, duplicates included, and a selected character; Unity
 * serializes the selected character but not the member list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NortaNix.RPG
{
	[System.Serializable]
	public class Party
	{
		[SerializeField]
		private Character _selectedCharacter;
	
		private List<Character> _members = new List<Character>();
	
		public void AddPartyMember(Character p)
		{
			_members.Add(p);
		}
		
		public void RemovePartyMember(Character p)
		{
			_members.Remove(p);
		}
		
		public Character[] GetPartyMembers
		{
			get
			{
				return _members.ToArray();
			}
		
		}
		
		public Character SelectedCharacter
		{
			get
			{
				return _selectedCharacter;
			}
			set
			{
				_selectedCharacter = value;
			}
		}
		
		public int GetSelectedCharacterIndex
		{
			get
			{
				int index = -1;
				
				try
				{
					index = 0;
					
					// Returns -1 when no member matches the selected name.
					foreach(Character c in GetPartyMembers )
					{
						// Matches by character name, not by reference, so the first member sharing
						// the selected name wins; a null selection throws, and the catch returns
						// -1.
						if(c.character.CharacterName == _selectedCharacter.character.CharacterName)
						{
							return index;
							
						}
						index++;

					}
					index = -1;
					
				}
				catch
				{
					index = -1;
					
				}
				return index;
			}
		}
		
		public bool PartyMemberExists(Character c)
		{
			// Contains compares by equality, unlike the name match above.
			return _members.Contains(c);
		}
	}
}
