/*
 * Clicking calls Ma.STEAM.WebGotoLegal, then opens a web page in the browser.
 */
using UnityEngine;

public class LinkURL : MonoBehaviour
{
	public MainClass Ma;

	public LinkURL()
	{
	}

	private void OnMouseDown()
	{
		this.Ma.STEAM.WebGotoLegal();
		Application.OpenURL("http://steamcommunity.com/app/377900/workshop/");
	}
}
