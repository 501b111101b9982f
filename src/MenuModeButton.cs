/*
 * Text button that sends its ModeType to the menu's SelectMode on click. Activate sets Cgreen and
 * DeActivate restores the authored colour. Hover turns the text Cwhite only while the button is
 * inactive.
 */
using UnityEngine;

public class MenuModeButton : MonoBehaviour {

	public MainClass Ma;

	private TextMesh ModeTxt;
	private Color32 Co;
	private bool Active;
	private bool Locked;
	public int ModeType;
	
	void Awake(){ 
		Active = false;
		ModeTxt = GetComponent<TextMesh >();
		Co = ModeTxt.color;
	}
	
	public void Activate(){
		Active = true;
		ModeTxt.color = Ma.Gc.Cgreen;
		
	}
	
	public void DeActivate(){
		Active = false;
        ModeTxt.color = Co;
	}

	private void OnMouseOver(){
		if(!Active){
			ModeTxt.color = Ma.Gc.Cwhite;
		}
		
	}
	
	private void OnMouseExit(){
		if(!Active){
			ModeTxt.color = Co;
		}
	}
	
	private void OnMouseDown(){
		Ma.menu.SelectMode(ModeType);
	}
}
