/*
 * Shows a modal screen with two columns of Fidelity rows. The buy column comes from a cached array
 * of offered ids, and the sell column comes from the hero's own pFidelitys list. initArrFidelitys
 * picks the offers once and sets blocks and gold on the shared Fidelity objects. DoFidelitysBuy
 * and DoFidelitysSell each sort their ids into a SortedList and spawn one prefab row per entry
 * under a container child. replaceArrFidelitys clears one offer slot to -1 and rebuilds both
 * columns. ShowScreen and HideScreen set the modal flags, block or free the hero, and destroy
 * every tagged row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ScreenNews : MonoBehaviour
{
    public MainClass Ma;

    public GameObject thePrefab;
    public GameObject movies4Sell;
    public GameObject movies4Buy;
    private Transform t4Buy;
    private Transform t4Sell;

    /// <summary>
    /// Starts true so that the HideScreen call from Start gets past its guard and really hides the
    /// screen; after that, ShowScreen only runs while this is false.
    /// </summary>
    private bool screenEnabled = true;

    private AdItemPrefab AD;

    private SpriteRenderer buttonSell;
    private SpriteRenderer buttonBuy;
    private Transform buttonText;
    private Color colorOriginal;

    /// <summary>
    /// Ids of the offered Fidelity entries in the order initArrFidelitys picked them; a slot of -1
    /// is left out of the buy list, and null means no offers have been picked yet.
    /// </summary>
    public int[] arrFidelitys;
    /// <summary>
    /// Cap on the number of offers: 5 by default, lowered to 3 by initArrFidelitys once the hero's
    /// channel genre is above -1.
    /// </summary>
    private int maxSellFidelitys = 5;

    /// <summary>
    /// String keys set the order of the buy rows and the values are Fidelity ids;
    /// replaceArrFidelitys reads Values at the same row index that DoFidelitysBuy stores in each
    /// row's pos.
    /// </summary>
    private SortedList<string, int> listBuySorted;
    private SortedList<string, int> listSellSorted;

    /// <summary>
    /// Vertical spacing between rows: row n sits at y = 30 - 36 * n, so the third row (n = 2) is at
    /// -42.
    /// </summary>
    private int tam = 36;

    /// <summary>
    /// Rendered children other than the two backgrounds go to the ParrillaFilms layer at order 23,
    /// and the renderer-less children Fidelitys4Buy and Fidelitys4Sell are kept as parents for the
    /// spawned rows.
    /// </summary>
    void Awake()
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                if (child.name != "BgLeft" && child.name != "BgRight")
                {
                    child.GetComponent<Renderer>().sortingOrder = 23;
                    child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
                }
            }
            else if (child.name == "Fidelitys4Buy")
            {
                t4Buy = child.transform;
            }
            else if (child.name == "Fidelitys4Sell")
            {
                t4Sell = child.transform;
            }

        }//END For each child	


    }//END Awake


    void Start()
    {
        this.HideScreen();
    }//END Start

    /// <summary>
    /// Drops the current offers so initArrFidelitys picks and prices a fresh set; the rows on
    /// screen are not rebuilt here.
    /// </summary>
    public void redoArrFidelitys()
    {
        arrFidelitys = null;
        this.initArrFidelitys();
    }//END redoArrFidelitys

    public void redoSellFidelitys()
    {
        // Skipped while the screen is hidden, because ShowScreen rebuilds both columns from
        // scratch when it opens.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        foreach (Transform fidelityTemp in t4Sell)
        {
                Destroy(fidelityTemp.gameObject);
           
        }//END foreach
        this.DoFidelitysSell();
    }//END redoSellFidelitys

    public void redoBuyFidelitys()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        foreach (Transform fidelityTemp in t4Buy)
        {
            Destroy(fidelityTemp.gameObject);
        }//END foreach
        this.DoFidelitysBuy();
    }//END redoBuyFidelitys

    /// <summary>
    /// pos is a row index in the buy list. Example: with keys "02" (genre match at array index 2)
    /// and "200000" (20000 gold at index 0), pos 1 gives the id from index 0; that array slot
    /// becomes -1 and both columns are rebuilt.
    /// </summary>
    public void replaceArrFidelitys(int pos)
    {
        if (listBuySorted == null)
        {
            return;
        }
        // Ignores a call made before any buy list exists, and any row index past the end of the
        // list.
        if (pos >= listBuySorted.Count)
        {
            return;
        }

        int fId = listBuySorted.Values[pos];

        // Row order differs from array order, so the id is searched for to find the array slot to
        // clear.
        for (int i = 0; i < arrFidelitys.Length; i++)
        {
            if (arrFidelitys[i] == fId)
            {
                pos = i;
                break;
            }
        }
        arrFidelitys[pos] = -1;
        this.redoSellFidelitys();
        this.redoBuyFidelitys();
    }//END replaceArrFidelitys

    private void initArrFidelitys()
    {
		if (Ma.DebugMode) {Debug.Log("initArrFidelitys");}
        if (Ma.HeroScript.pChannelGenre > -1)
        {
            // A channel genre above -1 lowers the offer cap to 3.
            maxSellFidelitys = 3;
        }

        if (arrFidelitys == null)
        {
            int size;
            int[] availFId = Ma.FIs.getAvailableFidelitys();
            // size is the smaller of the cap and the number of available ids, e.g. 7 available
            // with a cap of 5 gives 5 slots.
            if (availFId.Length > maxSellFidelitys)
            {
                size = maxSellFidelitys;
            }
            else
            {
                size = availFId.Length;
            }
            arrFidelitys = new int[size];


            bool found = availFId.Length == 0;
            bool genreAvailable = Array.Exists(availFId, id => Ma.Gc.Fidelitys[id].fTarget == Ma.HeroScript.pChannelGenre);
            // Reshuffles until the first offer matches the channel genre. If no available deal has
            // that genre it shuffles once, and an empty availFId is not shuffled.
            while (!found)
            {
                Ma.ShuffleArray<int>(availFId);
                if (Ma.HeroScript.pChannelGenre == -1 || !genreAvailable)
                {
                    found = true;
                }
                else
                {
                    if (Ma.Gc.Fidelitys[availFId[0]].fTarget == Ma.HeroScript.pChannelGenre)
                    {
                        found = true;
                    }
                }
            }
            // The first size ids of the shuffled array become the offers, so a genre match found
            // by the loop sits in slot 0.
            for (int i = 0; i < size; i++)
            {
                arrFidelitys[i] = availFId[i];
            }
        }
        // Each offer is flagged as on the sell list and priced. A genre match gets 3 blocks; the
        // others get 1 to 3, because the int Random.Range excludes its upper bound of 4. Gold is
        // 10000 per block, e.g. 2 blocks cost 20000.
        for (int i = 0; i < arrFidelitys.Length; i++)
        {
            Fidelity fiT = Ma.Gc.Fidelitys[arrFidelitys[i]];
            if (fiT != null)
            {
                fiT.fOnSellList = true;
                if (fiT.fTarget == Ma.HeroScript.pChannelGenre)
                {
                    fiT.fBlocks = 3;
                }
                else
                {
                    fiT.fBlocks = UnityEngine.Random.Range(1, 4);
                }
                fiT.fGold = 10000 * fiT.fBlocks;
            }
        }
		if (Ma.DebugMode) {Debug.Log("initArrFidelitys END");}

    }//END initArrFidelitys

    /// <summary>
    /// Picks the offers on first use, then builds the buy column.
    /// </summary>
    public void DoFidelitysBuy()
    {
        if (arrFidelitys == null)
        {
            this.initArrFidelitys();
        }

        int tot;
        GameObject thisMovie;
        float offset = 30;
        float ab = 0;
        this.listBuySorted = new SortedList<string, int>();

        for (int i = 0; i < arrFidelitys.Length; i++)
        {
            if (arrFidelitys[i] > -1)
            {
                Fidelity fM = Ma.Gc.Fidelitys[arrFidelitys[i]];
                if (fM != null)
                {
                    // Genre matches get keys starting with "0", so they sort ahead of the
                    // gold-based keys. The others compare by their gold digits as strings, which
                    // follows numeric order while all prices have the same number of digits, as
                    // 10000 to 30000 do. Appending the array index keeps keys distinct, since
                    // SortedList.Add throws on a duplicate key.
                    if (fM.fTarget == Ma.HeroScript.pChannelGenre)
                    {
                        this.listBuySorted.Add("0" + i, fM.fId);
                    }
                    else
                    {
                        this.listBuySorted.Add(fM.fGold.ToString() + i, fM.fId);
                    }
                }
            }
        }
        tot = this.listBuySorted.Count;
        int cont = 0;
        for (int i = 0; i < tot; i++)
        {
            Fidelity fM = Ma.Gc.Fidelitys[this.listBuySorted.Values[i]];

            thisMovie = Instantiate(thePrefab, this.transform.position, Quaternion.identity) as GameObject;
            FidelityItemPrefab thisMPre = thisMovie.GetComponent<FidelityItemPrefab>();
            thisMPre.Ma = Ma;
            thisMPre.type = 1;
            // Stores the row index so that replaceArrFidelitys can find this entry in
            // listBuySorted.
            thisMPre.pos = i;
            thisMPre.SetFidelity(fM.fId, Ma.HeroScript.pChannelGenre, 0);
            thisMovie.transform.parent = t4Buy.transform;
            thisMovie.name = "fi_" + i;
            // RemoveFidelitys finds the rows of both columns by this tag.
            thisMovie.tag = "FidelityCloned";
            thisMovie.transform.localPosition = new Vector2(ab, offset - (this.tam * cont));
            cont++;

        }

    }//END DoFidelitysBuy

    /// <summary>
    /// Builds rows from the hero's owned ids with the same key scheme as the buy list and skips -1
    /// slots; sell rows carry type 2 and get no pos.
    /// </summary>
    public void DoFidelitysSell()
    {
        int tot;
        GameObject thisMovie;
        float offset = 30;
        float ab = 0;

        tot = Ma.HeroScript.pFidelitys.Count;
        this.listSellSorted = new SortedList<string, int>();

        for (int i = 0; i < tot; i++)
        {
            if (Ma.HeroScript.pFidelitys[i] > -1)
            {
                Fidelity fM = Ma.Gc.Fidelitys[Ma.HeroScript.pFidelitys[i]];
                if (fM.fTarget == Ma.HeroScript.pChannelGenre)
                {
                    this.listSellSorted.Add("0" + i, fM.fId);
                }
                else
                {
                    this.listSellSorted.Add(fM.fGold.ToString() + i, fM.fId);
                }
            }
        }

        int cont = 0;
        for (int i = 0; i < this.listSellSorted.Count; i++)
        {
            Fidelity fM = Ma.Gc.Fidelitys[this.listSellSorted.Values[i]];

            thisMovie = Instantiate(thePrefab, this.transform.position, Quaternion.identity) as GameObject;
            FidelityItemPrefab thisMPre = thisMovie.GetComponent<FidelityItemPrefab>();
            thisMPre.Ma = Ma;
            thisMPre.type = 2;
            thisMPre.SetFidelity(fM.fId, Ma.HeroScript.pChannelGenre, 1);
            thisMovie.transform.parent = t4Sell.transform;
            thisMovie.name = "fi_" + i;
            thisMovie.tag = "FidelityCloned";
            thisMovie.transform.localPosition = new Vector2(ab, offset - (this.tam * cont));
            cont++;

        }

    }//END DoFidelitysSell

    /// <summary>
    /// Searches the whole scene by tag, so it clears the rows of both columns at once.
    /// </summary>
    public void RemoveFidelitys()
    {
        GameObject[] filmList = GameObject.FindGameObjectsWithTag("FidelityCloned");
        if (filmList.Length > 0)
        {
            foreach (GameObject thisMovie in filmList)
            {
                Destroy(thisMovie);
            }
        }
    }//END RemoveFidelitys

    public void ShowScreen()
    {
        // Returns if the screen is already shown, or if the hero has no owned list to build the
        // sell column from.
        if (screenEnabled)
        {
            return;
        }
        if (Ma.HeroScript.pFidelitys == null)
        {
            return;
        }

        // Clears leftover rows before rebuilding so that rows are not duplicated.
        this.RemoveFidelitys();
        Ma.HeroScript.pBlocked = true;
        Ma.HeroAnimator.SetInteger("Direction", 4);


        Ma.IsModalScreen = true;
        this.gameObject.SetActive(true);
        screenEnabled = true;
        Ma.ShowMask();

        Ma.NameModalScreen = "Fidelitys";
        this.DoFidelitysBuy();
        this.DoFidelitysSell();
    }//END ShowScreen

    /// <summary>
    /// Frees the hero only if blocked and deactivates the object last, after the mask, the rows and
    /// the tip are cleared.
    /// </summary>
    public void HideScreen()
    {
        if (!screenEnabled)
        {
            return;
        }
        screenEnabled = false;
        Ma.HideMask();
        Ma.IsModalScreen = false;
        this.RemoveFidelitys();
        Ma.AdTip.HideTip();
        if (Ma.HeroScript != null)
        {
            if (Ma.HeroScript.pBlocked) { Ma.HeroScript.pBlocked = false; }
        }
        this.gameObject.SetActive(false);
    }//END HideScreen

}//END ScreenNews
