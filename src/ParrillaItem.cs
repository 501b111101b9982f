/*
 * Drives one cell of a schedule grid, identified by the number in its parent's name. Awake finds
 * the child renderers and text meshes by name and sets their sorting order. Outside code fills the
 * cell with one of the setText variants or with setEmpty/setEmptyAd, then recolors it with the
 * setLive, setPast, setBlocked and setAwards families. Those later calls detect an empty cell by
 * comparing the label against the cached placeholder. Mouse handlers show tips, pick up the cell's
 * content into one of four drag objects on press, and drop it on release into whatever cell is
 * under the pointer.
 */
using UnityEngine;

public class ParrillaItem : MonoBehaviour {
	
	public MainClass Ma;

	/// <summary>
	/// Hover component on the parrillaQuest child; setQuest writes its description.
	/// </summary>
	private ItemMouseOver pQuestIMO;

	/// <summary>
	/// These references are filled in Awake by child name, and the methods below assume each
	/// matching child existed.
	/// </summary>
	private Transform pSpr;
	private Transform pSprH;
	private Transform pQuest;
	
	private SpriteRenderer pSprR;
	private SpriteRenderer pSprHSprite;
	
	/// <summary>
	/// The main label's text also serves as a state marker: many setters compare it with `empty` to
	/// tell a placeholder cell from a filled one. The S meshes sit one sorting step below their
	/// partners, and only the ad, marketing and fidelity setters write their text.
	/// </summary>
	private TextMesh pTxt_mesh;
	private TextMesh pTxtS_mesh;
	private TextMesh pNTxt_mesh;
	private TextMesh pNTxtS_mesh;

	/// <summary>
	/// Every Color32 below is assigned once in Awake and only read afterwards.
	/// </summary>
	private Color32 colOn;
	private Color32 colSOn;
	
	private Color32 colFilmWaitTxt;
	private Color32 colLiveBg;
	private Color32 colLiveTxt;
	private Color32 colPastBg;
	private Color32 colPastTxt;
	
	private Color32 colAdOkBg;
	private Color32 colAdOkTxt;
	private Color32 colAdKoBg;
	private Color32 colAdKoTxt;
	
	private Color32 colEmptyBg;
	private Color32 colEmptyTxt;
		
	private Color32 colAwards;
	private Color32 colAwardsTxt;
	
	private Color32 colPastMovieBg;
	private Color32 colPastMovieTxt;
	
	private Color32 colAdOkBgLive;
	private Color32 colAdKoBgLive;
	
	private Color32 colAdOkBgPast;
	private Color32 colAdKoBgPast;
	private Color32 colAdOkTxtPast;
	private Color32 colAdKoTxtPast;

	private Color32 colHoverGreen;
	private Color32 colHoverRed;
	
	private Color32 colNews;
	private Color32 colNewsTxt;

	private Color32 colMkt;
	private Color32 colMktTxt;
	
	private Color originalColor;
	
	/// <summary>
	/// On sprites for one-, two- and three-block items, loaded lazily by setText. setBlocked
	/// compares the current sprite to them by reference to pick the matching Off sprite.
	/// </summary>
	private Sprite sprBlocks1;
	private Sprite sprBlocks2;
	private Sprite sprBlocks3;
	/// <summary>
	/// Set by setText when num is 1 or -1. Cleared when setText hides the sprite or when
	/// OnMouseDown picks the content up. The setBlocked methods branch on it.
	/// </summary>
	private bool sprEnabled;
	
	/// <summary>
	/// Parsed in Awake from the parent name; a parent named "Parrilla_7" gives 7. Used as the third
	/// index into Ma.Au.dayBlock.
	/// </summary>
	private int myId;	
	
	/// <summary>
	/// A value of -1 means nothing of that kind is in the cell. The handlers test movie, then ad,
	/// then marketing, then fidelity, so the first id above -1 decides the branch.
	/// </summary>
	public int mkId = -1;
	public int movieId = -1;
	public int adId = -1;
	public int fId = -1;
	
	/// <summary>
	/// ItemMouseOver on this same object, enabled only while a marketing or fidelity item is
	/// hovered.
	/// </summary>
	private ItemMouseOver IMO;
	
	/// <summary>
	/// Stays string.Empty until DoEmpty builds the placeholder. The `pTxt_mesh.text==empty` checks
	/// only recognise cells that setEmpty or setEmptyAd has written.
	/// </summary>
	private string empty = string.Empty;

