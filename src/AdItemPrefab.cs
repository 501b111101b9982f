/*
 * A scrolling ad-list entry in Unity. Awake finds its child renderers by name and sets their
 * sorting order, and Update hides or shows the renderers and the collider depending on the entry's
 * height relative to the camera. SetAd fills the entry from Ma.Gc.Ads. The mouse handlers
 * highlight the entry, show the ad tip and buy the ad: on desktop a press followed by a release
 * buys it, and on tablet a second tap on the same entry buys it.
 */
using UnityEngine;

public class AdItemPrefab : MonoBehaviour {

	public MainClass Ma;
	private int adId;
	private TextMesh theTxt;
	private TextMesh theTxtType;
	private TextMesh theTxtPrice;
	private SpriteRenderer theBg;
	private SpriteRenderer theBgIcon;
	private SpriteRenderer theIcon;
	private SpriteRenderer theBlock;
	private SpriteRenderer theExpire;
	private RaycastHit2D hitm;
	private BoxCollider2D BC2D;
	public int type;
	public int pos;
	public int buyResult;
	private bool selected;
	/// <summary>
	/// Records whether the child renderers and the collider are currently shown. It starts true so
	/// that the Unload call in Start really hides them.
	/// </summary>
	private bool enabled = true;
	
	void Awake(){
		foreach (Transform child in transform) {        
			child.GetComponent<Renderer>().sortingOrder = 23;
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			if(child.name == "itemIcon"){
				this.theIcon = child.GetComponent<SpriteRenderer>();
			}else if(child.name == "itemBlock"){
				this.theBlock = child.GetComponent<SpriteRenderer>();
			}else if(child.name == "itemBg"){
				this.theBg = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 21;
			}else if(child.name == "itemBgIcon"){
				this.theBgIcon = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 22;
			}else if(child.name == "itemTxt"){
				this.theTxt = child.GetComponent<TextMesh>();
			}else if(child.name == "itemTxtType"){
				this.theTxtType = child.GetComponent<TextMesh>();
			}else if(child.name == "itemTxtPrice"){
				this.theTxtPrice = child.GetComponent<TextMesh>();
				child.GetComponent<Renderer>().sortingOrder = 24;
			}else if(child.name == "itemFoot"){
				child.GetComponent<Renderer>().sortingOrder = 21;
			}else if(child.name == "itemFreshness"){
				this.theExpire = child.GetComponent<SpriteRenderer>();
			}
		}
		this.BC2D = transform.GetComponent<BoxCollider2D>();
		// The highlight background stays hidden until DoColorOn shows it.
		this.theBg.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		// The entry starts hidden and is loaded only once Update finds it inside the visible band.
		Unload();
	}
	
	// Update is called once per frame
	void Update () {
		// The band moves with the camera size. At orthographicSize 360 the entry is kept when y is
		// between -260 and 80, and at size 300 the band becomes -320 to 20.
		if(transform.position.y > 80 - (360 - Camera.main.orthographicSize) || transform.position.y < (-260 - (360 - Camera.main.orthographicSize))){
			Unload();
		}else{
			Load ();
		}
	}
	
	private void Load(){
		// Renderers are toggled only when the state actually changes, not on every frame.
		if(!enabled){
			foreach (Transform child in transform) {
				if(child.GetComponent<Renderer>() != null) child.GetComponent<Renderer>().enabled = true;
			}
			this.BC2D.enabled = true;
			enabled = true;
		}
		
	}
	
	private void Unload(){
		if(enabled){
			foreach (Transform child in transform) {
				if(child.GetComponent<Renderer>() != null) child.GetComponent<Renderer>().enabled = false;
			}
			this.BC2D.enabled = false;
			enabled = false;
		}
	}
	
