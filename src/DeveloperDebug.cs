/*
 * Developer overlay that shows party counts, the selected character, BattleHelper's
 * selectingTarget flag and optional HP lists, and runs commands typed into an on-screen text
 * field. Update refreshes the cached counts and the selected name, swallowing errors when the
 * parties or a selection are missing. It also fires the typed command on the C and V key
 * combination. OnGUI draws the labels and writes the edited text back into command, which
 * FireCommand then matches.
 */
using UnityEngine;
using NortaNix.RPG;
using NortaNix.Battle;

public class DeveloperDebug : MonoBehaviour
{
    private string GameState = "none";
	
	private string _musicVolume = "100";
	private string _effectVolume = "100";
	private string _currentSong = "No song";
	private string _inputType = "None";
			
	private string _selectedCharacterParty = "None";
	public int _playerPartyCount = 0;
	public int _enemyPartyCount = 0;

	public bool showPlayerCharacterHP = false;
	public bool showEnemyPlayerCharactersHP = false;
	
	string command = "new Command";
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(GameManager.Instance() != null)
		{
			try
			{
				// The counts are cached here so that OnGUI only reads ints for them.
				_playerPartyCount = GameManager.Party().GetPartyMembers.Length;
				_enemyPartyCount = GameManager.EnemyParty().GetPartyMembers.Length;
			}
			catch{}
			
		}
        
        // The command runs when C or V is let go while the other is held or let go in the same
        // frame.
        if(Input.GetKeyUp(KeyCode.C) && (Input.GetKey(KeyCode.V) || Input.GetKeyUp(KeyCode.V)) || Input.GetKeyUp(KeyCode.V) && Input.GetKey(KeyCode.C))
		{
			Debug.Log("..... Firing Command.....");
			Debug.Log(command);
			FireCommand(command);
		}
		
		try
		{
			// With no selection the exception skips the assignment, so the previous name stays
			// shown.
			_selectedCharacterParty = GameManager.Party().SelectedCharacter.character.CharacterName;
		}
		catch{}
	}
	#region DeveloperCommands
	/// <summary>
	/// Matches the whole text exactly and case-sensitively, and any other text does nothing. Every
	/// command acts only on the player party.
	/// </summary>
	void FireCommand(string command)
	{

		switch(command)
		{
			case "Abilities":
							foreach(Character c in GameManager.Party().GetPartyMembers)
							{
								foreach(UseableAbility ua in c.character.Abilities)
								{
									// A null entry in the ability array throws when its name is
									// read, and the catch logs it instead.
									try
									{

										Debug.Log(ua.abilityName);
									}
									catch
									{
										Debug.Log("Null ability");
									}
								}
							}
						break;
			
			case "Power Overwhelming":
                         	foreach(Character c in GameManager.Party().GetPartyMembers)
                        	{
                            	// This goes through the CurrentEnergy setter, so the value is
                            	// clamped to MAXENERGY.
                            	c.CurrentEnergy = c.character.CharacterStats.MAXENERGY;
                        	}
                        break;			
			case "Give Me Strength":
									 foreach(Character c in GameManager.Party().GetPartyMembers)
									{
										 c.character.CharacterStats.MIGHT = 500;
									}
						 break;			
			case "Over 9000":
									foreach(Character c in GameManager.Party().GetPartyMembers)
								   {
										c.character.CharacterStats.ACUMEN = 9000;
								   }
						break;
		}
	}
	#endregion
	void OnGUI()
	{
        GUILayout.Label("GameState:[" + GameState + "]");
        GUILayout.Label("Music(Current Song):[" + _currentSong + "]");
		GUILayout.Label("Music Volume:" + _musicVolume.ToString());
		GUILayout.Label("Effect Volume:" + _effectVolume.ToString());
		GUILayout.Label("Input (Control Type):[" + _inputType + "]");
		
		GUILayout.Label("Player Party count: [" + _playerPartyCount.ToString() + "]");
		GUILayout.Label("Enemy Party Count:" + _enemyPartyCount.ToString() + "]");
	
		GUILayout.Label("Selected Player Character [" + _selectedCharacterParty + "]");

        // Finds the BattleHelper object by name on every OnGUI call; the overlay throws if no
        // object with that name exists.
        GUILayout.Label("SELECTING TARGET:" + GameObject.Find("BattleHelper").GetComponent<BattleHelper>().selectingTarget.ToString());
        // Caps the typed command at 22 characters; the longest command matched, Power
        // Overwhelming, has 18.
        command = GUILayout.TextField(command, 22);
        if (showPlayerCharacterHP)
        {
            foreach (Character c in GameManager.Party().GetPartyMembers)
            {
                GUILayout.Label(c.character.CharacterName + " hp is:[" + c.CurrentHealth + "]");
            }
        }
        if (showEnemyPlayerCharactersHP)
        {
            foreach (Character c in GameManager.EnemyParty().GetPartyMembers)
            {
                GUILayout.Label(c.character.CharacterName + " hp is:[" + c.CurrentHealth + "]");
            }
        }
	}


}
