/*
 * On click, asks S_WorkerWorking to delete the script of the parent ScriptActorButton, then blocks
 * the ray and clears the hover state.
 */
using UnityEngine;

public class ScriptDelete : MonoBehaviour {
	public MainClass Ma;
	public int deleteScript;
	
	void OnMouseDown() {
		Ma.S_WorkerWorking.DeleteScript(transform.parent.GetComponent<ScriptActorButton>().idScript);	
		Ma.HeroMove.BlockRay();
		transform.GetComponent<ItemMouseOver>().doExit();
		
	}
}
