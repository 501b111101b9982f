/*
 * Builds a hover tooltip for the ad in the player's current TV block. ShowTip either writes
 * fallback text into the given ItemMouseOver and returns, or fills in the ad name, progress,
 * target audience icon, like or dislike art and projected audience. It then sets visible, and
 * Update follows the pointer through PosTip. RefreshTip repeats ShowTip for the last
 * ItemMouseOver.
 */
using UnityEngine;

public class TvADTip : MonoBehaviour {

	public MainClass Ma;
	public bool visible;
	TextMesh tMovie;
	TextMesh tAudience;
	TextMesh tRating;
	SpriteRenderer sIcon;
	SpriteRenderer sArrow;
	SpriteRenderer sBg;
	Vector3 screenPoint;
	Vector3 currentPos;
	Vector3 currentScreenPoint;
	float dist;
	int valDay;
	int valPlayer;
	int valBlock;
	ItemMouseOver IMOvar;
	
	
	void Awake()
	{
		// Children are found by name; the background is sorted at 100, the texts at 101, and the
		// icon and arrow at 102, so they stack in that order.
		foreach(Transform t in this.transform)
		{
			
			
			t.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			if(t.name == "Bg")
			{
				t.GetComponent<Renderer>().sortingOrder = 100;
				sBg = t.GetComponent<SpriteRenderer>();
			}else if(t.name == "Movie")
			{
				tMovie = t.GetComponent<TextMesh>();
				t.GetComponent<Renderer>().sortingOrder = 101;
			}else if(t.name == "Audience")
			{
				tAudience = t.GetComponent<TextMesh>();
				t.GetComponent<Renderer>().sortingOrder = 101;
			}else if(t.name == "Rating")
			{
				tRating = t.GetComponent<TextMesh>();
				t.GetComponent<Renderer>().sortingOrder = 101;
			}else if(t.name == "Icon")
			{
				sIcon = t.GetComponent<SpriteRenderer>();
				t.GetComponent<Renderer>().sortingOrder = 102;
			}else if(t.name == "Arrow")
			{
				sArrow = t.GetComponent<SpriteRenderer>();
				t.GetComponent<Renderer>().sortingOrder = 102;
			}
		}
	}

	// Use this for initialization
	void Start () {
		HideTip();
	}

	// Update is called once per frame
	void Update () {
		if(visible)
		{
			PosTip();
		}
	}

	public void PosTip()
	{
		screenPoint = Ma.UICamera.WorldToScreenPoint(transform.position);
		float aux;
		float aux2;
		
		// These are screen offsets: when 310 pixels to the right would pass the screen edge, the
		// tip goes 310 left of the pointer; for example, a width of 1024 with the pointer at 800
		// gives 490.
		if(Input.mousePosition.x + 310 > Screen.width ) 
		{
			aux = Mathf.FloorToInt(Input.mousePosition.x) - 310;
		}else
		{
			aux = Mathf.FloorToInt(Input.mousePosition.x) + 20;
		}
		
		// A pointer near or above the middle height puts the tip 80 below it, otherwise 40 below;
		// z keeps the tip's own screen depth.
		if(Input.mousePosition.y + 60 > Screen.height*.5f ) 
		{
			aux2 = Mathf.FloorToInt(Input.mousePosition.y) - 80;
		}else
		{
			aux2 = Mathf.FloorToInt(Input.mousePosition.y) - 40;
		}
		currentScreenPoint = new Vector3(aux, aux2, screenPoint.z);
		currentPos = Ma.UICamera.ScreenToWorldPoint(currentScreenPoint);
		transform.position = new Vector3(Mathf.FloorToInt(currentPos.x), Mathf.FloorToInt(currentPos.y), Mathf.FloorToInt(currentPos.z));
	}

	public void RefreshTip()
	{
		// ShowTip must have run first, because it is what stores IMOvar.
		ShowTip(IMOvar);
	}

