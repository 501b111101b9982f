/*
 * Category tab whose mouse release sends its category to the menu's ModChangeCategory. EnableBot
 * and DisableBot show its state through position and tint.
 */
using UnityEngine;

public class ModCategoryBot : MonoBehaviour {

	public MainClass Ma;
	public int category;

	private Vector3 positionOri;
	private SpriteRenderer Spr;
	private Color colorDisabled;

	void Awake(){ 
		foreach(Transform child in transform){
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 200;
		}
		colorDisabled = new Color(0.5f,0.5f,0.5f,1f);
		// The authored position is saved so that EnableBot can lower the tab 4 units and
		// DisableBot can put it back.
		positionOri = transform.localPosition;
		Spr = transform.GetComponent<SpriteRenderer>();
	}


	public void EnableBot(){
		transform.localPosition = new Vector3(positionOri.x,positionOri.y-4f,positionOri.z);
		Spr.color = Ma.Gc.Cwhite;
	}

	public void DisableBot(){
		transform.localPosition = new Vector3(positionOri.x,positionOri.y,positionOri.z);
		Spr.color = colorDisabled;
	}

	private void OnMouseUp(){
		Ma.menu.ModChangeCategory(category);
	}
}
