/*
 * Clicking this object's collider asks the menu to run DoBegin.
 */
using UnityEngine;

public class MenuBeginButton : MonoBehaviour {

	public MainClass Ma;

	private void OnMouseDown(){
		Ma.menu.DoBegin();
	}

	public MenuBeginButton(){
	}
}
