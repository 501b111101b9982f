/*
 * Checkbox that toggles itself: each click flips active and swaps between the checkboxOn and
 * checkboxOff sprites. It tints the sprite and optional label Cgreen when on, unless locked is
 * set. It reports to nobody, so callers read the public active field.
 */
using UnityEngine;

public class ModCheckbox : MonoBehaviour {
	
	public MainClass Ma;

	private SpriteRenderer checkSprite;
	private TextMesh labelTxt;
	private Color32 Co;
	private Color32 CoOri;

	public bool active;
	public bool locked;
	
	void Awake(){ 
		active = false;
		locked = false;
		checkSprite = GetComponent<SpriteRenderer >();
		// The sprite's authored colour is kept so that DeActivate can restore it.
		CoOri = checkSprite.color;
		foreach(Transform child in transform){
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 115;
			if(child.name == "labelTxt"){
				labelTxt = child.GetComponent<TextMesh>();
				Co = labelTxt.color;
			}
		}
	}
	
	public void Activate(){
		active = true;
		if(labelTxt!=null){
			labelTxt.color = Ma.Gc.Cgreen;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOn");
		checkSprite.color = Ma.Gc.Cgreen;
	}
	
	public void DeActivate(){
		active = false;
		if(labelTxt!=null){
			labelTxt.color = Co;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOff");
		checkSprite.color = CoOri;
	}

	private void OnMouseOver(){
		if(!active && labelTxt!=null){
			// Hover sets an inactive label to Cblack.
			labelTxt.color = Ma.Gc.Cblack;
		}
		
	}
	
	private void OnMouseExit(){
		if(!active && labelTxt!=null){
			labelTxt.color = Co;
		}
	}
	
	private void OnMouseDown(){
		if(locked){return;}
		// Clicking flips between Activate and DeActivate, so two clicks return the box to its
		// starting state.
		if(active == true){
			DeActivate();
		}else{
			Activate();
		}
	}
}
