/*
 * Shows one row of a rating reveal. SetText places the title and source and clears them, then
 * starts doRandom. doRandom flickers random scores for a number of steps set by the order, then
 * shows the real rating, fades it in and types the title and source. The row with order 5 calls
 * Ma.S_Premiere.ShowRating when it settles. ShowTextNow jumps straight to the final state.
 */
using UnityEngine;
using System.Collections;

public class RatingRow : MonoBehaviour {
	
	/* ====================== */
	/*     RATING ROW CLASS   */
	/* ====================== */
	
	private TextMesh TxtRate;
	
	private TextMesh TxtRateTitle;
	
	private TextMesh TxtRateSub;
	
	private TextSize TS;
	
	private string theString;
	
	private string theStringSub;
	
	private float theRating;

	public MainClass Ma;
	
	private Coroutine theCo;
	
	private int theOrder;
	
	private bool spinning;
	
	void Awake () {
		foreach (Transform ChildObject in transform) 
		{
			if(ChildObject.name == "Rate"){
				TxtRate = ChildObject.GetComponent<TextMesh>();
			}else if(ChildObject.name == "RateText"){			
				TxtRateTitle = ChildObject.GetComponent<TextMesh>();				
			}else if(ChildObject.name == "RateTextSub"){
				TxtRateSub = ChildObject.GetComponent<TextMesh>();
			}
		}
		
		// TextSize wraps the title mesh, so a child named "RateText" must be found before this
		// line.
		TS = new TextSize(TxtRateTitle);
	}
	
	public void SetText (float rating, string title, string source, int order){
		theRating = rating;
		
		TxtRateTitle.text = title;
		// Reads the text back after fitting, so the stored string is whatever FitToWidth left in
		// the mesh.
		TS.FitToWidth(396f);
		theString = TxtRateTitle.text;
		theStringSub = source;
		
		// Rendered height of the fitted title. Taller titles push the title up and the source
		// down: above 60 gives 144/92, above 40 gives 136/98, otherwise 126/106. Both x and z come
		// from TxtRateSub.
		float wx = TxtRateTitle.GetComponent<Renderer>().bounds.size.y;
		if(wx > 60f){
			TxtRateTitle.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 144, TxtRateSub.transform.localPosition.z);
			TxtRateSub.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 92, TxtRateSub.transform.localPosition.z);
		}else if(wx > 40f){
			TxtRateTitle.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 136, TxtRateSub.transform.localPosition.z);
			TxtRateSub.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 98, TxtRateSub.transform.localPosition.z);
		}else{
			TxtRateTitle.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 126, TxtRateSub.transform.localPosition.z);
			TxtRateSub.transform.localPosition = new Vector3(TxtRateSub.transform.localPosition.x, 106, TxtRateSub.transform.localPosition.z);
		}
		
		// Cleared after measuring, so the layout follows the full text while typing starts from
		// nothing.
		TxtRateTitle.text = TxtRateSub.text = string.Empty;
		
		TxtRate.color = new Color32(68,68,68,255);
		
		theOrder = order;
		spinning = true;
		theCo = StartCoroutine(doRandom(order));
	}
	
	private IEnumerator doRandom(int order){
		
		bool valid = false;
		
		int i = 0;
		while(!valid){
			
			i++;
			
			// Values run from 0.0 to 10.0 in tenths; whole values print without decimals and the
			// rest with one.
			float r = Random.Range(0,101)*0.1f;
			if((r%1) == 0){
				TxtRate.text = r.ToString();
			}else{
				TxtRate.text = r.ToString("f1");
			}
			// Stops after 50 × order values with 0.02 s between them; order 3 shows 150 values, so
			// higher orders settle later.
			if(i==50*order){
				valid = true;
			}else{
				yield return new WaitForSeconds(0.02f);
			}
		}
		spinning = false;
		// The final value uses plain ToString rather than the one-decimal format used while
		// spinning.
		TxtRate.text = theRating.ToString();
		TxtRate.color = Ma.Gc.Cwhite;
		
		StartCoroutine(Ma.FadeInTxt(TxtRate, 0.25f, 0.25f, 0.25f, 1f, 1f));
		
		StartCoroutine(ShowText());
		
		if(order == 5){
			Ma.S_Premiere.ShowRating();
		}
	}
	
	public void ShowTextNow(){
		// Stops the spin and typing coroutines; a row still spinning is settled on its rating here.
		StopAllCoroutines();
		if(spinning){
			spinning = false;
			TxtRate.text = theRating.ToString();
			TxtRate.color = Ma.Gc.Cwhite;
			if(theOrder == 5){
				Ma.S_Premiere.ShowRating();
			}
		}
		// The title and source appear whole, whether typing had started or not.
		TxtRateTitle.text = theString;
		TxtRateSub.text = theStringSub;
	}
	
	private IEnumerator ShowText(){
		
		// Types one character every 0.01 s and finishes the title before starting the source.
		int i = theString.Length;
		
		for(int a=1;a<=i;a++){
			TxtRateTitle.text = (theString).Substring(0,a);
			yield return new WaitForSeconds(0.010f);
		}
		
		i = theStringSub.Length;
		
		for(int a=1;a<=i;a++){
			TxtRateSub.text = (theStringSub).Substring(0,a);
			yield return new WaitForSeconds(0.010f);
		}
	}
}
