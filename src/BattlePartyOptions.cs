using UnityEngine;
/// <summary>
/// Battle Character options.
/// 
/// Temporary Class to select characters before we get CombatUI up
/// </summary>
public class BattlePartyOptions : GenericMenuController 
{

	// Use this for initialization
	void Start () {
        // Builds the option list from the base menu controller before any Character method can be
        // picked.
        InitilizeOptions();
	}
	
	// Update is called once per frame
	void Update () {
	  
	}
    /// <summary>
    /// Forwards to the BattleController on this GameObject, which must exist or the call throws.
    /// </summary>
    public void Character1()
    {
        gameObject.GetComponent<BattleController>().Character1();
    }

    public void Character2()
    {
        gameObject.GetComponent<BattleController>().Character2();
    }
    public void Character3()
    {
        gameObject.GetComponent<BattleController>().Character3();
    }
    public void Character4()
    {
        gameObject.GetComponent<BattleController>().Character4();
    }
}
