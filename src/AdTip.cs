using UnityEngine;

/// <summary>
/// Tooltip panel for one ad that follows the mouse and fills its texts and sprites from Ma.Gc.Ads.
/// ShowTip hides the movie and fidelity tips, then fills this panel unless a drag is in progress.
/// Drag hands the ad to AdDrag and StopDrag ends the drag. The shared dragging flag changes
/// placement in PosTip and stops HideTip from hiding the panel.
/// </summary>
public class AdTip : MonoBehaviour {
	private TextSize Ts;
	public MainClass Ma;

	public bool dragging;

	private TextMesh theTitleTxt;
	private TextMesh theDescriptionTxt;

	private TextMesh theGoldTxt;
	private TextMesh thePenaltyTxt;
	private TextMesh theBlocksTxt;
	private TextMesh theExpireTxt;
	private TextMesh theGenreTxt;
	private TextMesh theCultTxt;
	private TextMesh theRatingTxt;
	private TextMesh theAudienceTxt;
	
	private SpriteRenderer sprFace;
	private SpriteRenderer sprBlocks;
	private SpriteRenderer sprExpire;
	private SpriteRenderer sprPoster;

	private bool visible;
	private float dist;
	private Vector3 offsetTip = new Vector3(10f, 80f, 0f);
	public int idAd;

	private Vector3 screenPoint;
	private Vector3 mousePoint;
	
	private Transform myTransform;

	private void Awake () {
		foreach (Transform theChild in transform) {
			theChild.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			// Every child draws at 101 except the background, which is lowered to 100 so it stays
			// underneath.
			theChild.GetComponent<Renderer>().sortingOrder = 101;
			if (theChild.name=="TipBg") {
				theChild.GetComponent<Renderer>().sortingOrder = 100;
			}
			else if (theChild.name=="TipTitle") {
				theTitleTxt = theChild.GetComponent<TextMesh>();
			}
			else if (theChild.name=="TipDescription") {
				theDescriptionTxt = theChild.GetComponent<TextMesh>();
			}
			
			else if (theChild.name=="TipGold") {
				theGoldTxt = theChild.GetComponent<TextMesh>();
			}
			else if (theChild.name=="TipPenalty") {
				thePenaltyTxt = theChild.GetComponent<TextMesh>();
			}
			else if (theChild.name=="TipBlocks") {
				theBlocksTxt = theChild.GetComponent<TextMesh>();
			}
			else if (theChild.name=="TipExpire") {
				theExpireTxt = theChild.GetComponent<TextMesh>();
			}
			else if (theChild.name=="TipAudience") {
				theAudienceTxt = theChild.GetComponent<TextMesh>();
			}
			
			else if (theChild.name=="SprFace") {
				sprFace = theChild.GetComponent<SpriteRenderer>();
			}
			else if (theChild.name=="SprBlocks") {
				sprBlocks = theChild.GetComponent<SpriteRenderer>();
			}
			else if (theChild.name=="SprExpire") {
				sprExpire = theChild.GetComponent<SpriteRenderer>();
			}
			
			else if (theChild.name=="Poster") {
				sprPoster = theChild.GetComponent<SpriteRenderer>();
				theChild.GetComponent<Renderer>().sortingOrder = 101;
			}
		}

		myTransform = transform;
	}
	
	void Start () {
		HideTip();
	}

	void Update () {
		// The panel moves only when the mouse has moved; ShowTip zeroes mousePoint so the next
		// frame repositions it.
		if (Input.mousePosition!=mousePoint) {
			PosTip();
			mousePoint = Input.mousePosition;
		}
	}

	public void PosTip() {
		// Places the panel 440 pixels left of and 10 above the cursor; when not dragging,
		// offsetTip shifts it by a further (10, 80).
		Vector3 tmpPos = new Vector3(Input.mousePosition.x-440, Input.mousePosition.y+10f, screenPoint.z);
		Vector3 worldPos = Ma.UICamera.ScreenToWorldPoint(tmpPos);
		if (!dragging) {
			myTransform.position = worldPos + offsetTip;
		}
		else {
			myTransform.position = worldPos;
		}
		if (Ma.Gc.IsTablet) {
			// On tablets the tip is pushed away from the cursor's half of the screen, left when
			// the cursor is on the right half and right otherwise.
			if(Input.mousePosition.x > Ma.scrW*.5f) {
				myTransform.position += new Vector3(-Ma.Gc.TabletTipOffset-120, -100, 0);
			}
			else {
				myTransform.position += new Vector3(Ma.Gc.TabletTipOffset+120, -100, 0);
			}
		}
		myTransform.position = new Vector3 (Mathf.FloorToInt(myTransform.position.x), Mathf.FloorToInt(myTransform.position.y), Mathf.FloorToInt(myTransform.position.z));
	}
	
