/*
 * Builds a list of character names for selection, with "None" at index 0 and each name read
 * through CharactersXML after it.
 */
using MeldaNorXML;

namespace NortaNix.RPG
{
	/// <summary>
	/// Static character data.
	/// </summary>
	[System.Serializable]
	public static class CharacterData
	{
	    public static string[] GetCharacterNames()
	    {
	        CharactersXML charXML = new CharactersXML();
	
	        // The array is one longer than the character total to hold the "None" slot; for
	        // example, 3 characters give a length of 4.
	        string[] temp = new string[charXML.GetTotalCharacters()+1];
	        
	        temp.SetValue("None", 0);
	        
	        int i = 1;
	        foreach(string s in charXML.GetCharacterNames)
	        {
	            temp.SetValue(s, i);
	            i++;
	        }
	        return temp;
	    }
	}
}