	public void ShowTip(ItemMouseOver IMO)
	{
		// The tip is parked off-screen with visible false, so it stays hidden on the early returns
		// and Update does not move it before it is filled.
		transform.position = new Vector3(-10000, -10000, 0);
		this.gameObject.SetActive (true);
		visible = false;
		IMOvar = IMO;
		
		string objectName = IMO.transform.gameObject.name;
		// Within five minutes of the hour, or at the first hour THoursMin, only a channel and
		// audience description is set (10:57, for example); the ad tip itself stays hidden.
		if(Ma.Gt.tHours == Ma.Gc.THoursMin || Ma.Gt.tMinutes < 5 || Ma.Gt.tMinutes > 55 )
		{
			IMO.description = Ma.Gc.Players[Ma.TvPicture.playerAct].pChannelName +
				"\n" + Ma.Gts.TheTxt[180,Ma.Gc.Lang].Replace("%NUM%",Ma.FormatAudience(Ma.Gc.Players[Ma.TvPicture.playerAct].pChannelAudience));
			return;
		}
		// Reads the hero's current block from dayBlock slice 1; a bAd of -1 means no ad, so tvmask
		// gets no text and other objects get text 318.
		Block theBlock = Ma.Au.dayBlock[1,Ma.HeroScript.pInt,Ma.Gc.ActBlock];
		if(theBlock.bAd == -1)
		{
			if(objectName == "tvmask")
			{
				IMO.description = string.Empty;
			}else
			{
				IMO.description = Ma.Gts.TheTxt[318,Ma.Gc.Lang];
			}
			return;
		}else{
			// The description is cleared and the general tip is hidden, so only this tooltip
			// shows.
			IMO.description = string.Empty; 
		}

		Ma.tip.HideTip();
		
		Ad theAd = Ma.Gc.Ads[theBlock.bAd];

		int origin = theAd.aTarget;

		// A negative aTarget selects the "audience_none" icon; otherwise the sprite is "s_" plus
		// the audience name.
		if(origin > -1)
		{
			sIcon.sprite = Ma.resourcesClass.GetAudienceByName("s_" +Ma.Gc.AudienceGc[origin]);
		}else
		{
			sIcon.sprite = Ma.resourcesClass.GetAudienceByName("audience_none");
		}

		bool likeIt = Ma.Ads.CheckPlayerAdMovie(Ma.HeroScript.pInt, theBlock.bAd, Ma.Au.dayBlock[1,Ma.HeroScript.pInt,Ma.Gc.ActBlock].bMovie);

		// likeIt chooses the background, the arrow and text 316 or 317 together.
		if(likeIt)
		{
			sBg.sprite = Ma.resourcesClass.GetScreenByName("tipStats1");
			sArrow.sprite = Ma.resourcesClass.GetScreenByName("iconStatsUp");
			tAudience.text = Ma.Gts.TheTxt[316,Ma.Gc.Lang];
		}else
		{
			sBg.sprite = Ma.resourcesClass.GetScreenByName("tipStats2");
			sArrow.sprite = Ma.resourcesClass.GetScreenByName("iconStatsDown");
			tAudience.text = Ma.Gts.TheTxt[317,Ma.Gc.Lang];
		}

		int percent = theAd.aPercent;
		// The bonus lowers the percent: 10 minus 2 with an audience of 50000 gives ceil(0.01 *
		// 50000 * 8) = 4000, with the value floored at 0.
		percent = percent - Ma.Wo.GetBonusAdsAudience(Ma.HeroScript.pInt);
		
		int value = Mathf.CeilToInt(0.01f *  Ma.HeroScript.pChannelAudience * percent);
		if(value < 0)
		{
			value = 0;
		}
		// Shows the next run: 2 blocks done of 5 displays "(3/5)".
		tMovie.text = theAd.aName.ToUpper() + " (" + (theAd.aBlocksDone+1) + "/" + theAd.aBlocks + ")";
		tRating.text = Ma.Gts.TheTxt[180,Ma.Gc.Lang].Replace("%NUM%", "("+ percent + "%) " + Ma.FormatAudience(value));
		
		// Set last, so positioning begins only after the content is filled in.
		visible = true;
	}
	
	public void HideTip()
	{	
		visible = false;
		this.gameObject.SetActive (false);
	}
}