	public void ShowTip(int id) {
		screenPoint = Ma.UICamera.WorldToScreenPoint(myTransform.position);
		mousePoint = new Vector3(0f, 0f, 0f);
		Ma.MovieTip.HideTip();
		Ma.FidelityTip.HideTip();
		int days;
		idAd = id;
		if (Ma.Gc.Ads[idAd]==null) { return; }
		if (!dragging) {
			Ad movie = Ma.Gc.Ads[idAd];
			visible = true;
			gameObject.SetActive(true);
			
			theTitleTxt.text = Ma.CutTxt(movie.aName, 39).ToUpper();
			theDescriptionTxt.text = movie.aArgument.ToUpper();
			
			int tmpGold = movie.aGold;
			// Adds the gold bonus as a rounded percent. For example, 1000 with a bonus of 15 shows
			// 1150$.
			tmpGold += (int)Mathf.Round(0.01f*tmpGold*Ma.Wo.GetBonusAdsMoney(Ma.HeroScript.pInt));
			theGoldTxt.text = Ma.FormatGold(tmpGold)+"$";
			thePenaltyTxt.text = Ma.FormatGold(movie.aPenalty)+"$";
			int totalBlocks = movie.aBlocks-movie.aBlocksDone;
			// More than one remaining block uses the plural text with %NUM%; one or fewer uses the
			// singular text.
			if(totalBlocks>1) {
				theBlocksTxt.text = Ma.Gts.TheTxt[401,Ma.Gc.Lang].Replace("%NUM%", totalBlocks.ToString());
			}
			else {
				theBlocksTxt.text = Ma.Gts.TheTxt[402,Ma.Gc.Lang];
			}
			days = movie.aExpire-movie.aExpireDone;
			// Zero days, one day and more days each get a different text, and the colour is scaled
			// against 5 days.
			if (days==0) {
				theExpireTxt.text = Ma.Gts.TheTxt[400,Ma.Gc.Lang].ToUpper();
			}
			else if (days==1) {
				theExpireTxt.text = Ma.Gts.TheTxt[399,Ma.Gc.Lang];
			}
			else {
				theExpireTxt.text = Ma.Gts.TheTxt[398,Ma.Gc.Lang].Replace("%NUM%", days.ToString());
			}
			theExpireTxt.color = Ma.Mo.getColorFreshness(days, 5f);

			int tmpPercent = movie.aPercent;
			// The audience bonus lowers the required percent, floored at 0. The shown figure is
			// that percent of the channel audience, rounded up, so 50% of 30000 shows 15000.
			tmpPercent -= Ma.Wo.GetBonusAdsAudience(Ma.HeroScript.pInt);
			if (tmpPercent<0) { tmpPercent = 0; }
			int tmpA1 = Mathf.CeilToInt(0.01f*Ma.HeroScript.pChannelAudience*tmpPercent);
			theAudienceTxt.text = "<color='#d9f5ff'>"+Ma.FormatGold(tmpA1)+"</color> ("+tmpPercent+"%)";
			// Below 41% is coloured easy, above 75% hard, and anything between medium.
			if (tmpPercent<41) {
				theAudienceTxt.color = Ma.Gc.CAdEasy;
			}
			else if (tmpPercent>75) {
				theAudienceTxt.color = Ma.Gc.CAdHard;
			}
			else {
				theAudienceTxt.color = Ma.Gc.CAdMedium;
			}
			
			Ts = new TextSize(theDescriptionTxt);
			Ts.FitToWidth(214);
			
			if (Ma.Gc.Ads[idAd].aTarget==-1) {
				sprFace.sprite = Ma.resourcesClass.GetAudienceByName("audience_none");
			}
			else {
				sprFace.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[movie.aTarget]);
			}
			// The sprite names are built from the remaining block and day counts, so each possible
			// count needs a sprite with that name.
			sprBlocks.sprite = Ma.resourcesClass.GetParrillaByName("adblocks"+totalBlocks);
			sprExpire.sprite = Ma.resourcesClass.GetParrillaByName("parrillaExpire"+days.ToString());
			Ma.Mods.GetAddonsImage(movie.aImagePoster, 4);
			// The poster shows only when its key is present in ModSpritesAdsPosters after the
			// addon image request; otherwise it is hidden.
			if (Ma.Gc.ModSpritesAdsPosters.ContainsKey(movie.aImagePoster)) {
				sprPoster.sprite = Ma.Gc.ModSpritesAdsPosters[movie.aImagePoster];
				sprPoster.gameObject.SetActive(true);
			}
			else {
				sprPoster.gameObject.SetActive(false);
			}
		}
	}

	public void HideTip() {
		// While dragging, the panel stays active so AdDrag's label keeps its place.
		if (!dragging) {
			visible = false;
			gameObject.SetActive(false);
		}
	}
	
	public void StopDrag() {
		dragging = false;
		Ma.adDrag.Hide();
	}
	
	public void Drag() {
		if (!dragging) {
			dragging = true;
		}
		// The tip panel is hidden and AdDrag takes over, showing the same ad at the cursor.
		gameObject.SetActive(false);
		Ma.adDrag.Show(idAd);
	}
}
