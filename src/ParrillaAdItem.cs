/*
 * Runs one ad entry in a schedule grid. Awake finds the child renderers by name and sets their
 * draw order. SetAd fills the sprites and text from the ad stored at adId. Once ads are loaded,
 * Update shows or hides the entry depending on where it sits on screen. Mouse handlers show a
 * tooltip and start a drag, and on release a raycast finds the day slot under the cursor and
 * assigns the dragged ad there.
 */
using UnityEngine;
using System;

public class ParrillaAdItem : MonoBehaviour 
{
	public int adId;
	private TextMesh theTxt;
	private TextMesh theTxtType;
	private SpriteRenderer theFoot;
	private SpriteRenderer theBg;
	private SpriteRenderer thePirate;
	private SpriteRenderer theAward;
	private SpriteRenderer theBgIcon;
	private SpriteRenderer theIcon;
	private SpriteRenderer theBlock;
	private SpriteRenderer theExpire;
	public MainClass Ma;
	private RaycastHit2D hitm;
	/// <summary>
	/// Records whether the child renderers and collider are currently switched on, so Load and
	/// Unload only act when the state actually changes.
	/// </summary>
	private bool enabled=true;
	private BoxCollider2D BC2D;
	private Vector3 lastMousePosition;
	
	void Awake()
	{
		foreach (Transform child in transform) 
		{				
			// Every child starts at order 23 on the ParrillaFilms layer; the icon background, foot
			// and hover background are moved down to 22 or 21 below so they draw behind the rest.
			child.GetComponent<Renderer>().sortingOrder=23;
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			if(child.name=="itemIcon")
			{
				theIcon=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="itemBlock")
			{
				theBlock=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="itemBgIcon")
			{
				theBgIcon=child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder=22;
			}
			else if(child.name=="itemPirate")
			{
				thePirate=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="itemAward")
			{
				theAward=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="itemTxt")
			{
				theTxt=child.GetComponent<TextMesh>();
			}
			else if(child.name=="itemTxtType")
			{
				theTxtType=child.GetComponent<TextMesh>();
			}
			else if(child.name=="itemFoot")
			{
				theFoot=child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder=21;
			}
			else if(child.name=="itemFreshness")
			{
				theExpire=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="itemBg")
			{
				theBg=child.GetComponent<SpriteRenderer>();
				// The hover background stays hidden until OnMouseOver turns it on.
				theBg.gameObject.SetActive(false);
				child.GetComponent<Renderer>().sortingOrder=21;
			}
		}
		BC2D=transform.GetComponent<BoxCollider2D>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if(Ma.Pa.PA.adsLoaded)
		{
			// Entries are kept only inside a vertical band that moves with the camera size. With
			// orthographicSize 360 the band is -240 to 80; with 300 it shifts down by 60, to -300
			// to 20.
			if(transform.position.y>80f-(360f-Camera.main.orthographicSize) || transform.position.y < -240f-(360f-Camera.main.orthographicSize))
			{
				Unload();
			}
			else
			{
				Load();
			}
		}
	}
	
	private void Unload()
	{
		if(enabled)
		{
			foreach (Transform child in transform) 
			{
				if(child.GetComponent<Renderer>()!=null)
					child.GetComponent<Renderer>().enabled=false;
			}
			BC2D.enabled=false;
			enabled=false;
		}
	}
	
	private void Load()
	{
		if(!enabled)
		{
			foreach (Transform child in transform) 
			{
				if(child.GetComponent<Renderer>()!=null)
					child.GetComponent<Renderer>().enabled=true;
			}
			BC2D.enabled=true;
			enabled=true;
		}
	}
	
