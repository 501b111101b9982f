/*
 * A click calls the menu's UploadMod with the flag true.
 */
using UnityEngine;

public class ModSubmitEditButton : MonoBehaviour {

	public MainClass Ma;
	
	private void OnMouseDown(){
		Ma.menu.UploadMod(true);
	}
}
