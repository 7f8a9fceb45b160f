using UnityEngine;
using System.Collections.Generic;
using NortaNix.RPG;

/// <summary>
/// Status window controller.
/// </summary>
public class StatusWindowController : GenericMenuController {
    
    /// <summary>
    /// The pw.
    /// </summary>
    public PixelWalker pw;
    
    /// <summary>
    /// The window elements.
    /// </summary>
    private List<GameObject> _windowElements;
    
    /// <summary>
    /// The is active.
    /// </summary>
    public bool isActive = true;
    
	/// <summary>
    /// Initializes the options and collects the status window elements.
	/// </summary>
	void Start () 
    {
        InitilizeOptions();
        
        //Iterate through all objects with the Tag "StatusWindow" and set their active state//
        _windowElements = new List<GameObject>();
        // Only tagged objects that are active when Start runs are found. Elements are collected
        // once, so windows added later are never tracked.
        foreach (GameObject element in GameObject.FindGameObjectsWithTag("StatusWindow"))
        {
            element.SetActive(isActive);
            _windowElements.Add(element);
        }
        ToggleStatusWindow(isActive);
    }
    
    #region Character Slot Selection
    /// <summary>
    /// Sets the first character in the party to be displayed in the status window.
    /// </summary>
    public void CharacterSlot1()
    {
        try
        {
            // The catch hides every exception, not only an out-of-range slot. A null party or a
            // null character also just logs this message.
            SetPixelWalker(GameManager.Party().GetPartyMembers[0].character);
        }
        catch
        {
            Debug.Log("No Character at character slot [0]");
        }
    }
    
    /// <summary>
    /// Sets the second character in the party to be displayed in the status window.
    /// </summary>
    public void CharacterSlot2()
    {
        try
        {
            SetPixelWalker(GameManager.Party().GetPartyMembers[1].character);
        }
        catch
        {
            Debug.Log("No Character at character slot [1]");
        }
    }
    
    /// <summary>
    /// Sets the third character in the party to be displayed in the status window.
    /// </summary>
    public void CharacterSlot3()
    {
        try
        {
            SetPixelWalker(GameManager.Party().GetPartyMembers[2].character);
        }
        catch
        {
            Debug.Log("No Character at character slot [2]");
        }
    }
    
    /// <summary>
    /// Sets the fourth character in the party to be displayed in the status window.
    /// </summary>
    public void CharacterSlot4()
    {
        try
        {
            SetPixelWalker(GameManager.Party().GetPartyMembers[3].character);
        }
        catch
        {
            Debug.Log("No Character at character slot [3]");
        }
    }
    #endregion
    
    #region Helper Methods
    /// <summary>
    /// Toogles the status winow and displays the first character in the party
    /// </summary>
    /// <param name='s'> Decides if the status window will be active or not </param>
    private void ToggleStatusWindow(bool s)
    {
        if (pw == null)
        {
            // Throws if the party is empty, because this line sits outside any try block.
            pw = GameManager.Party().GetPartyMembers[0].character;
        }

        GameObject windowObj = null;
        GameObject charObj   = null;
        GameObject statObj   = null;
        
        
        //Iterate through all objects in window elements and adjust their active status//
        foreach (GameObject element in this._windowElements)
        {
            element.SetActive(s);
            // The first match for each name wins. These locals are not used afterwards, since
            // UpdateStatusCharacter searches again.
            if ((windowObj == null && element.name == "AbilitiesWindow"))
            {
                windowObj = element;
            }
            if(charObj == null     && element.name == "CharacterWindow")
            {
                charObj = element;
            }
            if (statObj == null && element.name == "StatWindow")
            {
                statObj = element;
            }
        }
        UpdateStatusCharacter();
    }
    
    /// <summary>
    /// Sets the pixelwalker.
    /// </summary>
    /// <param name='pixelwalker'> A pixelwalker passed in from a party member </param>
    private void SetPixelWalker(PixelWalker pixelwalker)
    {
        // Picking the character already shown skips the refresh, so stat changes made since then
        // stay hidden until another slot is chosen.
        if (pw != pixelwalker)
        {
            pw = pixelwalker;
            UpdateStatusCharacter();
        }
    }
    
    /// <summary>
    /// Updates the status character.
    /// </summary>
    private void UpdateStatusCharacter()
    {
        GameObject windowObj = null;
        GameObject charObj   = null;
        GameObject statObj   = null;
        
        
        //Iterate through all objects in window elements and find the sub windows//
        foreach (GameObject element in this._windowElements)
        {
            if ((windowObj == null && element.name == "AbilitiesWindow"))
            {
                windowObj = element;
            }
            if(charObj == null     && element.name == "CharacterWindow")
            {
                charObj = element;
            }
            if (statObj == null && element.name == "StatWindow")
            {
                statObj = element;
            }
        }
        try
        {
	        // Ability labels are numbered 1 to 8 and map to indexes 0 to 7. For example, label
	        // "Ability3" shows pw.Abilities[2].
	        for (int i = 1; i < 9; i++)
	        {
	            //Set abilities names//
	            try
	            {
	                windowObj.transform.Find("Ability" + i).GetComponent<GUIText>().text = pw.Abilities[i-1].abilityName;
	            }
	            catch
	            {
	                // An ability missing at this index, or a null entry, shows "Empty". If the
	                // label itself is missing this throws again and leaves the outer try.
	                windowObj.transform.Find("Ability" + i).GetComponent<GUIText>().text = "Empty";
	            }
	        }
	
	        //Set character window//
	        charObj.transform.Find("CharacterName").GetComponent<GUIText>().text = pw.CharacterName;
	        charObj.transform.Find("Level").GetComponent<GUIText>().text = "Lv." + pw.LevelProgress.Currentlevel;
	
	        //Apply stats and data from the character's stat object//
	        for (int i = 0; i < statObj.transform.childCount; i++)
	        {
	            // Stat labels are matched by child order to StatData.GetStatNames. If there are
	            // more children than the 12 names, indexing throws, and the outer catch then logs
	            // "NO PW".
	            statObj.transform.GetChild(i).GetComponent<GUIText>().text = pw.CharacterStats.GetStatByName(NortaNix.RPG.StatData.GetStatNames[i]).ToString();
	        }
		}
		catch
		{
			// Any failure above lands here, so the log can appear even when pw is set.
			Debug.Log("NO PW");
		}
    }
    #endregion
}
