/*
 * Difficulty button with a sprite and a DifTxt child; a click sends numDifficulty to the menu's
 * SelectDifficulty. Activate, DeActivate, DoLock and UnLock each set the sprite and text colour,
 * and locked buttons ignore hover and clicks.
 */
using UnityEngine;

public class MenuDifficultyButton : MonoBehaviour {

	public MainClass Ma;

	private SpriteRenderer DifSprite;
	private TextMesh DifTxt;
	private Color32 Co;
	private bool Active;
	private bool Locked;
	public int numDifficulty;
	
	void Awake(){
		Active = false;
		DifSprite = GetComponent<SpriteRenderer >();
	
		foreach(Transform child in transform){
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 65;
			if(child.name == "DifTxt"){
				DifTxt = child.GetComponent<TextMesh>();
				Co = DifTxt.color;
			}
		}
	}
	
	public void Activate(){
		Active = true;
		DifTxt.color = Ma.Gc.Cgreen;
		DifSprite.sprite = Ma.resourcesClass.GetScreenByName("icoScriptXLOn");
	}
	
	public void DeActivate(){
		Active = false;
        DifTxt.color = Co;
		DifSprite.sprite = Ma.resourcesClass.GetScreenByName("icoScriptXLgray");
	}

	/// <summary>
	/// Locking leaves Active unchanged and only swaps to the red sprite and Cred text.
	/// </summary>
	public void DoLock(){
		Locked = true;
		DifTxt.color = Ma.Gc.Cred;
		DifSprite.sprite = Ma.resourcesClass.GetScreenByName("icoScriptXLred");
	}

	/// <summary>
	/// Unlocking returns to the gray sprite and authored colour, whatever Active holds.
	/// </summary>
	public void UnLock(){
		Locked = false;
        DifTxt.color = Co;
        DifSprite.sprite = Ma.resourcesClass.GetScreenByName("icoScriptXLgray");
	}

	private void OnMouseOver(){
		// While locked, hover keeps the Cred colour set by DoLock.
		if(Locked){return;}
		if(!Active){
			DifTxt.color = Ma.Gc.Cwhite;
		}
		
	}
	
	private void OnMouseExit(){
		if(Locked){return;}
		if(!Active){
			DifTxt.color = Co;
		}
	}
	
	private void OnMouseDown(){
		if(Locked){return;}
		Ma.menu.SelectDifficulty(numDifficulty);
	}
}
