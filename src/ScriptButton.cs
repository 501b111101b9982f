/*
 * On click, passes saveScript to AcceptScript, then blocks the hero's ray and clears the hover
 * state.
 */
using UnityEngine;

public class ScriptButton : MonoBehaviour {
	public MainClass Ma;
	public bool saveScript;
	
	void OnMouseDown() {
		Ma.S_Script.AcceptScript(saveScript);	
		Ma.HeroMove.BlockRay();
		transform.GetComponent<ItemMouseOver>().doExit();

	}
}
