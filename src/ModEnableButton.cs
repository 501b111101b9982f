/*
 * A click passes this button's file to Mods.ModEnable.
 */
using UnityEngine;

public class ModEnableButton : MonoBehaviour {

	public MainClass Ma;
	public string file ;

	private void OnMouseDown(){
		Ma.Mods.ModEnable(file);
	}
}
