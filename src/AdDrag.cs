/*
 * Shows a small label that follows the mouse while an ad is dragged, and sets AdTip's dragging
 * flag when the drag starts and ends. Start records the object's screen depth once and deactivates
 * it. Show fills the label from the ad's name, and Update then moves it each frame.
 */
using UnityEngine;

public class AdDrag : MonoBehaviour {
	private TextMesh text;
	private TextMesh textS;
	private SpriteRenderer spr;

	public MainClass Ma;

	private Vector3 screenPoint;
	public bool isEnabled;
	public int idAd;
	private Vector3 dragPos;

	private void Awake () {
		foreach (Transform theChild in transform) {
			theChild.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			if (theChild.name=="parrillaSpr") {
				// The sprite sits at order 100 so both text meshes, at 101, draw over it.
				theChild.GetComponent<Renderer>().sortingOrder = 100;
				spr = theChild.GetComponent<SpriteRenderer>();
			}
			else if (theChild.name=="parrillaTxt") {
				text = theChild.GetComponent<TextMesh>();
				theChild.GetComponent<Renderer>().sortingOrder = 101;
			}
			else if (theChild.name=="parrillaTxtS") {
				textS = theChild.GetComponent<TextMesh>();
				theChild.GetComponent<Renderer>().sortingOrder = 101;
			}
		}
	}

	void Start() {
		Hide();
		screenPoint = Ma.UICamera.WorldToScreenPoint(transform.position);
		// Hide does nothing while isEnabled is still false, so the object is deactivated directly.
		gameObject.SetActive(false);
	}
	
	void Update() {
		if (isEnabled) {
			// Keeps the label 10.5 pixels below the cursor at the depth recorded in Start.
			dragPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y-10.5f, screenPoint.z);
			transform.position = Ma.UICamera.ScreenToWorldPoint(dragPos);
			// Floors each coordinate and adds a half on x and y, so x 3.7 becomes 3.5.
			transform.position = new Vector3(Mathf.FloorToInt(transform.position.x) +.5f, Mathf.FloorToInt(transform.position.y) +.5f, Mathf.FloorToInt(transform.position.z));
		}
	}
	
	public void Show(int idM) {
		if (idM<0) { return; }
		// While a drag is active, further Show calls are ignored, so the dragged ad cannot change
		// mid-drag.
		if (!isEnabled) {
			idAd = idM;
			if (Ma.Gc.Ads[idAd]!=null) {
				string tmp = Ma.CutTxt(Ma.Gc.Ads[idAd].aName.ToUpper(),14);
				textS.text = tmp;
				text.text = tmp;
				spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_S_On");
				gameObject.SetActive(true);
				isEnabled = true;
				Ma.AdTip.dragging = true;
			}
		}
	}
	
	public void Hide() {
		if (isEnabled) {
			gameObject.SetActive(false);
			isEnabled = false;
			Ma.AdTip.dragging = false;
		}
	}
}
