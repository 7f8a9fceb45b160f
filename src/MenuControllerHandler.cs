/*
 * Holds references to the active menu controller and the previous one.
 */
using UnityEngine;


public class MenuControllerHandler : MonoBehaviour {

    public GenericMenuController currentMenu;
    public GenericMenuController lastMenu;
}
