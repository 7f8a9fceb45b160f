/*
 * Builds a list of furniture names for selection, with "None" at index 0 and each name read
 * through FurnitureXML after it.
 */
using MeldaNorXML;

namespace NortaNix.RPG
{
	/// <summary>
	/// Static furniture data.
	/// </summary>
	[System.Serializable]
	public static class FurnitureData
	{
	    public static string[] GetFurnitureNames()
	    {
	        FurnitureXML furnitureXML = new FurnitureXML();
	        // The array is one longer than the furniture total to hold the "None" slot; for
	        // example, 5 pieces give a length of 6.
	        string[] temp = new string[furnitureXML.GetTotalFurniture()+1];
	        
	        temp.SetValue("None", 0);
	        int i = 1;
	        
	        foreach(string s in furnitureXML.GetFurnitureNames)
	        {
				temp.SetValue(s,i);
				i++;
			}
	        return temp;
	
	    }
	}
}
