/*
 * Text button that sends its ModeType to the menu's SelectCustomSection on click. It shows Corange
 * when active, Cwhite on hover, and the authored colour otherwise.
 */
using UnityEngine;

public class MenuCustomSectionButton : MonoBehaviour {

	public MainClass Ma;
	public int ModeType;

	private TextMesh modeTxt;
	private TextMesh descriptionTxt;
	private Color32 Co;
	private bool Active;
	private bool Locked;
	
	void Awake(){ 
		Active = false;
		modeTxt = GetComponent<TextMesh >();
		Co = modeTxt.color;
		// Starts out inactive with the authored colour.
		DeActivate();
	}

	public void Activate(){
		Active = true;
		modeTxt.color = Ma.Gc.Corange;
		
	}
	
	public void DeActivate(){
		Active = false;
        modeTxt.color = Co;
	}

	private void OnMouseOver(){
		if(!Active){
			modeTxt.color = Ma.Gc.Cwhite;
		}
		
	}
	
	private void OnMouseExit(){
		if(!Active){
			modeTxt.color = Co;
		}
	}
	
	private void OnMouseDown(){
		Ma.menu.SelectCustomSection(ModeType);
	}
}
