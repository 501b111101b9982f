/*
 * Shows the player's ads as a vertical list of prefab clones that can be sorted four ways. DoAds
 * builds four sorted lists keyed by name, remaining blocks, audience and percent, but only while
 * adsLoaded is false, then calls DrawAds to create one clone per ad. SortBy destroys the clones,
 * picks the sort direction and redraws from the same lists. Scroll limits are kept on Ma.Pa.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ParrillaAds : MonoBehaviour 
{
	public GameObject thePrefab;
	public MainClass Ma;
	private ParrillaAdItem PAI;
	private Bounds theBounds;
	public bool adsLoaded;
	/// <summary>
	/// Keys end in "_" plus the loop index so equal values stay unique; values are indexes into
	/// Ma.Gc.Ads.
	/// </summary>
	private SortedList<string, int> listAds;
	private SortedList<string, int> listAdsBlock;
	private SortedList<string, int> listAdsTarget;
	private SortedList<string, int> listAdsExpire;
	public int sortHeight = 60;
	public parrrillaSort Sort1, Sort2, Sort3;
	public int sortAds;
	private bool reversed;

	void Start () {
	}
	
	void Update () {
	}

	public void SortBy(int category)
	{
		RemoveAds();
		// Choosing the same category again flips the order; a new category starts ascending.
		if(category == sortAds) reversed = !reversed;
		else reversed = false;
		sortAds = category;
		DrawAds();
		Ma.Pa.goUp();
	}

	private void CalcUpDown()
	{
		// The collider is enabled only while its bounds are read, then disabled again at the end.
		GetComponent<Collider2D>().enabled = true;
		Ma.Pa.limitUp = 310.5f;
		theBounds = GetComponent<Collider2D>().bounds;
		foreach (Transform child in transform)
		{
		    theBounds.Encapsulate(child.gameObject.GetComponent<Collider2D>().bounds);
		}
		// If the children extend the bounds, limitDown becomes the floored height plus 0.5 (for
		// example 512.8 gives 512.5); otherwise it equals limitUp.
		if(theBounds.size.y != GetComponent<Collider2D>().bounds.size.y)
		{
			Ma.Pa.limitDown = theBounds.size.y;
			Ma.Pa.limitDown = Mathf.Floor(Ma.Pa.limitDown)+0.5f;
		}
		else Ma.Pa.limitDown = Ma.Pa.limitUp;
		GetComponent<Collider2D>().enabled = false;
	}

	public void RemoveAds()
	{
		adsLoaded = false;

		GameObject[] allObjects;
		// Clones are found by the tag DrawAds gives them, so any object with this tag is
		// destroyed.
		allObjects = GameObject.FindGameObjectsWithTag("AdCloned");
		if(allObjects.Length > 0)
		{
			foreach (GameObject thisObject in allObjects)
			{
				Destroy (thisObject);
			}
		}
	}

	private void DrawAds()
	{
		int k, j, len;
		float firstY = transform.position.y-sortHeight;

		len = Ma.HeroScript.pAds.Count;
		j = 0;
		
		if(!reversed)
		{
			for(k=0; k<len; k++)
			{
				GameObject clone = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
				// The shared prefab carries several item scripts; only ParrillaAdItem is kept.
				Destroy(clone.GetComponent<ParrillaFilmItem>());
				Destroy(clone.GetComponent<ParrillaMarketingItem>());
				Destroy(clone.GetComponent<ParrillaFidelityItem>());
				
				PAI = clone.GetComponent<ParrillaAdItem>();
				PAI.Ma = Ma;
				Ad thisAd;
				// sortAds 0 means name, 1 means blocks, 2 means target, and any other value means
				// the percent list.
				if(sortAds == 0) thisAd = Ma.Gc.Ads[listAds.Values[k]];
				else if(sortAds == 1) thisAd = Ma.Gc.Ads[listAdsBlock.Values[k]];
				else if(sortAds == 2) thisAd = Ma.Gc.Ads[listAdsTarget.Values[k]];
				else thisAd = Ma.Gc.Ads[listAdsExpire.Values[k]];
				PAI.SetAd(thisAd.aId);
				// j and k rise together here, so with len 3 the names are ad_0, ad_4 and ad_8.
				clone.name = "ad_"+((j*len)+k);
				clone.transform.parent = transform;
				clone.tag = "AdCloned";
				// The first row sits sortHeight below the parent, and each later row sits 36 units
				// lower.
				clone.transform.position = new Vector2(clone.transform.position.x,firstY-j*36);
				j++;
			}
		}else{
			for(k=len-1; k>=0; k--)
			{
				GameObject clone = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
				Destroy(clone.GetComponent<ParrillaFilmItem>());
				Destroy(clone.GetComponent<ParrillaMarketingItem>());
				Destroy(clone.GetComponent<ParrillaFidelityItem>());

				PAI = clone.GetComponent<ParrillaAdItem>();
				PAI.Ma = Ma;
				Ad thisAd;
				if(sortAds == 0) thisAd = Ma.Gc.Ads[listAds.Values[k]];
				else if(sortAds == 1) thisAd = Ma.Gc.Ads[listAdsBlock.Values[k]];
				else if(sortAds == 2) thisAd = Ma.Gc.Ads[listAdsTarget.Values[k]];
				else thisAd = Ma.Gc.Ads[listAdsExpire.Values[k]];
				PAI.SetAd(thisAd.aId);
				clone.name = "ad_"+((j*len)+k);
				clone.transform.parent = transform;
				clone.tag = "AdCloned";
				clone.transform.position = new Vector2(clone.transform.position.x,firstY-j*36);
				j++;
			}
		}


		adsLoaded = true;

		Sort1.SetActive(sortAds);
		Sort2.SetActive(sortAds);
		Sort3.SetActive(sortAds);
	}

	public void DoAds()
	{
		int k;
		int len = Ma.HeroScript.pAds.Count;

		if(!adsLoaded)
		{
			listAds = new SortedList<string, int>();
			for(k=0; k<len; k++)
			{
				Ad thisAd = Ma.Gc.Ads[Ma.HeroScript.pAds[k]];
				listAds.Add(thisAd.aName+"_"+k,Ma.HeroScript.pAds[k]);
			}

			listAdsBlock = new SortedList<string, int>();
			for(k=0; k<len; k++)
			{
				Ad thisAd = Ma.Gc.Ads[listAds.Values[k]];
				// These keys are strings, so "10_1" sorts before "9_0".
				listAdsBlock.Add((thisAd.aBlocks-thisAd.aBlocksDone)+"_"+k,listAds.Values[k]);
			}

			listAdsTarget = new SortedList<string, int>();
			for(k=0; k<len; k++)
			{
				Ad thisAd = Ma.Gc.Ads[listAds.Values[k]];
				if(thisAd.aTarget > -1) listAdsTarget.Add(Ma.Gc.AudienceGc[thisAd.aTarget]+"_"+k,listAds.Values[k]);
				else listAdsTarget.Add("!_"+k,listAds.Values[k]);
			}

			listAdsExpire = new SortedList<string, int>();
			for(k=0; k<len; k++)
			{
				Ad thisAd = Ma.Gc.Ads[listAds.Values[k]];
				// Subtracting from 1000 gives larger aPercent values smaller numbers, so the order
				// is reversed.
				listAdsExpire.Add(Ma.StringNumber(1000-thisAd.aPercent)+"_"+k,listAds.Values[k]);
			}
		}

		DrawAds();

		// The first call records the origin; later calls move the list back to it.
		if(Ma.Pa.oriY == 0f) Ma.Pa.oriY = transform.position.y - (360f - Camera.main.orthographicSize);
		else transform.position = new Vector3(transform.position.x,Ma.Pa.oriY,0f);

		Ma.Pa.ResetUpDown();
	}
}
