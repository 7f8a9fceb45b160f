/*
 * BattleController class; Controls the functionality for the Battlescreen.
 */
using UnityEngine;
using System.Collections.Generic;
using NortaNix.Battle;

public class BattleController : AnimatedGenericMenuController
{
	/// <summary>
	/// Generic abilities shown and used on page 0, indexed by slot 0 to 3. They are built in Awake,
	/// so they exist before Start or any button call.
	/// </summary>
	private UseableAbility[] baseAbilities;
	
	/// <summary>
	/// The label list is filled in Start in slot order, so position i here matches abilityIcon[i]
	/// and the ability slot that UpdateBattleGUI uses.
	/// </summary>
	private List<GUIText> abilitynames;
	public GUIText abilityName0;
	public GUIText abilityName1;
	public GUIText abilityName2;
	public GUIText abilityName3;

    public AbilityIconLoader abilityIconLoader;
	public GUITexture[] abilityIcon = new GUITexture[4];

	private void Awake()
	{
		baseAbilities = new BaseAbilities().GetBaseAbilities();
	}
	public void Start()
	{
		InitilizeOptions();
        // The loader is added as a new component in Start, replacing any value assigned to the
        // public field.
        abilityIconLoader = this.gameObject.AddComponent<AbilityIconLoader>();
		abilitynames = new List<GUIText>();
		abilitynames.Add(abilityName0);
		abilitynames.Add(abilityName1);
		abilitynames.Add(abilityName2);
		abilitynames.Add(abilityName3);
		this.WindowActivation(false);
	}
	/*
	 * Character Ability Selection Methods
	 * */
	public void Ability0()
	{
		Character selected = GameManager.Party().SelectedCharacter;
		// The selected character's page picks the source: page 0 uses baseAbilities[0], page 1
		// uses Abilities[0] and page 2 uses Abilities[4]. Any other page value does nothing.
		switch(selected.currentAbilityPage)
		{
		case (0) :
			{
                 UnityEngine.Debug.Log(selected.character.CharacterName + "Used: [" + baseAbilities[0].abilityName+"]");
                // Page 0 calls are not wrapped in try, so an exception from the base ability
                // reaches the caller.
                baseAbilities[0].Use(selected);
				break;
			}
		case (1) :
			{
                // The empty catch makes the button do nothing when the character has no ability in
                // that slot or the call throws.
                try
                {
                    selected.character.Abilities[0].Use(selected);
                }
                catch
                {
                }
				break;
			}
		case (2) :
			{
                try
                {
                    // Page 2 slot 0 maps to Abilities[4].
                    selected.character.Abilities[4].Use(selected);
                }
                catch
                {
                }
				break;
			}
		}
	}
	public void Ability1()
	{
		Character selected = GameManager.Party().SelectedCharacter;
		switch(selected.currentAbilityPage)
		{
		case (0) :
			{
				baseAbilities[1].Use(selected);
				break;
			}
		case (1) :
			{
                try
                {
                    selected.character.Abilities[1].Use(selected);
                }
                catch
                {
                }
				break;
			}
		case (2) :
			{
                try
                {
                    selected.character.Abilities[5].Use(selected);
                }
                catch
                {
                }
				break;
			}
		}
	}
	public void Ability2()
	{
		Character selected = GameManager.Party().SelectedCharacter;
		switch(selected.currentAbilityPage)
		{
		case (0) :
			{
				baseAbilities[2].Use(selected);
				break;
			}
		case (1) :
			{
                try
                {
                    selected.character.Abilities[2].Use(selected);
                }
                catch
                {
                }
				break;
			}
		case (2) :
			{
                try
                {
                    selected.character.Abilities[6].Use(selected);
                }
                catch
                {
                }
				break;
			}
		}
	}
	public void Ability3()
	{
		Character selected = GameManager.Party().SelectedCharacter;
		switch(selected.currentAbilityPage)
		{
		case (0) :
			{
				baseAbilities[3].Use(selected);
				break;
			}
		case (1) :
			{
                try
                {
                    // Slot 3 uses Abilities[3] on page 1 and Abilities[7] on page 2, as the labels do.
                    selected.character.Abilities[3].Use(selected);
                }
                catch
                {
                }
				break;
			}
		case (2) :
			{
                try
                {
                    selected.character.Abilities[7].Use(selected);
                }
                catch
                {
                }
				break;
			}
		}
	}
	/*
	 * Ability Pages
	 * */
	public void NextAbility()
	{
		try
		{
			int pageIndex;
			Character selected = GameManager.Party().SelectedCharacter;
			pageIndex = selected.currentAbilityPage;
			// Cycles forward through pages 0, 1 and 2 and wraps: 0 becomes 1, 1 becomes 2, and 2
			// becomes 0.
			if((pageIndex + 1) < 3)
			{
				++pageIndex;
			}
			else
			{
				pageIndex = 0;
			}
			GameManager.Party().SelectedCharacter.currentAbilityPage = pageIndex;
		}
		catch
		{
			UnityEngine.Debug.Log("Something Failed");
		}
		// Runs even when the page change failed. It needs a scene object named NextAbility with an
		// Interface3dButton, and the labels are then redrawn for the current page.
		Interface3dButton button = GameObject.Find("NextAbility").GetComponent<Interface3dButton>();
		button.StartCoroutine(button.FlashHeld());
		UpdateBattleGUI();
	}
	public void LastAbility()
	{
		try
		{
			int pageIndex;
			Character selected = GameManager.Party().SelectedCharacter;
			pageIndex = selected.currentAbilityPage;
			// Steps backward with wrap. Page 2 becomes 1 by the first branch, page 0 becomes 2
			// because 0 - 1 is below zero, and page 1 becomes 0 by the last branch.
			if(pageIndex - 1 > 0)
			{
				--pageIndex;
			}
			else
				if(pageIndex - 1 < 0)
			{
				pageIndex = 2;	
			}
			else
				if(pageIndex == 1)
			{
				pageIndex = 0;
			}
			GameManager.Party().SelectedCharacter.currentAbilityPage = pageIndex;
		}
		catch
		{
			UnityEngine.Debug.Log("Something Failed");
		}
		// Gives the same flash and refresh as NextAbility, using the object named LastAbility.
		Interface3dButton button = GameObject.Find("LastAbility").GetComponent<Interface3dButton>();
		button.StartCoroutine(button.FlashHeld());
		UpdateBattleGUI();
	}
	/* Character Methods */
	public void Character1()
	{
		// Picks party members by fixed position 0 to 3, then redraws the labels for that member's
		// current page.
		GameManager.Party().SelectedCharacter = GameManager.Party().GetPartyMembers[0];
		UpdateBattleGUI();
	}
	public void Character2()
	{
		GameManager.Party().SelectedCharacter = GameManager.Party().GetPartyMembers[1];
		UpdateBattleGUI();
	}
	public void Character3()
	{
		GameManager.Party().SelectedCharacter = GameManager.Party().GetPartyMembers[2];
		UpdateBattleGUI();
	}
	public void Character4()
	{
		GameManager.Party().SelectedCharacter = GameManager.Party().GetPartyMembers[3];
		UpdateBattleGUI();
	}
	/* Enemy Methods */
	public void Enemy1()
	{
		// Enemy selection also redraws the ability labels, which still follow the selected ally's
		// page.
		GameManager.EnemyParty().SelectedCharacter = GameManager.EnemyParty().GetPartyMembers[0];
		UpdateBattleGUI();
	}
	public void Enemy2()
	{
		GameManager.EnemyParty().SelectedCharacter = GameManager.EnemyParty().GetPartyMembers[1];
		UpdateBattleGUI();
	}
	public void Enemy3()
	{
		GameManager.EnemyParty().SelectedCharacter = GameManager.EnemyParty().GetPartyMembers[2];
		UpdateBattleGUI();
	}
	public void Enemy4()
	{
		GameManager.EnemyParty().SelectedCharacter = GameManager.EnemyParty().GetPartyMembers[3];
		UpdateBattleGUI();
	}
	public void UpdateBattleGUI()
	{
		try
		{
			// The whole refresh sits in one try, so with no selected character it only logs and
			// leaves the labels unchanged.
			switch (GameManager.Party().SelectedCharacter.currentAbilityPage)
			{
				case (0) :
				{
					int i = 0;
					foreach (GUIText text in abilitynames)
					{
						try
						{
							// i advances past a failed slot too, so only that label is blanked.
							abilityIcon[i].texture = abilityIconLoader.FindTexture( baseAbilities[i].abilityName );
							text.text = baseAbilities[i].abilityName;
						}
						catch
						{
							text.text = " ";
						}
						++i;
					}
					break;
				}
				case (1) :
				{
					int i = 0;
					foreach (GUIText text in abilitynames)
					{
						try
						{
							// Icons come from the loader's table, indexed by the selected member's
							// position and the slot. Names come from that member's Abilities at
							// the same slot, and a missing entry blanks only that label.
							abilityIcon[i].texture = abilityIconLoader.characterAbilitys[GameManager.Party().GetSelectedCharacterIndex, i];
							text.text = GameManager.Party().SelectedCharacter.character.Abilities[i].abilityName;
						}
						catch
						{
							text.text = " ";
						}
						++i;
						
					}
					break;
				}
				case (2) :
				{
						// i walks the four label and icon slots while index walks abilities 4 to
						// 7, so slot 0 shows Abilities[4] and slot 3 shows Abilities[7].
						int i = 0,
						    index = 4;
					foreach (GUIText text in abilitynames)
					{
							try
							{
								abilityIcon[i].texture = abilityIconLoader.characterAbilitys[GameManager.Party().GetSelectedCharacterIndex, index];
								text.text = GameManager.Party().SelectedCharacter.character.Abilities[index].abilityName;
							}
							catch
							{
								text.text = "  ";
							}
							++i;
							++index;
					}
					break;
				}
			}
		}
		catch
		{
			UnityEngine.Debug.Log("No Character Selected");
		}
	}
}
