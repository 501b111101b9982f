/*
 * A click calls the menu's UploadMod with the flag false.
 */
using UnityEngine;

public class ModSubmitButton : MonoBehaviour {

	public MainClass Ma;
	
	private void OnMouseDown(){
		Ma.menu.UploadMod(false);
	}
}
