/*
 * A click passes file and the direction flag to Mods.MoveModPriority.
 */
using UnityEngine;

public class ModPriorityBot : MonoBehaviour {

	public MainClass Ma;
    public bool direction;
	public string file;

	private void OnMouseDown(){
        Ma.Mods.MoveModPriority(file,direction);
	}
}
