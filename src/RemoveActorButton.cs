/*
 * Releasing the mouse removes the actor at slot num through Ma.S_Actors, then calls doExit on this
 * object's ItemMouseOver.
 */
using UnityEngine;

public class RemoveActorButton : MonoBehaviour {

	/* ====================== */
	/*   REMOVE ACTOR BUTTON  */
	/* ====================== */
	
	public MainClass Ma;
	
	public int num;
	
	void OnMouseUp () {
		Ma.S_Actors.RemoveActor(num);
		transform.GetComponent<ItemMouseOver>().doExit();
	}
}
