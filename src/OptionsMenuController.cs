using UnityEngine;

/// <summary>
/// Options menu controller.
/// </summary>
public class OptionsMenuController : GenericMenuController {
    
    /// <summary>
    /// The keybinding menu window.
    /// </summary>
    public GameObject keybindingMenu = null;
    
    /// <summary>
    /// The audio menu window.
    /// </summary>
    public GameObject audioMenu = null;
    
    /// <summary>
    /// Initializes the options.
    /// </summary>
    void Start () 
    {
        InitilizeOptions();
    }
    /// <summary>
    /// None Method holder for windows with no action required.
    /// </summary>
    public void None()
    {
        Debug.Log("none [ options]");
    }
    
    /// <summary>
    /// Video Method holder for windows with no action required.
    /// </summary>
    public void Video()
    {
        Debug.Log("None [ video] ");
    }
    
    /// <summary>
    /// Loads the audio window.
    /// </summary>
    public void Audio()
    {
        // Each call makes a new copy of the audio prefab, so calling it again opens another window
        // rather than reusing the first.
        GameObject audioMenu = Instantiate(this.audioMenu, this.audioMenu.transform.position, Quaternion.identity) as GameObject;
        audioMenu.SetActive(true);
        
        GenericMenuController audioMenuController = audioMenu.GetComponent<GenericMenuController>();
            
        audioMenuController.Parent = this;
            
        // GetComponentInChildren<Transform> returns the root's own Transform, and enumerating a
        // Transform visits only its direct children. So only the first level of children is moved,
        // unlike the walk in Keybindings.
        foreach(Transform element in (audioMenu.transform.GetComponentInChildren<Transform>()) )
        {
            Vector3 vector = element.localPosition;
            // Adds one unit to each local z, which offsets every child from its parent by the same
            // amount; the Keybindings walk does this too.
            vector.z++;
            element.localPosition = vector;
        }
            
        // Deactivates this window only after the child's Parent is set, so the child can hand
        // control back through RevertToParent.
        WindowActivation(false);
            
        GameManager.OptionController = audioMenu.GetComponent<GenericMenuController>();
    }
    
    /// <summary>
    /// Loads the options in the keybindings window.
    /// </summary>
    public void Keybindings()
    {
        GameObject keyBindings = Instantiate(keybindingMenu, keybindingMenu.transform.position, Quaternion.identity) as GameObject;
        keyBindings.SetActive(true);
            
        GenericMenuController keyMenuController = keyBindings.GetComponent<GenericMenuController>();
            
        keyMenuController.Parent = this;

        // GetComponentsInChildren includes the root and every descendant. Each one gets z + 1 in
        // local space, so nested children end up shifted by more than one unit in world space.
        foreach (Transform element in (keyBindings.transform.GetComponentsInChildren<Transform>()))
        {
            Vector3 vector = element.localPosition;
            vector.z++;
            element.localPosition = vector;
        }

        WindowActivation(false);
            
        GameManager.OptionController = keyBindings.GetComponent<GenericMenuController>();
    }
    
    /// <summary>
    /// Method of text speed selection.
    /// </summary>
    public void TextSpeed()
    {
        Debug.Log("TextSPeed");
    }
    
    /// <summary>
    /// Method for resolution selection.
    /// </summary>
    public void Resolution()
    {
        Debug.Log("Resolution");
    }
    
    /// <summary>
    /// Method for closing window.
    /// </summary>
    public void Close()
    {
        // RevertToParent is called first and its result closes this object, so this window is
        // always removed after control goes back.
        RevertToParent().CloseWindow(this.gameObject);
    }
}
