/*
 * Runs a modal antenna map that places one button for each owned cell of Ma.Gc.AntenaMap on a
 * background grid and shows a popup with an antenna's audiences, cost and potency. DoMapAntenas
 * computes the grid step sizes and refreshes availableAntenas. PosIcon and SetPopup then rely on
 * those values to place the hover icon and the popup next to it. ShowScreen blocks the hero and
 * pauses the game, and HideScreen undoes both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenAntenas : MonoBehaviour
{
	public MainClass Ma;
	public GameObject thePrefab;
	/// <summary>
	/// Starts true so the HideScreen call from Start passes its guard.
	/// </summary>
	public bool screenEnabled=true;
	public int availableAntenas;
	public int ownedAntenas;
	private Transform elevatorMap;//container background
	private Transform popup;
	private Vector3 vectorAuxiliar;
	private Transform antenaIcon;
	private float stepWidth;
	private float stepHeight;
	private float adjustX;
	private TextMesh potencyTxt;
	private TextMesh costTxt;
	private TextMesh antenaExplainTxt;
	private TextMesh viewersTxt;
	private TextMesh availableTxt;
	private SpriteRenderer audience0;
	private SpriteRenderer audience1;
	private SpriteRenderer antenaIconSpr;
	private SpriteRenderer popupSpr;
	private Color32 cAB;
	private Color32 cAG;
	private Color32 cAR;

	void Awake () 
	{
		elevatorMap=base.transform.Find("Background").transform;
		popup=base.transform.Find("Popup").transform;
		popupSpr=popup.GetComponent<SpriteRenderer>();
		potencyTxt= popup.Find("potencyTxt").GetComponent<TextMesh>();
		costTxt= popup.Find("costTxt").GetComponent<TextMesh>();
		antenaIcon=base.transform.Find("antenaIcon").transform;
		antenaIconSpr=antenaIcon.GetComponent<SpriteRenderer>();
		viewersTxt=base.transform.Find("viewersTxt").GetComponent<TextMesh>();
		availableTxt=base.transform.Find("availableTxt").GetComponent<TextMesh>();
		audience0=popup.Find("audience0").GetComponent<SpriteRenderer>();
		audience1=popup.Find("audience1").GetComponent<SpriteRenderer>();

		IEnumerator theEnum = base.transform.GetEnumerator ();
		theEnum.Reset ();
		while (theEnum.MoveNext())
		{
			Transform child=(Transform) theEnum.Current;
			if( child.gameObject.GetComponent<Renderer>() != null ) 
			{
				if(child.gameObject.name != "Background" &&
				   child.gameObject.name != "BgWindow")
				{
					// Most renderers draw at order 104, above the two backgrounds, which keep
					// their own order.
					child.gameObject.GetComponent<Renderer>().sortingOrder = 104;
					child.gameObject.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				}
				if(child.gameObject.name == "Popup")
				{
					// The popup itself draws at 204 and its renderer children at 205, so its texts
					// and audience icons appear above its own sprite.
					child.gameObject.GetComponent<Renderer>().sortingOrder = 204;
					foreach (Transform childb in child) 
					{
						if( childb.gameObject.GetComponent<Renderer>() != null ) 
						{
							childb.gameObject.GetComponent<Renderer>().sortingOrder = 205;
							childb.gameObject.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						}

					}
				}
				if(child.gameObject.name == "antenaExplainTxt")
				{
					antenaExplainTxt=child.gameObject.GetComponent<TextMesh>();
				}
			}
		}
		cAB = new Color32(64,144,255,255);
		cAG = new Color32(111,255,83,255);
		cAR = new Color32(255,50,50,255);
	}

	// Use this for initialization
	void Start ()
	{
		HideScreen();
	}
	public void ShowPopup()
	{
		popup.gameObject.SetActive (true);

	}

	public void HidePopup()
	{
		antenaIcon.gameObject.SetActive (false);
		popup.gameObject.SetActive (false);
	}
	public void PosIcon(int x, int y, bool visible)
	{
		// Converts grid cell (x, y) to a local position using the same origin and step sizes as
		// the buttons in DoMapAntenas, rounded up to whole units. For example, with stepWidth 90,
		// moving x from 2 to 3 shifts the icon 90 units right.
		antenaIcon.localPosition=new Vector2(Mathf.Ceil(elevatorMap.localPosition.x-445f+adjustX+(stepWidth*x)),Mathf.Ceil(elevatorMap.localPosition.y+235f-(stepHeight*y)));
		antenaIcon.gameObject.SetActive(visible);
		// The icon is tinted translucent red once no antennas are available, using the count from
		// the last SetText.
		if (availableAntenas > 0)
		{
			antenaIconSpr.color = new Color32(255,255,255,150);
		}else
		{
			antenaIconSpr.color = new Color32(255,0,0,150);
		}
	}
	public void SetPopup(Antena theAntena)
	{
		// Anchors the popup to the icon's current position, so PosIcon must run first.
		popup.localPosition=antenaIcon.localPosition+new Vector3(6.5f,15f,0);

		audience0.sprite=null;
		audience1.sprite=null;
		// The second audience sprite is shown only when the first is set.
		if (theAntena.audience0 > -1)
		{
			audience0.sprite=Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[theAntena.audience0]);
			if (theAntena.audience1 > -1)
			{
				audience1.sprite=Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[theAntena.audience1]);
			}
		}

		int cost;
		int potency;

		// For a free cell, cost and potency are computed for the hero's pInt. For an owned cell,
		// the stored final values are shown.
		if (theAntena.owner == -1)
		{
			cost = Ma.ATs.GetAntenaCost(Ma.HeroScript.pInt,theAntena);
			potency = Ma.ATs.GetAntenaPotency(Ma.HeroScript.pInt,theAntena);
		}else
		{
			potency = theAntena.viewersFinal;
			cost = theAntena.costFinal;
			costTxt.text = "";
		}

		costTxt.text=Ma.Gts.TheTxt[521, Ma.Gc.Lang].Replace("%COS%",Ma.FormatGold(cost));
		potencyTxt.text=Ma.Gts.TheTxt[520, Ma.Gc.Lang].Replace("%POT%",Ma.FormatAudience(potency));

		// Free cells get a white popup and owners 0, 1 and 2 get cAB, cAG and cAR. Any other owner
		// value keeps the previous colour.
		if (theAntena.owner == -1)
		{
			popupSpr.color = Ma.Gc.Cwhite;
		}else if(theAntena.owner == 0)
		{
			popupSpr.color = cAB;
		}else if(theAntena.owner == 1)
		{
			popupSpr.color = cAG;
		}else if(theAntena.owner == 2)
		{
			popupSpr.color = cAR;
		}
	}
	public void DoMapAntenas()
	{
		RemoveAntenas();
		// Step sizes are the map size divided by the cell count on each axis, and adjustX nudges
		// every column right by 40% of one step.
		stepWidth=Ma.Gc.AntenaMapWidth/Ma.Gc.AntenaMapX;
		stepHeight=Ma.Gc.AntenaMapHeigt/Ma.Gc.AntenaMapY;
		adjustX=stepWidth*.4f;
		GameObject theAd4Buy;
		Antena theAntena;
		AntenaButton theAntenaB;
		int counter=0;
		for (int i=0;i<Ma.Gc.AntenaMapX;i++)
		{
			for (int j=0;j<Ma.Gc.AntenaMapY;j++)
			{
				theAntena=Ma.Gc.AntenaMap[i,j];
				
				// Only cells with an owner get a button, and its sprite is chosen by the owner
				// index.
				if (theAntena.owner > -1)
				{
					theAd4Buy = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					
					theAntenaB = theAd4Buy.GetComponent<AntenaButton> ();
					theAd4Buy.transform.parent = transform;
					theAd4Buy.GetComponent<SpriteRenderer>().sprite=Ma.resourcesClass.GetAudienceByName("antenaP"+theAntena.owner);
					theAd4Buy.name = "antena_"+counter;
					theAd4Buy.tag = "AntenaCloned";
					theAntenaB.Ma=Ma;
					theAntenaB.antenaX=i;
					theAntenaB.antenaY=j;
					theAntenaB.theAntena=theAntena;
					// z = -2 places the buttons in front of the background on the camera axis.
					theAd4Buy.transform.localPosition = new Vector3 (elevatorMap.localPosition.x-445f+adjustX+(stepWidth*i), 
					                elevatorMap.localPosition.y+235f-(stepHeight*j), -2);
					counter++;
				}
			}
		}
		// SetText runs after the buttons are placed and refreshes availableAntenas, which PosIcon
		// reads for its tint.
		SetText ();
	}
	public void RefreshMap()
	{
		RemoveAntenas();
		DoMapAntenas();
	}
	public void RemoveAntenas()
	{
		GameObject[] clones;
		clones =  GameObject.FindGameObjectsWithTag("AntenaCloned");
		if(clones.Length >0){
			foreach(GameObject cl in clones){
				Destroy(cl);
			}
		}
	}
	void SetText()
	{
		viewersTxt.text=Ma.Gts.TheTxt[180, Ma.Gc.Lang].Replace("%NUM%",Ma.FormatAudience(Ma.HeroScript.pChannelAudience));

		availableAntenas=Ma.ATs.GetAvailableAntenas(Ma.HeroScript.pInt);
		ownedAntenas=Ma.ATs.GetOwnedAntenas(Ma.HeroScript.pInt);
		availableTxt.text=Ma.Gts.TheTxt[525, Ma.Gc.Lang].Replace("%NUMA%",availableAntenas.ToString());
		availableTxt.text=availableTxt.text.Replace("%NUMO%",ownedAntenas.ToString());
		// The count text turns green when at least one antenna is available.
		if (availableAntenas >= 1)
		{
			availableTxt.color=new Color32(85,165,16,255);
		}else
		{
			availableTxt.color=new Color32(199,220,255,255);
		}
	}
	public void ShowScreen()
	{
		if (screenEnabled)
			return;
		Vector3 tmp;
		// When Ma.LaT sits below world y 250, the explanation text is moved to local y -306.
		if (Ma.LaT.transform.position.y < 250)
		{
			tmp=antenaExplainTxt.transform.localPosition;
			antenaExplainTxt.transform.localPosition = new Vector3(tmp.x, -306, tmp.z);
		}
		Ma.HeroScript.pBlocked=true;
		Ma.HeroAnimator.SetInteger ("Direction",0);
		Ma.IsModalScreen=true;
		gameObject.SetActive(true);
		screenEnabled=true;
		Ma.ShowMask();
		// The popup and icon start hidden, and PosIcon and ShowPopup make them visible.
		HidePopup();

		DoMapAntenas();

		// Pauses the game while the map is open. HideScreen calls SetPause with false.
		Ma.SetPause(true,false,false);
	}
	public void HideScreen()
	{
		if (!screenEnabled)
			return;
		RemoveAntenas();
		screenEnabled=false;
		Ma.HideMask();
		Ma.IsModalScreen=false;
		gameObject.SetActive(false);
		// The hero is unblocked only if it was blocked.
		if(Ma.HeroScript!=null && Ma.HeroScript.pBlocked){
			Ma.HeroScript.pBlocked=false;
		}
		Ma.SetPause(false,false,false);
	}
}
