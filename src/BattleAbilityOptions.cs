/*
 * Forwards next and previous ability page requests to the BattleController on this same game
 * object.
 */
using UnityEngine;

public class BattleAbilityOptions : GenericMenuController {
	private void Start()
	{
		InitilizeOptions();
	}
	public void NextAbility()
	{
		this.gameObject.GetComponent<BattleController>().NextAbility();
	}
	public void LastAbility()
	{
		this.gameObject.GetComponent<BattleController>().LastAbility();
	}
}
