/*
 * On mouse release, stores this button's Status in the confirm dialog, then resets the hero's move
 * target and calls BlockRay.
 */
using UnityEngine;

public class ConfirmButton : MonoBehaviour {

	public MainClass Ma;

	public int Status;

	void OnMouseUp(){
		Ma.Confirm.confirmStatus = Status;
        Ma.HeroMove.ResetTarget(true);
        Ma.HeroMove.BlockRay();
	}
}
