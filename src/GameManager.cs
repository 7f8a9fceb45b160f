using UnityEngine;
using NortaNix.RPG;
/* Designed to be the highest most Class that 
 * holds the world together. */
[System.Serializable]
/// <summary>
/// Game State information
/// </summary>
/// 
public class GameManager
{
    /// <summary>
    /// Game States
    /// </summary>
	public enum GameState{
		MainMenu, GameScreen, CombatScreen, CutScene, Pause, Rbrpgonline, None
	}

    private GenericMenuController _currentController = null;
    private GameState currentGameState = GameState.None;
    private GameState stateBeforePause = GameState.None;
    private GenericMenuController controllerBeforePause = null;
  
    private static GameManager instance;

    [SerializeField]
    private Party party;
    private Party enemyParty;

    /// <summary>
    /// The private constructor sets the static instance and creates both parties. Instance() is the
    /// only caller.
    /// </summary>
    private GameManager()
    {
        if (instance != null)
        {
            Debug.Log(" Game Manager Already Exists! ");
            return;
        }
        instance = this;
        Init();
    }

    /// <summary>
    /// Sets & Gets Game state
    /// </summary>
    /// <value>
    /// MainMenu,
    /// GameScreen,
    /// CutScene,
    /// Pause
    /// CombatScreen
    /// Rbrpgonline (unused)
    /// </value>
    public GameState GAMESTATE
    { 
		get{return currentGameState;} 
		set
		{
			// Assigning the current state again does nothing, so no side effects run twice. Leaving
			// the pause for another state resumes first, so time runs again.
			if(value != currentGameState)
			{
				if(IsGamePaused){ PauseUnpause(); }
				switch(value)
				{
		            case GameState.MainMenu: 
                                        GetSoundManager().PlayTitleTheme();
                                        _currentController = GetInputController().GetControllerByName(value.ToString());
                                        break;
		            case GameState.GameScreen: 
						Debug.Log("Give Control to Game Screen Controller");
		                break;
		            case GameState.CutScene:
                        Debug.Log(" Give Control to Cut Scene ");
                        break;
                                    
		            case GameState.Pause:
						// Pause routes through PauseUnpause, which sets currentGameState itself;
						// the assignment after the switch then sets Pause again.
						if(GameState.MainMenu != currentGameState ){ /* Pausing from the main menu throws NPE*/ PauseUnpause(); }
                        break; 
		            case GameState.CombatScreen:
						Debug.Log("We're Now In the Combat Screen");
                        break; 
		            case GameState.Rbrpgonline:
						Debug.Log("Loading Online Scene");
                        break;
		            default: 
						Debug.Log("GameState " + value.ToString() + " Not Registered "); 
		                break;
				}
				currentGameState = value;
			}
		}
	} 
	/// <summary>
	/// Pauses & Unpauses The Game
	/// </summary>
    public void PauseUnpause()
    {

        // Unpausing closes the windows opened from the pause menu, hides the pause menu and
        // restores the state and the controller that were active before the pause.
        if (IsGamePaused) 
		{ 
            GenericMenuController pauseMenu = GetInputController().pauseMenu;
            for (GenericMenuController window = _currentController; window != null && window != pauseMenu; window = window.Parent)
                Object.Destroy(window.gameObject);
            pauseMenu.WindowActivation(false);
            currentGameState = stateBeforePause;
            _currentController = controllerBeforePause;
            // Reads IsGamePaused after the state change, so the scale is 1 here and 0 in the
            // branch that pauses.
            Time.timeScale = (IsGamePaused ? 0 : 1);
		}
        else if(!IsGamePaused && GAMESTATE != GameState.MainMenu)
		{ 
			stateBeforePause = currentGameState;
			controllerBeforePause = _currentController;
			GameManager.OptionController = GetInputController().pauseMenu;
			GetInputController().pauseMenu.WindowActivation(true);
			currentGameState = GameState.Pause; 
			Time.timeScale = (IsGamePaused ? 0 : 1);
		}

        Debug.Log((IsGamePaused ? "Paused" : "Unpaused") + " at[" + Time.time + "]");	
    }
    /// <summary>
    /// Initilize Valriables and Such
    /// </summary>
	private void Init()
	{
		party = new Party();
		enemyParty = new Party();
	}

    /// <summary>
    /// Gets an instance Of The Game Manager
    /// </summary>
    /// <returns>
    /// new GameManager();
    /// </returns>
    public static GameManager Instance() 
	{
        // Lazily creates the single manager. Creating it from more than one thread at once is not
        // guarded.
        if (instance == null)
        {
            new GameManager();
        }
        return instance;
    }
    /// <summary>
    /// Gets The Player Party
    /// </summary>
    /// <returns>Party</returns>
    public static Party Party()
    {
        return GameManager.Instance().party;
    }
    /// <summary>
    /// Gets the Enemy Party
    /// </summary>
    /// <returns>Party</returns>
    public static Party EnemyParty()
    {
        return GameManager.Instance().enemyParty;
    }
    /// <summary>
    /// Giving and Taking Control away from Generic Menu Controllers
    /// </summary>
    /// <value>
    /// GenericMenuController
    /// </value>
    public static GenericMenuController OptionController
    {
        set
        {
            GameManager.Instance()._currentController = value;
            // A null controller takes control away and logs nothing.
            if (value != null) { Debug.Log(GameManager.Instance()._currentController.name); }
        }
        get
        {
            return GameManager.Instance()._currentController;
        }
    }
	/// <summary>
	/// Returns the Input Controller Object
	/// </summary>
	/// <returns>InputController</returns>
	public InputController GetInputController()
	{
		try
		{
			// Finds the InputManager by name on every call. A missing object throws here.
			return GameObject.Find("InputManager").GetComponent<InputController>();
		}
		catch(System.Exception ex)
		{
			throw ex;
		}
	}
	/// <summary>
	/// Returns The Sound Manager Object
	/// </summary>
	/// <returns>Sound Manager</returns>
	public SoundManager GetSoundManager()
	{
		return GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	/// <summary>
	/// Determines if the game is paused
	/// </summary>
	public bool IsGamePaused
    {
        get
        {
            if (GAMESTATE == GameState.Pause)
            {
                return true;
            }
            return false;
        }
    }
}
