/*
 * Runs a confirmation dialog. Awake finds the text, the Ok and Ko buttons and the backgrounds by
 * child name, and records the background's original size. Start wraps the text in a TextSize
 * helper and hides the dialog. SetText fits the message to 590 units of width, and PosButtons then
 * scales both backgrounds to the text height and places the buttons below it. Show and Hide toggle
 * the object and Ma.IsConfirmScreen, while confirmStatus holds the chosen button's value until
 * ResetStatus zeroes it.
 */
using UnityEngine;

public class Confirm : MonoBehaviour {

	TextMesh confirmText;
	Renderer confirmTextRenderer;
	Renderer confirmBgRenderer;
	Transform confirmOk;
	Transform confirmKo;
	Transform confirmBg;
	Transform confirmBgText;

	TextSize Ts;
	
	public MainClass Ma;

	public bool isConfirming;
	public int confirmStatus;

	float oriBgW;
	float oriBgH;
	int tamText = 590;
	int padBg = 50;
	
	void Awake () {
		foreach (Transform child in transform) {
			if(child.name == "ConfirmText"){
				confirmText = child.GetComponent<TextMesh>();
				confirmTextRenderer = child.GetComponent<Renderer>();
				confirmTextRenderer.sortingLayerName = "ParrillaFilms";
				confirmTextRenderer.sortingOrder = 210;
			}else if(child.name == "ConfirmKo"){
				confirmKo = child;
			}else if(child.name == "ConfirmOk"){
				confirmOk = child;
			}else if(child.name == "ConfirmBg"){
				confirmBg = child;
				confirmBgRenderer = child.GetComponent<Renderer>();
				// The original size is the divisor that turns a wanted size into a scale factor.
				oriBgW = confirmBgRenderer.bounds.size.x;
				oriBgH = confirmBgRenderer.bounds.size.y;
			}else if(child.name == "ConfirmBgText"){
				confirmBgText = child;
			}
		}
	}

	void Start () {
		Ts = new TextSize(confirmText);
		Hide();
	}

	public void ReposConfirm(){
		// The vertical offset follows the camera's orthographic size relative to 360.
		float PosY = Camera.main.orthographicSize	- 360f;
		transform.position = new Vector3(transform.position.x, 0.5f + PosY, transform.position.z);
		PosButtons();
	}

	void PosButtons(){

		float PosY = Camera.main.orthographicSize - 360f;

		float btnPosY;
		float bgScaleX;
		float bgScaleY;

        // Places the buttons the text height plus 50 units below the text, floors the result, then
        // subtracts 10 and the camera offset PosY.
        btnPosY = Mathf.Floor(confirmText.transform.position.y - 50f - confirmTextRenderer.bounds.size.y) - 10f - PosY;

		// With an original width of 100, for example, the x scale is (590 + 50) / 100 = 6.4. The y
		// scale adds 125 units of padding to the text height.
		bgScaleX = ((float)tamText + (float)padBg )/ oriBgW;
		bgScaleY = ((float)confirmTextRenderer.bounds.size.y + (float)padBg*2.5f) / oriBgH;

		confirmOk.localPosition = new Vector3(confirmOk.transform.position.x, btnPosY, confirmOk.localPosition.z);
		confirmKo.localPosition = new Vector3(confirmKo.transform.position.x, btnPosY, confirmKo.localPosition.z);

		confirmBg.localScale = new Vector3(bgScaleX, bgScaleY,confirmBg.localPosition.z);

		confirmBgText.localScale = new Vector3(bgScaleX, bgScaleY*0.9f,1);
		confirmBgText.localPosition = new Vector3(confirmText.transform.position.x, confirmText.transform.localPosition.y + ((float)padBg * 0.4f), confirmBgText.localPosition.z);
		
		confirmBg.localPosition = new Vector3(confirmText.transform.position.x, confirmText.transform.localPosition.y + ((float)padBg * 0.7f), confirmBg.localPosition.z);
	}

	public void ResetStatus(){
		confirmStatus = 0;
		Hide();
	}


	/// <summary>
	/// Besides hiding the dialog, this also hides the tip and clears Ma.ConfirmScreenName.
	/// </summary>
	public void Hide(){
		gameObject.SetActive(false);
		Ma.IsConfirmScreen = false;
        Ma.tip.HideTip();
        Ma.ConfirmScreenName = "";
	}
	public void Show(){
		gameObject.SetActive(true);
		Ma.IsConfirmScreen = true;
	}

	/// <summary>
	/// Layout must run after fitting, because PosButtons reads the text's new bounds.
	/// </summary>
	public void SetText(string text){
		confirmText.text = text;
		
		Ts.FitToWidth (tamText);

		PosButtons();
	}

}
