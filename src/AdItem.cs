/*
 * Shows one entry of Ma.Gc.Ads as a list card with audience, expiry, reward, penalty, rating and
 * slot blocks, shows a tooltip on hover and tries to buy the ad on click. SetText draws everything
 * from adId with the player's bonuses applied. OnMouseUp calls Ma.Ads.buyAd and, if the result is
 * 0, has S_Ads replace the card at pos.
 */
using UnityEngine;

public class AdItem : MonoBehaviour {
	private SpriteRenderer pSpr;
	private SpriteRenderer sIcon;
	private SpriteRenderer sBlocks;
	public MainClass Ma;
	private TextMesh tTitle;
	private TextMesh tAudience;
	private TextMesh tExpire;
	private TextMesh tGoldReward;
	private TextMesh tGoldPenalty;
	private TextMesh tRating;
	public int adId;
	public int pos;
	public int buyResult;
	
	/// <summary>
	/// Every child needs a Renderer. Texts sit on FloatLayout at order 23, and Icon, Blocks and
	/// BgGold one step lower at 22.
	/// </summary>
	void Awake (){
		pSpr = GetComponent<SpriteRenderer>();
		foreach (Transform child in transform){
			child.GetComponent<Renderer> ().sortingLayerName = "FloatLayout";
			child.GetComponent<Renderer> ().sortingOrder = 23;
			if(child.name==("Title")){
				tTitle = child.GetComponent<TextMesh>();
			}else if(child.name==("Audience")){
				tAudience = child.GetComponent<TextMesh>();
			}else if(child.name==("Rating")){
				tRating = child.GetComponent<TextMesh>();
			}else if(child.name==("GoldReward")){
				tGoldReward = child.GetComponent<TextMesh>();
			}else if(child.name==("GoldPenalty")){
				tGoldPenalty = child.GetComponent<TextMesh>();
			}else if(child.name==("Expire")){
				tExpire = child.GetComponent<TextMesh>();
			}else if(child.name==("Icon")){
				sIcon = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer> ().sortingOrder = 22;
			}else if(child.name==("Blocks")){
				sBlocks = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer> ().sortingOrder = 22;
			}else if(child.name==("BgGold")){
				child.GetComponent<Renderer> ().sortingOrder = 22;
			}
		}
	}
	
	void Start(){
		this.SetVisibility(true);
	}
	
	/// <summary>
	/// Unload and Load switch the object and its collider together.
	/// </summary>
	void Unload(){ 
		gameObject.SetActive(false);
		transform.GetComponent<BoxCollider2D>().enabled = false;
	}
	
	void Load(){
		gameObject.SetActive(true);
		transform.GetComponent<BoxCollider2D>().enabled = true;
	}
	
	public void SetVisibility(bool state){
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renderers){
			r.enabled = state;
		}
	}
	
	public void SetText(){
		tTitle.text = Ma.CutTxt(Ma.Gc.Ads[adId].aName.ToUpper(), 24);
		// A target of -1 gets the audience_none icon. Any other value indexes AudienceGc to build
		// the sprite name.
		if(Ma.Gc.Ads[adId].aTarget == -1){
			sIcon.sprite = Ma.resourcesClass.GetAudienceByName("audience_none");
		}else{
			sIcon.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[Ma.Gc.Ads[adId].aTarget]);
		}
		int audience = Ma.Gc.Ads[adId].aAudience;
		// The bonus lowers the audience needed, rounded and floored at 0. For example, 2000 with
		// bonus 5 gives 2000 - round(100) = 1900.
		audience -= (int)Mathf.Round(audience*Ma.Wo.GetBonusAdsAudience(Ma.HeroScript.pInt)*0.01F);
		if(audience < 0){ audience = 0; }
		// These two rows read language column 0, not Gc.Lang.
		tAudience.text = Ma.Gts.TheTxt[180, 0].Replace("%NUM%", Ma.FormatGold(audience));
		tExpire.text = Ma.Gts.TheTxt[186, 0].Replace("%NUM%", ""+Ma.Gc.Ads[adId].aExpire);
		audience = Ma.Gc.Ads[adId].aGold;
		// The same variable now holds gold, and the bonus raises it: 500 with bonus 10 gives 550.
		// The penalty is shown without any bonus.
		audience += (int)Mathf.Round(audience*Ma.Wo.GetBonusAdsMoney(Ma.HeroScript.pInt)*0.01F);
		tGoldReward.text = Ma.FormatGold(audience);
		tGoldPenalty.text = Ma.FormatGold(Ma.Gc.Ads[adId].aPenalty);
		// A rating of 0 or less shows "R. --". Otherwise it shows one decimal, so 4 becomes "R.
		// 4.0".
		if(Ma.Gc.Ads[adId].aRating>0.0F){
			tRating.text = "R. "+Ma.Gc.Ads[adId].aRating.ToString("F1");
		}else{
			tRating.text = "R. --";
		}
		sBlocks.sprite = Ma.resourcesClass.GetParrillaByName("adblocks"+Ma.Gc.Ads[adId].aBlocks);
	}
	
	void OnMouseOver(){
		// OnMouseOver runs every frame the pointer stays on the card. With adId -1 it skips the
		// tooltip.
		pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOff");
		if(adId>-1){
			Ma.AdTip.ShowTip(adId);
		}
	}
	
	void OnMouseExit(){
		pSpr.sprite = Ma.resourcesClass.GetScreenByName("adItemOn");
		if(adId>-1){
			Ma.AdTip.HideTip();
		}
	}
	
	void OnMouseUp(){
		// Only result 0 replaces this card at pos. The tooltip is hidden whatever the result.
		buyResult = Ma.Ads.buyAd(Ma.HeroScript.pInt, adId);
		if(buyResult==0){
			Ma.S_Ads.replaceArrAds(pos);
		}
		Ma.AdTip.HideTip();
	}
	
}
