/*
 * Checkbox identified by group and option numbers that reports clicks to the menu's DoCheckbox. It
 * never toggles itself, so the menu must call Activate or DeActivate to swap the on and off
 * sprites and recolour the label.
 */
using UnityEngine;

public class MenuCheckbox : MonoBehaviour {
	
	public MainClass Ma;

	private SpriteRenderer checkSprite;
	private TextMesh labelTxt;
	private Color32 Co;

	private bool active;
	public int numGroup;
	public int numOption;

	
	void Awake(){ 
		active = false;
		checkSprite = GetComponent<SpriteRenderer >();
		foreach(Transform child in transform){
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 65;
			if(child.name == "labelTxt"){
				labelTxt = child.GetComponent<TextMesh>();
				// The authored label colour is kept for DeActivate and mouse exit.
				Co = labelTxt.color;
			}
		}
	}
	
	public void Activate(){
		active = true;
		// The label child is optional, so each colour change checks for it.
		if(labelTxt!=null){
			labelTxt.color = Ma.Gc.Cgreen;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOn");
	}
	
	public void DeActivate(){
		active = false;
		if(labelTxt!=null){
			labelTxt.color = Co;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOff");
	}

	private void OnMouseOver(){
		if(!active && labelTxt!=null){
			labelTxt.color = Ma.Gc.Cwhite;
		}
		
	}
	
	private void OnMouseExit(){
		if(!active && labelTxt!=null){
			labelTxt.color = Co;
		}
	}
	
	private void OnMouseDown(){
		Ma.menu.DoCheckbox(numGroup,numOption);
	}
}
