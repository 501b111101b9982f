/*
 * Genre button on the working screen that shows a category name with its level and icon. Clicking
 * it calls ConfirmWork(2, category) on the second entry of WAArray.
 */
using UnityEngine;  

public class ScreenWorkingScriptButton : MonoBehaviour {
	public MainClass Ma;
	public int category;
	TextMesh label;
	SpriteRenderer Spr;
	Color cOver;
	Color cOut = new Color (1f, 1f, 1f, 1f);
	
	void Awake() {

		foreach (Transform child in transform) {
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder=12;	
			if (child.name =="Text") {
				label = child.GetComponent<TextMesh>();
			} else if (child.name =="Icon") {
				Spr = child.GetComponent<SpriteRenderer>();
			}
		}
		
	}
	
	void Start () {
		// Start runs after Awake has found the label, so the scene's label color becomes the hover
		// color and white is shown until the pointer enters.
		cOver = label.color;
		label.color = cOut;
		
	}
	
	public void SetText(float level) {
		// Shows the genre name with the level, in a larger size, in brackets.
		label.text = Ma.Gts.GetGenreTxt(category)+" <size='150'>("+level+")</size>";
		Spr.sprite = Ma.resourcesClass.GetScreenByName("icoCat"+category);

	}
	
	void OnMouseDown() {
		Ma.S_WorkerWorking.WAArray[1].ConfirmWork(2, category);

	}
	
	void OnMouseEnter() {
		label.color = cOver;
	}
	
	void OnMouseExit() {
		label.color = cOut;
	}
}