	void Awake()
	{
		IMO=GetComponent<ItemMouseOver>();
		
		colLiveBg=new Color32(63, 107, 126, 255);
		colLiveTxt=new Color32(255, 255, 255, 255);
		
		colPastBg=new Color32(215, 215, 215, 255);
		colPastTxt=new Color32(125, 125, 125, 255);
		
		colPastMovieBg=new Color32(198, 218, 230, 255);
		colPastMovieTxt=new Color32(108, 123, 138, 255);
		
		colAdOkBgPast=new Color32(67, 135, 103, 255);
		colAdOkTxtPast=new Color32(96, 161, 130, 255);
		colAdOkBg=new Color32(62, 161, 83, 255);
		colAdOkBgLive=new Color32(25, 163, 100, 255);
		colAdOkTxt=new Color32(70, 233, 153, 255);
		
		colAdKoBgPast=new Color32(165, 110, 110, 255);
		colAdKoTxtPast=new Color32(191, 135, 135, 255);
		
		colAdKoBg=new Color32(255, 131, 131, 255);
		colAdKoBgLive=new Color32(188, 62, 62, 255);
		colAdKoTxt=new Color32(163, 30, 44, 255);
		
		colEmptyBg=new Color32(255, 255, 255, 255);
		colEmptyTxt=new Color32(160, 160, 160, 255);
		
		colOn=new Color32(4, 122, 158, 255);
		colSOn=new Color32(224, 245, 252, 255);
		
		colHoverGreen=new Color32(255, 255, 169, 255);
		colHoverRed=new Color32(223, 77, 77, 255);
		
		colNews=new Color32(203, 75, 223, 255);
		colNewsTxt=new Color32(240, 191, 248, 255);
		
		colMkt=new Color32(244, 215, 253, 255);
		colMktTxt=new Color32(87, 104, 174, 255);
		
		colAwards=new Color32(255, 250, 107, 255);
		colAwardsTxt=new Color32(176, 113, 0, 255);

		// Children are matched by exact name, and any other child is ignored. The sorting orders
		// stack hover 18, sprite 20, label shadow 21, label 22, number shadow 23, number 24, all
		// on FloatLayout.
		foreach (Transform child in transform)
		{		
			if(child.name=="parrillaSpr")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=20;
				
				pSpr=child;
				pSprR=child.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="parrillaSprHover")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=18;

				pSprH=child;
				// The hover sprite starts hidden and appears only through Hover or HoverBad.
				pSprH.gameObject.SetActive(false);
				pSprHSprite=pSprH.GetComponent<SpriteRenderer>();
			}
			else if(child.name=="parrillaTxt")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=22;
				
