/*
 * Opens the Steam Workshop forums through Ma.STEAM when this object is clicked.
 */
using UnityEngine;

public class BotSteamWorkshopForum : MonoBehaviour {

	public MainClass Ma;
	
	void OnMouseDown () {
		Ma.STEAM.WebGotoWorkshopForums();
	}
}
