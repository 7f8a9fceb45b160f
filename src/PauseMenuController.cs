using UnityEngine;

/// <summary>
/// Pause menu controller.
/// </summary>
public class PauseMenuController : AnimatedGenericMenuController {
    
    /// <summary>
    /// The options menu window.
    /// </summary>
    public GameObject optionsMenu = null;
    
    /// <summary>
    ///status window.
    /// </summary>
    public GameObject statusWindow = null;
    
    /// <summary>
    /// The help menu window.
    /// </summary>
    public GameObject helpMenu=null;
    
    void Start () 
    {
        InitilizeOptions();
        // Needs a scene object named exactly "MenuAnimationManager" and at least one entry in
        // menuAnimations and animationLocation. Otherwise Find returns null, or the index throws.
        GameObject.Find("MenuAnimationManager").GetComponent<MenuAnimationManager>().RegisterAnimation(this.menuAnimations[0],animationLocation[0]);
	}
	
    /// <summary>
    /// Loads the options from optionsmenu
    /// </summary>
    public void Options()
    {
        // The second argument is false for both Options and Status.
        LoadWindowFromPrefab(this.optionsMenu, false);
    }
    
    /// <summary>
    /// Loads the status from statusWindow
    /// </summary>
    public void Status()
    {
        LoadWindowFromPrefab(this.statusWindow, false);
    }
    
    public void Help()
    {
        LoadWindowFromPrefab(this.helpMenu, false);
    }
    public void Exit()
    {
        Application.Quit();
    }
}
