using UnityEngine;

public class ModUrlBot : MonoBehaviour {

	public MainClass Ma;
	public string url;

	/// <summary>
	/// Opens the workshop page of the mod shown in the detail panel; Menu sets url.
	/// </summary>
	void OnMouseDown () {
		Ma.STEAM.WebGotoWorkshopMod(url);
	}
}
