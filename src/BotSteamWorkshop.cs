/*
 * Opens the Steam Workshop through Ma.STEAM when this object is clicked.
 */
using UnityEngine;

public class BotSteamWorkshop : MonoBehaviour {

	public MainClass Ma;
	
	void OnMouseDown () {
		Ma.STEAM.WebGotoWorkshop();
	}
}
