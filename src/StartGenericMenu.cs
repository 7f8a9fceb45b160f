/*
 * At start, forces the attached GenericMenuController to initialize, logging a UnityException if
 * one is thrown.
 */
using UnityEngine;

public class StartGenericMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
        try
        {
            gameObject.GetComponent<GenericMenuController>().ForceInitilize();
        }
        catch (UnityException e)
        {
            Debug.Log(e.ToString());
        }

    }
}
