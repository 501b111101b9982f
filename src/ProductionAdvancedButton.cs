/*
 * On press, asks the production screen to confirm going advanced, then blocks the hero's ray.
 */
using UnityEngine;

public class ProductionAdvancedButton : MonoBehaviour {
	
	public MainClass Ma;
	
	void OnMouseDown () {
		Ma.S_Production.ConfirmGotoAdvanced();
		Ma.HeroMove.BlockRay();
	}
	
}
