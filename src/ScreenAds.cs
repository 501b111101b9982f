/*
 * Runs a modal ads screen with two scrolling lists: ads the hero can buy, drawn at random from the
 * available pool, and ads the hero already holds, which can be sold. ShowScreen opens the screen
 * and builds both lists. Each later change goes through SortBy, which turns arrAds or the hero's
 * pAds into a SortedList. DoAdsBuy or DoAdsSell then spawns one prefab row per entry. The
 * reversedBuy, reversedSell and reversedNot flags are shared by all of these and decide whether a
 * sort click flips the display order or keeps it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenAds : MonoBehaviour
{
	public MainClass Ma;
	public GameObject thePrefab;
	public GameObject movies4Sell;
	public GameObject movies4Buy;

	private Transform t4Buy;
	private Transform t4Sell;
	private AdItemPrefab AD;
	/// <summary>
	/// Starts true so the HideScreen call from Start passes its guard and hides the screen once.
	/// </summary>
	private bool screenEnabled=true;
	private int maxSellAds=10;
	private SpriteRenderer buttonSell;
	private SpriteRenderer buttonBuy;
	private int tam=36;
	private Transform buttonText;
	private Color colorOriginal;
	/// <summary>
	/// Holds ad ids, and a slot is set to -1 once its ad has been taken and there is nothing left
	/// to replace it with.
	/// </summary>
	public int[] arrAds;//ads que se muestran para comprar (random)
	private int[] arrM;
	private int availableAds4buy;
	private Vector3 mousePos;
	private int boundsNow;

	public Transform charTalk;
	public Transform charItem;
	private TextMesh TSellQ;
	private SortedList<string,int> listBuyAds;
	private SortedList<string,int> listBuySorted;
	private SortedList<string,int> listSellAds;
	private SortedList<string,int> listSellSorted;
	private int buySortCat;
	private int sellSortCat;
	private parrrillaSort[] parrillaSortArr;
	private AdsReroll adsReroll;
	private Transform botReroll;
	public bool reversedNot;
	private bool reversedSell;
	private bool reversedBuy;

	void Awake () 
	{
		// Gives every child renderer except the two backgrounds sorting order 23 on the
		// ParrillaFilms layer, and picks out the list containers and the reroll button by name.
		foreach (Transform child in this.transform) 
		{
			if( child.gameObject.GetComponent<Renderer>() != null ) 
			{
				if(child.gameObject.name != "BgLeft" &&
				   child.gameObject.name != "BgRight")
				{
					child.gameObject.GetComponent<Renderer>().sortingOrder = 23;
					child.gameObject.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				}
				if(child.gameObject.name == "TxtSellQ")
				{
					TSellQ=child.gameObject.GetComponent<TextMesh>();
				}
			}else
			{
				if(child.gameObject.name == "Ads4Buy"){
					t4Buy=child.transform;
				}
				else if(child.gameObject.name == "Ads4Sell"){
					t4Sell=child.transform;
				}else if(child.gameObject.name == "AdsReroll"){
					botReroll=child;
					adsReroll=child.GetComponent<AdsReroll>();
				}
			}
		}
		//coge los botones de sort
		parrillaSortArr=new parrrillaSort[8];
		// Slots 0 to 3 hold the buy-list sort buttons and slots 4 to 7 hold the sell-list sort
		// buttons, matching the split that SortBy uses.
		for(int i=0; i<8;i++)
		{
			if(i<4)
			{
				
				parrillaSortArr[i]=base.transform.Find("AdsBuySort/SortButton"+i).GetComponent<parrrillaSort>();
			}else
			{
				
				parrillaSortArr[i]=base.transform.Find("AdsSellSort/SortButton"+i).GetComponent<parrrillaSort>();
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		HideScreen();
	}

	//esto solo llama a procesadooras de arrs
	public void redoArrAds()
	{
		arrAds = null;

		initArrAds();
	}

	//esto solo llama a procesadooras de arrs
	public void redoBySort(int category)
	{
		// Categories 5 and up are sell sorts and 4 and below are buy sorts, the same threshold
		// SortBy tests with "< 5".
		if (category > 4)//sell
		{
			sellSortCat=category;
			redoSellAds();
		}else//buy
		{
			buySortCat=category;
			redoBuyAds();
		}
	}
	public void redoSellAds()
	{
		// Rebuilding is skipped while the screen is hidden, because ShowScreen rebuilds both lists
		// anyway.
		if (!gameObject.activeSelf)//if screen is not active
			return;
		foreach (Transform child in t4Sell)
		{
			Destroy (child.gameObject);
		}
		SortBy(sellSortCat);
		DoAdsSell ();
	}
	public void redoBuyAds()
	{
		if (!gameObject.activeSelf)//if screen is not active
			return;
		foreach (Transform child in t4Buy)
		{
			Destroy (child.gameObject);
		}
		SortBy(buySortCat);
		DoAdsBuy ();
	}
	/// <summary>
	/// Returns the slot in arrAds that holds idMovie, or -1 if it is absent.
	/// </summary>
	public int existMovieRegular(int idMovie)//saber si el ad qq se esta batiendo en duelo esta en el arr, si no esta retorna -1
	{
		for(int i=0;i<arrAds.Length;i++){
			if(arrAds[i]==idMovie){
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// pos is a row index into listBuySorted, the AD.pos set by DoAdsBuy, and is mapped through the
	/// ad id back to its slot in arrAds.
	/// </summary>
	public void replaceArrAds(int pos)
	{
		if (listBuySorted == null)
			return;
		bool exit = true;
		if (pos>=listBuySorted.Count)return;
		int pres=listBuySorted.Values[pos];

		for(int i=0;i<arrAds.Length;i++){
			if(arrAds[i]==pres){
				pos=i;
				break;
			}
		}
		arrAds[pos]=-1;	//PARA NOREPEAT

		int lgt=arrAds.Length;
		int[] tmp=Ma.Ads.getAvailableAds();//get new available ad
		int lgt2 = tmp.Length;
		// A replacement is searched for only if the pool holds more ads than the other slots can
		// already account for. Otherwise the slot stays -1 and the buy list shrinks.
		if (lgt2 > lgt-1)
		{
			while(exit)
			{
				// Draws random pool ads until it finds one with no owner that is not already in
				// arrAds, then refreshes both lists with reversedNot set so the current direction
				// is kept.
				int auxi=tmp[Random.Range(0,lgt2)];
				if(Ma.Gc.Ads[auxi].aOwner==-1)
				{
					exit=false;
					for(int i=0;i<lgt;i++){//PARA NOREPEAT
						if(arrAds[i]==auxi){
							exit=true;
							break;
						}
					}
					if(!exit){
						arrAds[pos]=auxi;
						reversedNot = true;
						redoBuyAds();//lista de compra
						reversedNot = true;
						redoSellAds();//lista de venta
					}
				}
			}
		}else
		{
			availableAds4buy--;
			reversedNot = true;
			redoSellAds();//lista de venta
			reversedNot = true;
			redoBuyAds();
		}
	}
	 
	public void SortBy(int category)
	{
		int count;
		
		if (category < 5)//buy
		{
			arrM=arrAds;
			count= arrM.Length;
			if (count == 0)
			{
				listBuyAds=new SortedList<string, int>();
				listBuySorted=new SortedList<string, int>();
				return;
			}
			// A repeat click on the active category flips the order, and a new category resets it
			// to ascending. reversedNot skips this so that refreshes do not toggle the direction.
			if (!reversedNot)
			{
				if (category == buySortCat)
				{
					reversedBuy=!reversedBuy;
				}else
				{
					reversedBuy=false;
				}
			}
			reversedNot = false;
			buySortCat=category;
			listBuyAds=new SortedList<string, int>();
			listBuySorted=new SortedList<string, int>();
			for (int i=0;i<arrM.Length;i++)
			{
				// Empty slots are skipped and taken off count, so count ends up equal to
				// listBuyAds.Count.
				if (arrM[i]>-1)//no repeat for ads
				{
					Ad theAd = Ma.Gc.Ads[arrM[i]];
					// The loop index is appended to every key so that ads sharing a name, blocks
					// value or genre do not collide, since SortedList.Add throws on duplicate
					// keys.
					listBuyAds.Add (theAd.aName+i,theAd.aId);
				}else
				{
					count--;
				}
			}
			if (count > 0)
			{
				// 0 = Do not sort!!!: keep ramdom
				// 1 = Blocks
				// 2 = Genres
				// 3 = Score
				// 4 = Price
				if (category == 1)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listBuyAds.Values[i]];
						listBuySorted.Add (theAd.aBlocks.ToString()+"_"+i,listBuyAds.Values[i]);
					}
				}else if (category == 2)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listBuyAds.Values[i]];
						if (theAd.aTarget > -1)
						{
							listBuySorted.Add (Ma.Gc.GenresGc[theAd.aTarget]+"_"+i,listBuyAds.Values[i]);
						}else
						{
							listBuySorted.Add ("-1_"+i,listBuyAds.Values[i]);
						}
					}
				}else if (category == 3)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listBuyAds.Values[i]];
						// Subtracting aPercent from 1000 inverts the ascending key order, so a
						// higher aPercent gives a smaller number.
						listBuySorted.Add (Ma.StringNumber(1000-theAd.aPercent)+"_"+i,listBuyAds.Values[i]);
					}
				}else if (category == 4)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listBuyAds.Values[i]];
						listBuySorted.Add (Ma.StringNumber(theAd.aGold)+"_"+i,listBuyAds.Values[i]);
					}
				}else
				{
					// Any other category reuses listBuyAds, which is already ordered by its
					// name-plus-index keys.
					listBuySorted=listBuyAds;
				}
			}
			for (int i=0;i<4;i++)
			{
				parrillaSortArr[i].SetActive(category);
			}
		}else//sell
		{
			// The sell side reads the hero's pAds directly and has no empty slots to skip.
			count =Ma.HeroScript.pAds.Count;
			if (!reversedNot)
			{
				if (category == sellSortCat)
				{
					reversedSell=!reversedSell;
				}else
				{
					reversedSell=false;
				}
			}
			reversedNot = false;
			sellSortCat=category;
			listSellAds=new SortedList<string, int>();
			listSellSorted=new SortedList<string, int>();
			for (int i=0;i<count;i++)
			{

				Ad theAd = Ma.Gc.Ads[Ma.HeroScript.pAds[i]];
				listSellAds.Add (theAd.aName+i,Ma.HeroScript.pAds[i]);
			}
			
			if (listSellAds.Count > 0)
			{
				// 5 = Blocks
				// 6 = Genres
				// 7 = Score
				// 8 = Price
				if (category == 5)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listSellAds.Values[i]];
						listSellSorted.Add (theAd.aBlocks.ToString()+"_"+i,listSellAds.Values[i]);
					}
				}else if (category == 6)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listSellAds.Values[i]];
						if (theAd.aTarget > -1)
						{
							listSellSorted.Add (Ma.Gc.GenresGc[theAd.aTarget]+"_"+i,listSellAds.Values[i]);
						}else
						{
							listSellSorted.Add ("-1_"+i,listSellAds.Values[i]);
						}
					}
				}else if (category == 7)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listSellAds.Values[i]];
						listSellSorted.Add (Ma.StringNumber(1000-theAd.aPercent)+"_"+i,listSellAds.Values[i]);
					}
				}else if (category == 8)
				{
					for (int i=0;i<count;i++)
					{
						Ad theAd = Ma.Gc.Ads[listSellAds.Values[i]];
						listSellSorted.Add (Ma.StringNumber(theAd.aGold)+"_"+i,listSellAds.Values[i]);
					}
				}else
				{
					// ShowScreen passes 9, which lands here and leaves the sell list in name
					// order.
					listSellSorted=listSellAds;
				}
			}
			for (int i=4;i<8;i++)
			{
				parrillaSortArr[i].SetActive(category);
			}
		}
	}
	private void initArrAds()
	{
		if(Ma.DebugMode){
			Debug.Log ("initArrAds");
		}
		// Fills arrAds only when it is null, which is why redoArrAds clears it first. It shuffles
		// the available pool and keeps the first min(pool size, maxSellAds). For example, 25
		// available ads give 10 slots and 4 give 4.
		if (arrAds == null)
		{
			int[] tempList=Ma.Ads.getAvailableAds();
			int total;
			if (tempList.Length > maxSellAds)//available ads4buy 
			{
				total = maxSellAds;
			}else
			{
				total = tempList.Length;
				
			}
			
				arrAds= new int[total];
			int z=0;
			int u=0;

				Ma.ShuffleArray<int>(tempList);
				while (z < total)
				{
					arrAds[u]=tempList[z];
					z++;
					u++;
				}

				availableAds4buy = total;
		}
		if(Ma.DebugMode){
			Debug.Log ("initArrAds END");
		}
	}
	public void DoAdsBuy()
	{
		int iCount;
		GameObject ad4buy;
		
		float tPos=30f;
		float xPos=0f;
		float yPos;
		
				// Needs SortBy to have filled listBuySorted first.
				iCount= listBuySorted.Count;
				Ad theAd;
			int coutPos=0;
		// When reversed, rows are walked from the last entry, but coutPos still starts at 0, so
		// the last sorted ad is drawn at the top.
		if (!reversedBuy)
		{
				for (int i=0;i<iCount;i++)
				{
					theAd=Ma.Gc.Ads[listBuySorted.Values[i]];
					ad4buy = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					
					AD = ad4buy.GetComponent<AdItemPrefab> ();
					AD.Ma=Ma;
					AD.type=1;
					// Records the row index in listBuySorted, the index that replaceArrAds
					// expects.
					AD.pos=i;
					AD.SetAd(theAd.aId);
					
					ad4buy.transform.parent = t4Buy.transform;
					ad4buy.name = "ad_"+i;
					
					ad4buy.tag = "AdCloned";
					// Rows step down 36 units from y = 30, so row 0 sits at 30, row 1 at -6 and
					// row 2 at -42.
					yPos=tPos - (tam * coutPos);
					ad4buy.transform.localPosition = new Vector2 (xPos, yPos);
					coutPos++;
				}
		}else
		{
			for (int i=iCount-1;i>=0;i--)
				{
					theAd=Ma.Gc.Ads[listBuySorted.Values[i]];
					ad4buy = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					
					AD = ad4buy.GetComponent<AdItemPrefab> ();
					AD.Ma=Ma;
					AD.type=1;
					AD.pos=i;
					AD.SetAd(theAd.aId);
					
					ad4buy.transform.parent = t4Buy.transform;
					ad4buy.name = "ad_"+i;
					
					ad4buy.tag = "AdCloned";
					yPos=tPos - (tam * coutPos);
					ad4buy.transform.localPosition = new Vector2 (xPos, yPos);
					coutPos++;
				}
		}
		
	}
	public void DoAdsSell()
	{
		GameObject ad4sell;
		
		float tPos=30f;
		float xPos=0f;
		float yPos;
		
			int iCount=Ma.HeroScript.pAds.Count;
			Ad theAd;
			int coutPos=0;
		// Shows owned against maximum, as in "3/8", in light red once the limit is reached.
		TSellQ.text=iCount+"/"+Ma.Gc.MaxPlayerAds;
		if (iCount<Ma.Gc.MaxPlayerAds)
		{
			TSellQ.color=Ma.Gc.Cwhite;
		}else
		{
			TSellQ.color=Ma.Gc.Clightred;
		}
		// Before the first SortBy on the sell side, only the counter is updated and no rows are
		// spawned.
		if (listSellSorted == null)
			return;
		if (!reversedSell)
		{
				for (int i=0;i<iCount;i++)
				{
					theAd=Ma.Gc.Ads[listSellSorted.Values[i]];
					
					ad4sell = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					AD = ad4sell.GetComponent<AdItemPrefab> ();
					AD.Ma=Ma;
					// Type 2 marks sell rows and type 1 marks buy rows. No pos is set for sell
					// rows.
					AD.type=2;
					AD.SetAd(theAd.aId);
					
					ad4sell.transform.parent = t4Sell.transform;
					ad4sell.name = "ad_"+i;
					
					ad4sell.tag = "AdCloned";
					yPos=tPos - (tam * coutPos);
					ad4sell.transform.localPosition = new Vector2 (xPos, yPos);
					coutPos++;
					}
		}else
		{
				for (int i=iCount-1;i>=0;i--)
				{
					theAd=Ma.Gc.Ads[listSellSorted.Values[i]];
					
					ad4sell = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
					AD = ad4sell.GetComponent<AdItemPrefab> ();
					AD.Ma=Ma;
					AD.type=2;
					AD.SetAd(theAd.aId);
					
					ad4sell.transform.parent = t4Sell.transform;
					ad4sell.name = "ad_"+i;
					
					ad4sell.tag = "AdCloned";
					yPos=tPos - (tam * coutPos);
					ad4sell.transform.localPosition = new Vector2 (xPos, yPos);
					coutPos++;
				}
		}
		
	}
	public void RemoveAds()
	{
		GameObject[] clones;
		// Clears rows from both lists at once, because every spawned row carries the AdCloned tag.
		clones =  GameObject.FindGameObjectsWithTag("AdCloned");
		if(clones.Length >0){
			foreach(GameObject cl in clones){
				Destroy(cl);
			}
		}
	}
	public void ShowScreen()
	{
		if (screenEnabled)
			return;
		
		RemoveAds();
		Ma.HeroScript.pBlocked=true;
		Ma.HeroAnimator.SetInteger ("Direction",4);
		Ma.IsModalScreen=true;
		gameObject.SetActive(true);
		screenEnabled=true;
		Ma.ShowMask();
		Ma.NameModalScreen="ads";
		if(Ma.HeroScript.pUpgrades[14])
		{
			botReroll.gameObject.SetActive(true);
			adsReroll.SetText();
		}else
		{
			botReroll.gameObject.SetActive(false);
		}
		reversedNot = false;
		reversedBuy = true;
		reversedSell = true;
		// ShowScreen sets both reversed flags to true just before sorting, and the first sort
		// always leaves them false. If the stored category matches, the flag toggles from true to
		// false. If it differs, the flag is reset to false. So the screen always opens in
		// ascending order.
		SortBy(0);
		SortBy(9);
		Ma.bocadillo.hideBocadillo();
		DoAdsBuy();
		DoAdsSell();

		// Clears TabletAdItem to -1 each time the screen opens.
		Ma.Gc.TabletAdItem = -1;

		if (Ma.ConfigTutorial && Ma.Gc.TutorialActive == 6)
		{
			Ma.S_Tutorial.CheckTutorial(6);
		}
	}
	public void HideScreen()
	{
		if (!screenEnabled)
			return;
		screenEnabled=false;
		Ma.HideMask();
		Ma.IsModalScreen=false;
		RemoveAds();
		Ma.AdTip.HideTip();
		// The speech line and the unblocking only happen if the hero was blocked, so the
		// Start-time hide, which runs before ShowScreen has ever blocked the hero, stays silent.
		if(Ma.HeroScript!=null && Ma.HeroScript.pBlocked){
			Ma.HeroScript.pBlocked=false;
			Ma.bocadillo.objTalk=charTalk;
			Ma.bocadillo.setText(Ma.Gts.TheTalks[16, Ma.Gc.Lang],3,charItem,12,14,true);
		}
		if(Ma.IsPlaying){
			Ma.InterfaceButtonArray[2].CheckItems(true);
		}
		gameObject.SetActive(false);
	}
}
