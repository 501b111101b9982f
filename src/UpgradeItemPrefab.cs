/*
 * Draws one entry of an upgrade list and buys it when clicked. SetUpgrade gets the name, icon,
 * price and hover text from Ma.Gc.Upgrades and the localized tables. It colours the entry red when
 * the hero's fame or a required upgrade is missing, and green when it can be bought. A purchase
 * goes through Ma.Up.BuyUpgrade, whose result code chooses between refreshing the upgrade views
 * and one of two refusal messages. On tablets, the first tap only selects the item and a second
 * tap on the same item buys it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Assets.MyClasses;
using Assets.MyScripts;

public class UpgradeItemPrefab : MonoBehaviour
{
    private TextMesh theTxt;    
    private TextMesh theTxtType;
    private TextMesh theTxtPrice;
    private SpriteRenderer theBg;
    private SpriteRenderer theIcon;    
    public MainClass Ma;
    private RaycastHit2D hitm;
    private int theId;
    /// <summary>
    /// Gets the hover description text at the end of SetUpgrade.
    /// </summary>
    private ItemMouseOver MO;
    public int type;
    public int pos;
    public int buyResult;
    /// <summary>
    /// True only from a press on this item until the pointer leaves it, so a release counts only if
    /// the press began here.
    /// </summary>
    private bool selected;
    private bool enabled = true;

    void Awake()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Renderer>().sortingOrder = 23;
            child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            if (child.name == "itemIcon")
            {
                theIcon = child.GetComponent<SpriteRenderer>();
            }            
            else if (child.name == "itemBg")
            {
                theBg = child.GetComponent<SpriteRenderer>();
                child.GetComponent<Renderer>().sortingOrder = 21;
            }
            else if (child.name == "itemBgIcon")
            {
                child.GetComponent<Renderer>().sortingOrder = 22;
            }
            else if (child.name == "itemTxt")
            {
                theTxt = child.GetComponent<TextMesh>();
            }
            else if (child.name == "itemTxtType")
            {
                theTxtType = child.GetComponent<TextMesh>();
            }
            else if (child.name == "itemTxtPrice")
            {
                theTxtPrice = child.GetComponent<TextMesh>();
                child.GetComponent<Renderer>().sortingOrder = 24;
            }
            else if (child.name == "itemFoot")
            {                
                child.GetComponent<Renderer>().sortingOrder = 21;
            }
        }
        MO = gameObject.GetComponent<ItemMouseOver>();
        // itemBg must exist among the children, or this line throws.
        theBg.gameObject.SetActive(false);
    }

    public void SetUpgrade(int id)
    {
        theId = id;
        Upgrade u = Ma.Gc.Upgrades[id];
        theTxt.text = Ma.Gts.TheUpgrades[id, Ma.Gc.Lang];
        theIcon.sprite = Ma.resourcesClass.GetItemByName(u.uSprite);
        bool active = true;
        string txt;
        // With no fame requirement, neither fame nor the required upgrade is checked, so the entry
        // shows as available.
        if (u.uReqFame == 0)
        {
            txt = string.Empty;            
        }
        else
        {
            if (u.uReqFame > Ma.HeroScript.pFame)
            {
                active = false;
            }            
            if (u.uReqUpgrade > -1)
            {                
                // This branch runs only when uReqFame is nonzero, so text 223 is picked only for a
                // negative fame requirement.
                if (u.uReqFame > 0)
                {
                    txt = Ma.Gts.TheTxt[222, Ma.Gc.Lang].Replace("%ITEM%", Ma.Gts.TheUpgrades[u.uReqUpgrade, Ma.Gc.Lang]);
                }
                else
                {
                    txt = Ma.Gts.TheTxt[223, Ma.Gc.Lang].Replace("%ITEM%", Ma.Gts.TheUpgrades[u.uReqUpgrade, Ma.Gc.Lang]);
                }
                // A required upgrade that the hero lacks blocks the entry just like too little
                // fame.
                if (Ma.HeroScript.pUpgrades[u.uReqUpgrade] == false)
                {
                    active = false;
                }
            }
            else
            {
                txt = Ma.Gts.TheTxt[221, Ma.Gc.Lang];
            }            
        }
        // The text is built even for an available entry, but only the red branch below shows it.
        txt = txt.Replace("%FAME%", u.uReqFame + "");
        if (active == false)
        {
            theTxtType.text = "<color='#ff7171'>" + txt + "</color>";
            // In the blocked state the price is in the same red, and in the available state it is
            // dark green.
            theTxtPrice.text = "<color='#ff7171'>" + Ma.FormatGold(u.uCost) + "$</color>";
        }
        else
        {
            // An available entry replaces the requirement text with a single fixed line from
            // TheTxt.
            theTxtType.text = "<color='#71ff84'>" + Ma.Gts.TheTxt[227, Ma.Gc.Lang] + "</color>";
            theTxtPrice.text = "<color='#459500'>" + Ma.FormatGold(u.uCost) + "$</color>";            
        }
        MO.description = Ma.Gts.TheUpgradesMO[id, Ma.Gc.Lang];
    }

    void OnMouseEnter()
    {        
        theBg.gameObject.SetActive(true);
        theTxt.color = Ma.Gc.Cpurple;
    }

    void OnMouseExit()
    {
        theBg.gameObject.SetActive(false);
        theTxt.color = Ma.Gc.Cwhite;
        selected = false;
    }

    void OnMouseDown()
    {
        selected = true;
    }

    void OnMouseUp()
    {
        // On tablets, a tap on a new item stores its id as the selection, and a second tap on the
        // stored item buys it. The selected flag is not used on this path.
        if (Ma.Gc.IsTablet == true)
        {
            if (Ma.Gc.TabletUpgradeItem == theId)
            {
                DoActionBuy();
            }
            else
            {
                Ma.Gc.TabletUpgradeItem = theId;
            }
            return;
        }
        if (selected == false)
        {
            return;
        }
        DoActionBuy();        
    }

    void DoActionBuy()
    {
        // Code 0 refreshes the tech panel and rechecks upgrades, codes 2 and 3 show NoRequisites
        // and 4 shows NoGold. Any other code has no visible effect.
        int result = Ma.Up.BuyUpgrade(Ma.HeroScript.pInt, theId);
        if (result == 0)
        {            
            Ma.S_Tech.ResetUpgrades();
            Ma.Up.CheckUpgrades();
        }
        else if (result == 2 || result == 3)
        {
            Ma.La.NoRequisites();
        }
        else if (result == 4)
        {
            Ma.La.NoGold();
        }
    }   

    
}
