/*
 * Acts as one selectable production type inside a ScreenProduction parent. Hovering highlights the
 * title in blue and the description in white. Leaving grays the button again unless its theType is
 * the parent's typeActive. Releasing the mouse passes theType to SP.SetType.
 */
using UnityEngine;

public class ProductionTypeButton : MonoBehaviour {

	/* ======================== */
	/*   PRODUCTION TYPE BUTTON */
	/* ======================== */
	
	public MainClass Ma;

	public int theType;

	private ScreenProduction SP;

	private TextMesh tTitle;

	private TextMesh tDescription;

	void Awake () {

		// Looks on this object and its ancestors, so a ScreenProduction must be above the button.
		SP = GetComponentInParent<ScreenProduction>();
		
		foreach(Transform ChildObject in transform) 
		{
			// Children without a Renderer are skipped, and they are never picked as title or
			// description.
			if(ChildObject.GetComponent<Renderer>() != null){
				ChildObject.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				ChildObject.GetComponent<Renderer>().sortingOrder = 41;
				
				if(ChildObject.name == "TypeTit"){ 
					tTitle = ChildObject.GetComponent<TextMesh>();
				}else if(ChildObject.name == "TypeDesc"){
					tDescription = ChildObject.GetComponent<TextMesh>();
				}
			}
		}
	}

	public void Activate(){
		tTitle.color = Ma.Gc.Cblue;
		tDescription.color = Ma.Gc.Cwhite;
	}

	public void DeActivate(){
		tTitle.color = Ma.Gc.Cgray;
		tDescription.color = Ma.Gc.Cgray;
	}

	void OnMouseExit () {
		// Keeps the highlight on the currently selected type after the mouse leaves.
		if(theType != SP.typeActive){
			DeActivate();
		}
	}

	void OnMouseUp () {
		SP.SetType(theType);
	}

	void OnMouseEnter () {
		Activate();
	}

	public void SetText (string txt){
		tTitle.text = txt;
	}
}