	public void SetAd(int id){
		adId = id;
		var myAd = Ma.Gc.Ads[adId];
		if(myAd.aTarget > -1){
			theIcon.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[myAd.aTarget]);
		}else{
			theIcon.sprite = Ma.resourcesClass.GetAudienceByName("audience_none");
		}
		// The sprite name comes from the remaining blocks, so aBlocks 3 with aBlocksDone 1 gives
		// "adblocks2".
		theBlock.sprite = Ma.resourcesClass.GetParrillaByName("adblocks" + (myAd.aBlocks - myAd.aBlocksDone));
		theTxt.text = myAd.aName.ToUpper();
		// The hero's bonus lowers the required percent, and the audience shown is that percent of
		// the channel audience, rounded up. For example, an audience of 1000 at 45 percent gives
		// 450. The value is clamped to 0 when the bonus exceeds the percent.
		int aPercent = myAd.aPercent - Ma.Wo.GetBonusAdsAudience(Ma.HeroScript.pInt);
		int aAudience = Mathf.CeilToInt(0.01f * Ma.HeroScript.pChannelAudience * aPercent);
		if(aAudience < 0) aAudience = 0;
		theTxtType.text = "<color='#d9f5ff'>" + Ma.Gts.TheTxt[180, Ma.Gc.Lang].Replace("%NUM%", Ma.FormatAudience(aAudience)) + "</color> (" + aPercent + "%)";
		// Below 41 percent counts as easy, above 75 as hard, and everything in between as medium.
		if(aPercent < 41){
			theTxtType.color = Ma.Gc.CAdEasy;
		}else if(aPercent > 75){
			theTxtType.color = Ma.Gc.CAdHard;
		}else{
			theTxtType.color = Ma.Gc.CAdMedium;
		}
		
		int totalValue = myAd.aGold;
		// Gold is raised by the bonus percent and rounded, so 200 gold with a bonus of 15 becomes
		// 230.
		totalValue += (int)(Mathf.Round(totalValue * Ma.Wo.GetBonusAdsMoney(Ma.HeroScript.pInt) * 0.01f));
		theTxtPrice.text = Ma.FormatGold(totalValue) + "$";
		theTxtPrice.color = Ma.Gc.Cgreen;
		theTxt.transform.localPosition = new Vector2(79.5f, 14.5f);
		theTxtType.transform.localPosition = new Vector2(79.5f, 1.5f);
		theIcon.transform.localPosition = new Vector2(10.5f, 4f);
		theBlock.transform.localPosition = new Vector2(50.5f, 7.5f);
		this.theExpire.transform.localPosition = new Vector2(50.5f, -5f);
		this.theExpire.sprite = Ma.resourcesClass.GetParrillaByName("parrillaExpire" + (myAd.aExpire - myAd.aExpireDone));
		theBgIcon.gameObject.SetActive(false);
	}
	
	private void DoColorOn(){
		theBg.gameObject.SetActive(true);
		theTxt.color = Ma.Gc.Cpurple;
	}
	
	private void DoColorOff(){
		theBg.gameObject.SetActive(false);
		theTxt.color = Ma.Gc.Cwhite;
	}
	
	void OnMouseEnter(){
		if(!Ma.Gc.IsTablet){
			DoColorOn();
		}
		Ma.AdTip.ShowTip(adId);
	}
	
	void OnMouseExit(){
		DoColorOff();
		// The pending tablet selection is cleared only if this entry owns it.
		if(Ma.Gc.TabletAdItem == adId) Ma.Gc.TabletAdItem = -1;
		Ma.AdTip.HideTip();
		selected = false;
	}
	
	void OnMouseDown(){
		if(Ma.Gc.IsTablet){
			DoColorOn();
			// On tablet, the first tap marks the entry and a second tap on the same entry buys it.
			if(Ma.Gc.TabletAdItem == adId){
				DoActionBuy();
			}else{
				Ma.Gc.TabletAdItem = adId;
			}
		}else{
			selected = true;
		}
	}
	
	void OnMouseUp(){
		if(Ma.Gc.IsTablet) return;
		// The ad is bought only if the press started on this entry, because OnMouseExit clears
		// selected.
		if(!selected) return;
		DoActionBuy();
	}
	
	private void DoActionBuy(){
		Ma.Gc.TabletAdItem = -1;
		// A result of 0 replaces the slot at pos in the list, and any other result shows the
		// no-space message. Type 2 does nothing.
		if(type == 1){
			buyResult =	Ma.Ads.buyAd(Ma.HeroScript.pInt, adId);
			if(buyResult == 0){
				Ma.S_Ads.replaceArrAds(pos);
			}else{
				Ma.La.NoSizeAds();
			}
			Ma.AdTip.HideTip();
		}else if(type == 2){
			return;
		}
	}
}
