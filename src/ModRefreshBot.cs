/*
 * Releasing the mouse over this object calls the menu's RefreshMods.
 */
using UnityEngine;

public class ModRefreshBot : MonoBehaviour {

	public MainClass Ma;

	private void OnMouseUp(){
		Ma.menu.RefreshMods();
	}
}
