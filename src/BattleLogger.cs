using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty.
/// </summary>
public class BattleLogger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
