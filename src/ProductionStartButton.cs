/*
 * Clicking confirms the production through Ma.S_Production and then calls Ma.HeroMove.BlockRay.
 */
using UnityEngine;

public class ProductionStartButton : MonoBehaviour {

	/* ============================ */
	/*    PRODUCTION START BUTTON   */
	/* ============================ */
	
	public MainClass Ma;
	
	void OnMouseDown () {
		Ma.S_Production.ConfirmProduction();
		Ma.HeroMove.BlockRay();
	}
}