	public void SetAd(int id)
	{
		adId=id;
		Ad lAd=Ma.Gc.Ads[adId];
		theFoot.sprite=Ma.resourcesClass.GetParrillaByName("itemFootAd");
		// A target of -1 means no audience target, so the generic icon is used.
		if(lAd.aTarget>-1)
		{
			theIcon.sprite=Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[lAd.aTarget]);
		}
		else
		{
			theIcon.sprite=Ma.resourcesClass.GetAudienceByName("audience_none");
		}
		// The sprite name comes from the blocks still to be shown; 3 blocks with 1 done gives
		// "adblocks2".
		theBlock.sprite=Ma.resourcesClass.GetParrillaByName("adblocks"+(lAd.aBlocks-lAd.aBlocksDone));
		theTxt.text=lAd.aName.ToUpper();
		// The required percent is lowered by a bonus. The rating is ceil(audience × percent /
		// 100), clamped at 0; audience 1000 at 45% gives 450.
		int lPercent=lAd.aPercent-Ma.Wo.GetBonusAdsAudience(Ma.HeroScript.pInt);
		int lRating=Mathf.CeilToInt(0.01f*Ma.HeroScript.pChannelAudience*lPercent);
		if(lRating<0)lRating=0;
		theTxtType.text="<color='#d9f5ff'>"+Ma.FormatGold(lRating)+"</color>" +" ("+lPercent+"%)";
		// Under 41% is shown as easy, over 75% as hard, and 41 to 75 inclusive as medium.
		if(lPercent<41)
		{
			theTxtType.color=Ma.Gc.CAdEasy;
		}
		else if(lPercent>75)
		{
			theTxtType.color=Ma.Gc.CAdHard;
		}
		else
		{
			theTxtType.color=Ma.Gc.CAdMedium;
		}

		thePirate.gameObject.SetActive(false);
		theAward.gameObject.SetActive(false);
		theTxt.transform.localPosition=new Vector2(79.5f, 14.5f);
		theTxtType.transform.localPosition=new Vector2(79.5f, 1.5f);
		theIcon.transform.localPosition=new Vector2(10.5f, 4.0f);
		theBlock.transform.localPosition=new Vector2(50.5f, 7.5f);
		theExpire.transform.localPosition=new Vector2(50.5f, -5f);
		theExpire.sprite=Ma.resourcesClass.GetParrillaByName("parrillaExpire"+(lAd.aExpire-lAd.aExpireDone));
		theBgIcon.gameObject.SetActive(false);
	}
		
	void OnMouseOver()
	{
		if(enabled)
		{
			// No tooltip or highlight while an ad is being dragged.
			if(!Ma.AdTip.dragging)
			{
				Ma.AdTip.ShowTip(adId);
				theBg.gameObject.SetActive(true);
				Ma.Pa.Hover(2);
			}
		}
	}
	
	void OnMouseExit()
	{
		theBg.gameObject.SetActive(false);
		Ma.AdTip.HideTip();
		// The hover state is left in place while dragging, so the drag keeps its highlight.
		if(!Ma.AdTip.dragging)
		{
			Ma.Pa.ResetHover();
		}
	}
	
	void OnMouseUp()
	{
		Ma.Pa.ResetHover();
		Ma.AdTip.StopDrag();
		// A zero-direction ray acts as a point test under the cursor in the UI camera's world
		// space.
		hitm=Physics2D.Raycast(Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if (hitm.collider != null)
		{
			if(hitm.transform.name!="parrillaAd")
			{
				return;
			}
			// Slot parents are named "Parrilla_" plus a day number; the dragged tip's idAd is
			// placed, not this item's adId.
			if(hitm.transform.parent.name.Contains("Parrilla_"))
			{
				string lhitname=hitm.transform.parent.name.Replace("Parrilla_",string.Empty);
				int lDay=int.Parse(lhitname);
				Ma.Pa.setBlock(lDay, -1, -1, Ma.AdTip.idAd);
			}
		}
		Ma.AdTip.HideTip();
		Ma.MovieTip.HideTip();
		Ma.MarketingTip.HideTip();
	}	
		
	void OnMouseDown()
	{
		lastMousePosition=Input.mousePosition;
	}
	
	void OnMouseDrag()
	{
		// On tablets a drag only starts after the pointer moves MinDragDistance from the press
		// point, so taps do not drag.
		if(Ma.Gc.IsTablet)
		{
			if((Input.mousePosition-lastMousePosition).magnitude<Ma.Gc.MinDragDistance)
			{
				return;
			}
		}
		Ma.AdTip.Drag();
	}
}
