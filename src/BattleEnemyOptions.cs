using UnityEngine;
/// <summary>
/// Battle Enemy options.
/// 
/// Temporary Class to select enemies before we get CombatUI up
/// </summary>
public class BattleEnemyOptions : GenericMenuController 
{
	// Use this for initialization
	void Start () 
    {
        // Builds the option list from the base menu controller before any Enemy method can be
        // picked.
        InitilizeOptions();
	}
	
	// Update is called once per frame
	void Update () 
    {
	  
	}
    /// <summary>
    /// Each option forwards to the BattleController on this same GameObject; without that component
    /// the call throws.
    /// </summary>
    public void Enemy1()
    {
        gameObject.GetComponent<BattleController>().Enemy1();
    }

    public void Enemy2()
    {
        gameObject.GetComponent<BattleController>().Enemy2();
    }
    public void Enemy3()
    {
        gameObject.GetComponent<BattleController>().Enemy3();
    }
    public void Enemy4()
    {
        gameObject.GetComponent<BattleController>().Enemy4();
    }
}