				pTxt_mesh=child.GetComponent<TextMesh>();
			}
			else if(child.name=="parrillaTxtS")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=21;
				
				pTxtS_mesh=child.GetComponent<TextMesh>();
			}
			else if(child.name=="parrillaNumTxt")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=24;
				
				pNTxt_mesh=child.GetComponent<TextMesh>();
			}
			else if(child.name=="parrillaNumTxtS")
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=23;
				
				pNTxtS_mesh=child.GetComponent<TextMesh>();
			}
			else if(child.name=="parrillaQuest")
			{
				pQuest=child;
				pQuestIMO=child.GetComponent<ItemMouseOver>();
			}
		}
		
		// Requires a parent named "Parrilla_" followed by an integer. int.Parse throws on anything
		// else.
		string tStName=transform.parent.name.Replace("Parrilla_",string.Empty);
		myId=int.Parse(tStName);
	}

	/// <summary>
	/// Builds the placeholder once, as "&lt;" plus localized text 512 plus "&gt;". If TheTxt is
	/// still null, `empty` stays string.Empty and the next call tries again. Once set, the
	/// placeholder is never rebuilt, so it keeps the language active at that first call.
	/// </summary>
	void DoEmpty()
	{
		if(empty==string.Empty && Ma.Gts.TheTxt!=null) 
		{
			empty="<"+Ma.Gts.TheTxt[512,Ma.Gc.Lang]+">";
		}
	}
	
	/// <summary>
	/// Hover and HoverBad show the hover sprite with a green or red tint, and ResetHover hides it
	/// again.
	/// </summary>
	public void Hover()
	{
		pSprH.gameObject.SetActive(true);
		pSprHSprite.color=colHoverGreen;
	}
	public void HoverBad()
	{
		pSprH.gameObject.SetActive(true);
		pSprHSprite.color=colHoverRed;
	}
	public void ResetHover()
	{
		pSprH.gameObject.SetActive(false);
	}
	
	void OnMouseOver()
	{
		// No tips are shown while any of the four drags is active.
		if(Ma.movieDrag.isEnabled || Ma.adDrag.isEnabled || Ma.marketingDrag.isEnabled || Ma.fidelityDrag.isEnabled) return;
		
		if(movieId>-1)
		{
			Ma.MovieTip.ShowTip(movieId);
		}
		else if(adId>-1)
		{
			Ma.AdTip.ShowTip(adId);
		}
		else if(mkId>-1)
		{
			IMO.enabled=true;

			// The description is built only when blank, so it is created once per hover.
			// OnMouseExit clears it, so the next hover rebuilds it with current values.
			if(IMO.description==string.Empty)
			{
				IMO.description=Ma.Gts.TheMarketingsDesc[0,Ma.Gc.Lang].Replace("%BONUS%",Ma.Gc.Marketings[mkId].maIncrement.ToString());
			}

		}
		else if(fId>-1)
		{
			IMO.enabled=true;
			
			if(IMO.description==string.Empty)
			{
				// Fills text 445's %BONUS%, %GENRE% and %AUDIENCE% placeholders from the fidelity
				// entry at fId.
				Fidelity tFi=Ma.Gc.Fidelitys[fId];
				string tVal=Ma.Gts.TheTxt[445,Ma.Gc.Lang];
				tVal=tVal.Replace("%BONUS%",tFi.fBonus.ToString());
				tVal=tVal.Replace("%GENRE%",Ma.Gts.GetGenreTxt(tFi.fTarget));
				tVal=tVal.Replace("%AUDIENCE%",Ma.Gts.Text4Audience(Ma.FIs.getAudienceFromFidelity(tFi.fTarget)));

				IMO.description=tVal;
			}
			
		}
		else if(IMO!=null) 
		{
			IMO.doExit();
			IMO.description=string.Empty;
			
			IMO.enabled=false;
		}
	}
	
	/// <summary>
	/// Tips are hidden only when no movie, ad or marketing drag is running. The IMO reset below
	/// runs in every case.
	/// </summary>
	void OnMouseExit()
	{
		if(!Ma.movieDrag.isEnabled && !Ma.adDrag.isEnabled && !Ma.marketingDrag.isEnabled)
		{
			if(movieId>-1)
			{
				Ma.MovieTip.HideTip();
			}
			else if(adId>-1)
			{
				Ma.AdTip.HideTip();
			}
		}
		
		if(IMO!=null) 
		{
			IMO.doExit();
			IMO.description=string.Empty;
			IMO.enabled=false;
		}
	}

	/// <summary>
	/// The press first hides any tip, then calls Ma.Pa.Hover with a code per kind: 1 movie, 2 ad, 0
	/// marketing, 4 fidelity.
	/// </summary>
	void OnMouseDown()
	{
		if(movieId>-1)
		{
			Ma.MovieTip.HideTip();
		}
		else if(adId>-1)
		{
			Ma.AdTip.HideTip();
		}

		if(movieId>-1)
		{
			Ma.Pa.Hover(1);
		}
		else if(adId>-1)
		{
			Ma.Pa.Hover(2);
		}
		else if(mkId>-1)
		{
			Ma.Pa.Hover(0);
		}
		else if(fId>-1)
		{
			Ma.Pa.Hover(4);
		}


		// A drag starts only if this object's name matches the kind and the day block at [dayAct,
		// pInt, myId] is not locked. The drag is handed the block's stored content before
		// releaseBlock runs. releaseBlock takes a kind code: 2 movie, 3 ad, 1 marketing, 4
		// fidelity.
		if(name=="parrillaFilm" && movieId>-1)
		{
			if(!Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bBlocked)
			{
				Ma.movieDrag.Show(Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bMovie);

				// Event movies replace the highlight code 1 set above with code 3.
				if(Ma.Gc.Movies[Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bMovie].mEventMovie)
				{
					Ma.Pa.ResetHover();
					Ma.Pa.Hover(3);
				}

				Ma.Au.releaseBlock(Ma.Pa.dayAct, Ma.HeroScript.pInt, myId, 2);
				sprEnabled=false;
			}
		}
		else if(name=="parrillaAd" && adId>-1)
		{
			if(!Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bBlockedAd)
			{
				Ma.adDrag.Show(Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bAd);
				Ma.Au.releaseBlock(Ma.Pa.dayAct, Ma.HeroScript.pInt, myId, 3);
				sprEnabled=false;
			}
		}
		else if(name=="parrillaMarketing" && mkId>-1)
		{
			if(!Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bBlockedMarketing)
			{
				Ma.marketingDrag.Show(Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bMarketing);
				Ma.Au.releaseBlock(Ma.Pa.dayAct, Ma.HeroScript.pInt, myId, 1);
				sprEnabled=false;
			}
		}
		else if(name=="parrillaMarketing" && fId>-1)
		{
			if(!Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bBlockedMarketing)
			{
				Ma.fidelityDrag.Show(Ma.Au.dayBlock[Ma.Pa.dayAct,Ma.HeroScript.pInt,myId].bFidelity);
				Ma.Au.releaseBlock(Ma.Pa.dayAct, Ma.HeroScript.pInt, myId, 4);
				sprEnabled=false;
			}
		}
	}

	/// <summary>
	/// Unity delivers OnMouseUp to the collider that was pressed, so the drop target is found by a
	/// zero-length 2D raycast at the pointer. Only the active drag's branch runs.
	/// </summary>
	void OnMouseUp()
	{
		RaycastHit2D tRay;
		
		// Clears the highlight that OnMouseDown requested.
		Ma.Pa.ResetHover();
		
		if(Ma.movieDrag.isEnabled)
		{
			tRay=Physics2D.Raycast((Vector2)Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			if(tRay.collider!=null)
			{
				// Dropping on an object with a different name, or on nothing, hides the drag
				// without placing it.
				if(tRay.transform.name!="parrillaFilm")
				{
					Ma.movieDrag.Hide();
					return;
				}
				
				if(tRay.transform.parent.name.Contains("Parrilla_"))
				{
					// The target index comes from the hit object's parent name, as in Awake. The
					// setBlock arguments are (cell, marketing, movie, ad), with -1 for the unused
					// slots.
					string tStName=tRay.transform.parent.name.Replace("Parrilla_",string.Empty);
					int tId=int.Parse(tStName);
					Ma.Pa.setBlock(tId,-1,Ma.movieDrag.idMovie,-1);
				}
			}
			
			Ma.movieDrag.Hide();
		}
		else if(Ma.adDrag.isEnabled)
		{
			tRay=Physics2D.Raycast((Vector2)Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			if(tRay.collider!=null)
			{
				if(tRay.transform.name!="parrillaAd")
				{
					Ma.adDrag.Hide();
					return;
				}
				
				if(tRay.transform.parent.name.Contains("Parrilla_"))
				{
					string tStName=tRay.transform.parent.name.Replace("Parrilla_",string.Empty);
					int tId=int.Parse(tStName);
					Ma.Pa.setBlock(tId,-1,-1,Ma.adDrag.idAd);
				}
			}
			
			Ma.adDrag.Hide();
		}
		else if(Ma.marketingDrag.isEnabled)
		{
			tRay=Physics2D.Raycast((Vector2)Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			if(tRay.collider!=null)
			{
				if(tRay.transform.name!="parrillaMarketing")
				{
					Ma.marketingDrag.Hide();
					return;
				}
				
				if(tRay.transform.parent.name.Contains("Parrilla_"))
				{
					string tStName=tRay.transform.parent.name.Replace("Parrilla_",string.Empty);
					int tId=int.Parse(tStName);
					Ma.Pa.setBlock(tId,Ma.marketingDrag.idMk,-1,-1);
				}
			}
			
			Ma.marketingDrag.Hide();
		}
		else if(Ma.fidelityDrag.isEnabled)
		{
			tRay=Physics2D.Raycast((Vector2)Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			if(tRay.collider!=null)
			{
				if(tRay.transform.name!="parrillaMarketing")
				{
					Ma.fidelityDrag.Hide();
					return;
				}
				
				if(tRay.transform.parent.name.Contains("Parrilla_"))
				{
					string tStName=tRay.transform.parent.name.Replace("Parrilla_",string.Empty);
					int tId=int.Parse(tStName);
					Ma.Pa.setFidelity(tId,Ma.fidelityDrag.idF);
				}
			}
			
			Ma.fidelityDrag.Hide();
		}
	}
	
	/// <summary>
	/// Lays out a long-format item. num is the block's position within the item and blocks is its
	/// length. For a movie with episodeNum 2 of 10 episodes, num 1 and blocks 3, the number label
	/// reads "1/3 [&lt;text 209 with 2&gt;/10]". Later blocks get "2/3" and so on without the
	/// episode suffix. A num of 0 or below clears the number label.
	/// </summary>
	public void setText(string txt, int num, int blocks, int episodeNum)
	{
		string temp=string.Empty;
		if(movieId>-1 && num==1)
		{
			Movie tM=Ma.Gc.Movies[movieId];
			if(episodeNum>0)
			{
				temp=" ["+Ma.Gts.TheTxt[209,Ma.Gc.Lang].Replace("%NUM%",episodeNum.ToString())+"/"+tM.mEpisodes+"]";
			}
		}

		pTxt_mesh.text=Ma.CutTxt(txt,31).ToUpper();
		pTxt_mesh.color=colOn;
		pNTxt_mesh.color=colOn;
		
		if(num>0) pNTxt_mesh.text=num+"/"+blocks+temp;
		else pNTxt_mesh.text=string.Empty;
		
		// Only num 1 or -1 shows the sprite, chosen by blocks. A blocks value outside 1–3 keeps
		// whatever sprite was already there.
		if(num==1 || num==-1)
		{
			sprEnabled=true;
			pSpr.gameObject.SetActive(true);
			
			if(blocks==1)
			{
				if(sprBlocks1==null) sprBlocks1=Ma.resourcesClass.GetParrillaByName("pItems_L1_On");
				pSprR.sprite=sprBlocks1;
			}
			else if(blocks==2)
			{
				if(sprBlocks2==null) sprBlocks2=Ma.resourcesClass.GetParrillaByName("pItems_L2_On");
				pSprR.sprite=sprBlocks2;
			}
			else if(blocks==3)
			{
				if(sprBlocks3==null) sprBlocks3=Ma.resourcesClass.GetParrillaByName("pItems_L3_On");
				pSprR.sprite=sprBlocks3;
			}
		}
		else
		{
			pSpr.gameObject.SetActive(false);
			sprEnabled=false;
		}
		
		// Resets any state tint left by the setLive, setPast or setAwards calls.
		pSprR.color=Ma.Gc.Cwhite;
	}
	
	/// <summary>
	/// The quest tooltip has a header and always a rating line with one decimal, so 3.456 shows as
	/// 3.5. It adds a genre line only when qGenre is above -1, a min year only above 0, and a max
	/// year only below 2100. Labels are wrapped in grey rich-text color tags.
	/// </summary>
	public void setQuest(bool state)
	{
		if(state)
		{

			pQuest.gameObject.SetActive(true);

			Quest tQ=Ma.Gc.Quests[Ma.HeroScript.pQuestActive];
			string tVal=Ma.Gts.TheTxt[200,Ma.Gc.Lang]+"\n";

			if(tQ.qGenre>-1) tVal+="\n<color='#999'>"+Ma.Gts.TheTxt[194,Ma.Gc.Lang]+":</color> "+Ma.Gts.GetGenreTxt(tQ.qGenre);
			tVal+="\n<color='#999'>"+Ma.Gts.TheTxt[195,Ma.Gc.Lang]+":</color> "+tQ.qRating.ToString("F1");
			if(tQ.qMinYear>0) tVal+="\n<color='#999'>"+Ma.Gts.TheTxt[196,Ma.Gc.Lang]+":</color> "+tQ.qMinYear.ToString();
			if(tQ.qMaxYear<2100) tVal+="\n<color='#999'>"+Ma.Gts.TheTxt[197,Ma.Gc.Lang]+":</color> "+tQ.qMaxYear.ToString();
			
			pQuestIMO.description=tVal;

		}
		else
		{
			pQuest.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Short-format marketing label, limited to 13 through Ma.CutTxt and written to both the main
	/// and S meshes. The number label shows "--" only when num and blocks are both 0. The main
	/// colors end as colMkt/colMktTxt, overriding colOn, while the S meshes keep colSOn. sprBlocks1
	/// is overwritten with the S_On sprite on each call.
	/// </summary>
	public void setTextMarketing(string txt, int num, int blocks)
	{
		pTxt_mesh.text=pTxtS_mesh.text=Ma.CutTxt(txt.ToUpper(),13);
		pTxt_mesh.color=colOn;
		pNTxt_mesh.color=colOn;
		
		pTxtS_mesh.color=colSOn;
		pNTxtS_mesh.color=colSOn;
		
		if(num==0 && blocks==0)
		{
			pNTxt_mesh.text=pNTxtS_mesh.text="--";
		}
		else
		{
			pNTxt_mesh.text=pNTxtS_mesh.text=num+"/"+blocks;
		}

		sprBlocks1=Ma.resourcesClass.GetParrillaByName("pItems_S_On");
		pSprR.sprite=sprBlocks1;
		
		pSpr.gameObject.SetActive(true);
		pSprR.color=colMkt;
		
		pTxt_mesh.color=colMktTxt;
		pNTxt_mesh.color=colMktTxt;
	}
	
	public void setTextFidelity(string txt, int num, int blocks)
	{
		pTxt_mesh.text=pTxtS_mesh.text=Ma.CutTxt(txt.ToUpper(),13);
		pTxt_mesh.color=colOn;
		pNTxt_mesh.color=colOn;
		
		pTxtS_mesh.color=colSOn;
		pNTxtS_mesh.color=colSOn;
		
		if(num==0 && blocks==0)
		{
			pNTxt_mesh.text=pNTxtS_mesh.text="--";
		}
		else
		{
			pNTxt_mesh.text=pNTxtS_mesh.text=num+"/"+blocks;
		}

		// Appends " <" plus text 444 limited to 8 plus ">" to both number labels. With num 2 and
		// blocks 4 this gives "2/4 <…>", and with 0/0 it gives "-- <…>".
		pNTxt_mesh.text=pNTxtS_mesh.text=pNTxt_mesh.text+" <"+Ma.CutTxt(Ma.Gts.TheTxt[444,Ma.Gc.Lang],8)+">";

		sprBlocks1=Ma.resourcesClass.GetParrillaByName("pItems_S_On");
		pSprR.sprite=sprBlocks1;
		
		pSpr.gameObject.SetActive(true);
		pSprR.color=colNews;
		
		pTxt_mesh.color=colNewsTxt;
		pNTxt_mesh.color=colNewsTxt;
	}
	
	/// <summary>
	/// Ad labels allow 14 through Ma.CutTxt. The sprite is tinted white and then left as
	/// Clightgray, and the main texts end up white.
	/// </summary>
	public void setTextAd(string txt, int num, int blocks)
	{
		pTxt_mesh.text=pTxtS_mesh.text=Ma.CutTxt(txt.ToUpper(),14);
		pTxt_mesh.color=colOn;
		pNTxt_mesh.color=colOn;
		
		pTxtS_mesh.color=colSOn;
		pNTxtS_mesh.color=colSOn;
		
		if(num==0 && blocks==0)
		{
			pNTxt_mesh.text=pNTxtS_mesh.text="--";
		}
		else
		{
			pNTxt_mesh.text=pNTxtS_mesh.text=num+"/"+blocks;
		}

		sprBlocks1=Ma.resourcesClass.GetParrillaByName("pItems_S_On");
		pSprR.sprite=sprBlocks1;
		
		pSpr.gameObject.SetActive(true);
		pSprR.color=Ma.Gc.Cwhite;
		
		pTxt_mesh.color=Ma.Gc.Cwhite;
		pNTxt_mesh.color=Ma.Gc.Cwhite;
		
		pSprR.color=Ma.Gc.Clightgray;
	}
	
	/// <summary>
	/// DoEmpty runs first so `empty` exists before it is written to the label; that write is what
	/// later empty checks detect. The sprite is hidden but keeps L1_Off, so setters that only
	/// reactivate it on empty cells show that sprite.
	/// </summary>
	public void setEmpty()
	{
		DoEmpty();
		
		pSpr.gameObject.SetActive(false);
		
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");
		
		pSprR.color=colEmptyBg;
		pTxt_mesh.color=colEmptyTxt;
		pNTxt_mesh.color=colEmptyTxt;
		
		pTxt_mesh.text=empty;
		pNTxt_mesh.text=string.Empty;
	}
	
	public void setEmptyAd()
	{
		DoEmpty();
		
		pSpr.gameObject.SetActive(false);
		
		// setPastAd, setComingAd and setPastMarketing reactivate the sprite on empty cells without
		// setting one, so they show the S_Off set here.
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		
		pSprR.color=colEmptyBg;
		pTxt_mesh.color=colEmptyTxt;
		pNTxt_mesh.color=colEmptyTxt;
		
		pTxt_mesh.text=empty;
		pNTxt_mesh.text=string.Empty;
	}
	
	/// <summary>
	/// With the sprite enabled, swaps the current On sprite for its Off variant. A sprite that
	/// matches none of the cached ones is left as is. With the sprite disabled, only placeholder
	/// cells get an L1_Off sprite, so filled cells without a sprite are left alone.
	/// </summary>
	public void setBlocked()
	{		
		if(sprEnabled)
		{
			if(pSprR.sprite==sprBlocks1)
			{
				pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");
			}
			else if(pSprR.sprite==sprBlocks2)
			{
				pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L2_Off");
			}
			else if(pSprR.sprite==sprBlocks3)
			{
				pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L3_Off");
			}
		}
		else
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");
		}
	}
	
	/// <summary>
	/// Same rule as setBlocked, but both branches use the short S_Off sprite.
	/// </summary>
	public void setBlockedAd()
	{
		if(sprEnabled)
		{
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		}
		else
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		}
	}
	
	public void setBlockedMarketing()
	{
		if(sprEnabled)
		{
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
	     }
		else
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		}
	}

	/// <summary>
	/// Resets only the sprite tint; text colors set by setAwardsL/S stay.
	/// </summary>
	public void cleanAwards()
	{
		pSprR.color=Ma.Gc.Cwhite;
	}

	/// <summary>
	/// setAwardsL and setAwardsS differ only in the L1_Off versus S_Off sprite. The S meshes take
	/// Ma.Gc.Colive.
	/// </summary>
	public void setAwardsL()
	{
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");

		pSprR.color=colAwards;
		pTxt_mesh.color=colAwardsTxt;
		pTxtS_mesh.color=Ma.Gc.Colive;
		
		pNTxt_mesh.color=colAwardsTxt;
		pNTxtS_mesh.color=Ma.Gc.Colive;
	}

	public void setAwardsS()
	{
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		
		pSprR.color=colAwards;
		pTxt_mesh.color=colAwardsTxt;
		pTxtS_mesh.color=Ma.Gc.Colive;
		
		pNTxt_mesh.color=colAwardsTxt;
		pNTxtS_mesh.color=Ma.Gc.Colive;
	}


	/// <summary>
	/// A placeholder cell first gets a visible L1_Off sprite. Every cell then takes the live
	/// colors.
	/// </summary>
	public void setLive()
	{		
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");
		}
		
		pSprR.color=colLiveBg;
		pTxt_mesh.color=colLiveTxt;
		pNTxt_mesh.color=colLiveTxt;
	}

	/// <summary>
	/// Shows and tints the sprite without changing its image or any text.
	/// </summary>
	public void setLiveBg()
	{
		pSpr.gameObject.SetActive(true);
		pSprR.color=colLiveBg;
	}
	
	/// <summary>
	/// The sprite image is always switched, but it is only activated for placeholder cells; filled
	/// cells keep their current visibility.
	/// </summary>
	public void setLiveMarketing()
	{
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
		}
		
		pSprR.color=colLiveBg;
		pTxt_mesh.color=colLiveTxt;
		pNTxt_mesh.color=colLiveTxt;
	}
	
	/// <summary>
	/// Placeholder cells are only made visible and keep their colors. Filled cells get a green or
	/// red live background with white text, chosen by success.
	/// </summary>
	public void setLiveAd(bool success)
	{
		pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
		}
		else
		if(success)
		{
			pSprR.color=colAdOkBgLive;
			
			pTxt_mesh.color=colLiveTxt;
			pNTxt_mesh.color=colLiveTxt;
		}
		else
		{
			pSprR.color=colAdKoBgLive;
			
			pTxt_mesh.color=colLiveTxt;
			pNTxt_mesh.color=colLiveTxt;
		}
	}
	
	/// <summary>
	/// Placeholder cells get a visible L1_Off sprite in empty colors, and filled cells are greyed.
	/// </summary>
	public void setPast()
	{
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");
			pSprR.color=colEmptyBg;
			pTxt_mesh.color=colEmptyTxt;
			pNTxt_mesh.color=colEmptyTxt;
		}
		else
		{		
			pSprR.color=colPastBg;
			
			pTxt_mesh.color=pNTxt_mesh.color=colPastTxt;
		}
	}

	/// <summary>
	/// Replaces the number label of a filled cell. With episodeNum 3 it becomes "&lt;text 209 with
	/// 3&gt; (&lt;text 180 with Ma.FormatAudience(audience)&gt;)". With episodeNum 0 only the part
	/// in parentheses remains.
	/// </summary>
	public void setPastMovie(int audience, int episodeNum)
	{
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_L1_Off");

			pSprR.color=colEmptyBg;
			pTxt_mesh.color=colEmptyTxt;
			pNTxt_mesh.color=colEmptyTxt;
		}
		else
		{		
			pSprR.color=colPastMovieBg;
			
			pTxt_mesh.color=pNTxt_mesh.color=colPastMovieTxt;

			pNTxt_mesh.text=string.Empty;
			if(episodeNum>0)
			{
				pNTxt_mesh.text=Ma.Gts.TheTxt[209,Ma.Gc.Lang].Replace("%NUM%",episodeNum.ToString())+" ";
			}
			pNTxt_mesh.text+="("+Ma.Gts.TheTxt[180,Ma.Gc.Lang].Replace("%NUM%",Ma.FormatAudience(audience))+")";
		}
	}
	
	/// <summary>
	/// Placeholder cells keep their current sprite. Filled cells switch to S_Off, tinted by
	/// success.
	/// </summary>
	public void setPastAd(bool success)
	{
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.color=colEmptyBg;
			pTxt_mesh.color=colEmptyTxt;
			pNTxt_mesh.color=colEmptyTxt;
		}
		else
		{
			pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
		
			if(success)
			{
				pSprR.color=colAdOkBgPast;

				pTxt_mesh.color=pNTxt_mesh.color=colAdOkTxtPast;
			}
			else
			{
				pSprR.color=colAdKoBgPast;
				
				pTxt_mesh.color=pNTxt_mesh.color=colAdKoTxtPast;
			}
		}
	}
	
	/// <summary>
	/// Unlike the past and live variants, this never changes the sprite image.
	/// </summary>
	public void setComingAd(bool success)
	{
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.color=colEmptyBg;
			pTxt_mesh.color=colEmptyTxt;
			pNTxt_mesh.color=colEmptyTxt;
		}
		else
		if(success)
		{
			pSprR.color=colAdOkBg;
			pTxt_mesh.color=colAdOkTxt;
			pNTxt_mesh.color=colAdOkTxt;
		}
		else
		{
			pSprR.color=colAdKoBg;
			pTxt_mesh.color=colAdKoTxt;
			pNTxt_mesh.color=colAdKoTxt;
		}
	}
	
	/// <summary>
	/// Placeholder cells are shown in empty colors. Filled cells get S_Off with the past grey
	/// colors.
	/// </summary>
	public void setPastMarketing()
	{
		if(pTxt_mesh.text==empty)
		{
			pSpr.gameObject.SetActive(true);
			pSprR.color=colEmptyBg;
			pTxt_mesh.color=colEmptyTxt;
			pNTxt_mesh.color=colEmptyTxt;
		}
		else
		{
	         pSprR.sprite=Ma.resourcesClass.GetParrillaByName("pItems_S_Off");
			
			pSprR.color=colPastBg;
			pTxt_mesh.color=colPastTxt;
			pNTxt_mesh.color=colPastTxt;
		}
	}
	
	/// <summary>
	/// setHightlightOff hides the sprite and makes it transparent. A later setter must restore the
	/// color, as setText does with Cwhite.
	/// </summary>
	public void setHighlight()
	{
		pSpr.gameObject.SetActive(true);
		pSprR.color=Color.blue;
	}
	public void setHightlightOff()
	{
		pSpr.gameObject.SetActive(false);
		pSprR.color=Color.clear;
	}
}
