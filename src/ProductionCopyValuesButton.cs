/*
 * On release, copies production values via the production screen, then blocks the hero's ray.
 */
using UnityEngine;

public class ProductionCopyValuesButton : MonoBehaviour {
	
	public MainClass Ma;
	
	void OnMouseUp () {
		Ma.S_Production.CopyProductionValues();
		Ma.HeroMove.BlockRay();
	}
	
}
