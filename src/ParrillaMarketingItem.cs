/*
 * Shows one marketing campaign as a draggable entry in the Parrilla grid and lets the player drop
 * it onto a slot. SetMarketing fills the sprites and texts from Ma.Gc.Marketings and the localized
 * tables, and hides the decorations that marketing entries do not use. While the entry is dragged,
 * its id is passed to Ma.MarketingTip, which OnMouseUp reads back. OnMouseUp then hit-tests the
 * pointer and hands that id to Ma.Pa.setBlock for the slot found. Hover handling lights the
 * entry's background and Ma.Pa's hover, except during a drag.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Assets.MyClasses;
using Assets.MyScripts;

public class ParrillaMarketingItem : MonoBehaviour
{
    /// <summary>
    /// Index into Ma.Gc.Marketings, set by SetMarketing and handed to MarketingTip when a drag
    /// starts.
    /// </summary>
    public int marketingId;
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
    private bool enabled = true;

    void Awake()
    {
        // Every child must carry a Renderer, since the calls below are unchecked. All children
        // start at order 23, then the icon background drops to 22 and the foot and hover
        // background to 21, so they draw beneath text and icons.
        foreach (Transform child in transform)
        {
            child.GetComponent<Renderer>().sortingOrder = 23;
            child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            if (child.name == "itemIcon")
            {
                theIcon = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "itemBlock")
            {
                theBlock = child.GetComponent<SpriteRenderer>();                
            }
            else if (child.name == "itemBgIcon")
            {
                theBgIcon = child.GetComponent<SpriteRenderer>();
                child.GetComponent<Renderer>().sortingOrder = 22;
            }
            else if (child.name == "itemPirate")
            {
                thePirate = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "itemAward")
            {
                theAward = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "itemTxt")
            {
                theTxt = child.GetComponent<TextMesh>();
            }
            else if (child.name == "itemTxtType")
            {
                theTxtType = child.GetComponent<TextMesh>();
            }
            else if (child.name == "itemFoot")
            {
                theFoot = child.GetComponent<SpriteRenderer>();
                child.GetComponent<Renderer>().sortingOrder = 21;
            }
            else if (child.name == "itemFreshness")
            {
                theExpire = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "itemBg")
            {
                theBg = child.GetComponent<SpriteRenderer>();
                // The hover background starts hidden and only OnMouseOver shows it.
                theBg.gameObject.SetActive(false);
                child.GetComponent<Renderer>().sortingOrder = 21;
            }
        }        
    }

    void Start()
    {

    }

    public void SetMarketing(int id)
    {
        marketingId = id;
        // Ma must be assigned and id must be a valid index before this runs, because every field
        // below comes from this record.
        Marketing obj = Ma.Gc.Marketings[marketingId];
        theFoot.sprite = Ma.resourcesClass.GetParrillaByName("itemFootMarketing");
        // The sprite name carries the count of blocks still to place: with maBlocks 5 and
        // maBlocksDone 2 it looks up "adblocks3".
        theBlock.sprite = Ma.resourcesClass.GetParrillaByName("adblocks" + (obj.maBlocks - obj.maBlocksDone));
        // The row is shifted down by five per pInt step: maId 12 with pInt 2 reads row 2.
        theTxt.text = Ma.Gts.TheMarketings[obj.maId - (5 * Ma.HeroScript.pInt), Ma.Gc.Lang];
        // The first description template gets its %BONUS% placeholder replaced by maIncrement
        // before the text goes to CutTxt with 27.
        theTxtType.text = Ma.CutTxt(Ma.Gts.TheMarketingsDesc[0, Ma.Gc.Lang].Replace("%BONUS%", obj.maIncrement + ""), 27);
        theTxt.transform.localPosition = new Vector2(44.5f, 14.5f);
        theTxtType.transform.localPosition = new Vector2(44.5f, 1.5f);
        theBlock.transform.localPosition = new Vector2(15.5f, 3.5f);        
        // Award, pirate, freshness and icon children belong to other grid item kinds and are
        // turned off here.
        theAward.gameObject.SetActive(false);
        thePirate.gameObject.SetActive(false);
        theExpire.gameObject.SetActive(false);
        theIcon.gameObject.SetActive(false);
        theBgIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every frame the pointer is over the item, but changes nothing while MarketingTip
    /// reports a drag.
    /// </summary>
    void OnMouseOver()
    {
        if (Ma.MarketingTip.dragging == false)
        {
            theBg.gameObject.SetActive(true);
            Ma.Pa.Hover(0);
        }
    }

    void OnMouseExit()
    {        
        // The highlight goes off even mid-drag, but Pa's hover is kept then so the drag can keep
        // using it.
        theBg.gameObject.SetActive(false);
        if (Ma.MarketingTip.dragging == false)
        {
            Ma.Pa.ResetHover();
        }
    }

    void OnMouseUp()
    {
        Ma.Pa.ResetHover();
        Ma.MarketingTip.StopDrag();
        // A zero direction turns the 2D raycast into a point test at the pointer's world position,
        // taken through UICamera.
        hitm = Physics2D.Raycast(Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hitm.collider != null)
        {
            // Any collider other than a slot returns here, so the three tips below stay open.
            if (hitm.transform.name != "parrillaMarketing")
            {
                return;
            }
            if (hitm.transform.parent.name.Contains("Parrilla_"))
            {
                // A parent named "Parrilla_7" yields 7; int.Parse throws if what remains is not a
                // number.
                string txt = hitm.transform.parent.name.Replace("Parrilla_", string.Empty);
                int num = int.Parse(txt);
                // The id comes from MarketingTip.idMk, which OnMouseDrag filled with this entry's
                // marketingId.
                Ma.Pa.setBlock(num, Ma.MarketingTip.idMk, -1, -1);
            }
        }        
        Ma.AdTip.HideTip();
        Ma.MovieTip.HideTip();
        Ma.MarketingTip.HideTip();
    }

    void OnMouseDrag()
    {
        // Runs on every frame of the drag; the id is stored first so OnMouseUp can read it from
        // MarketingTip.
        Ma.MarketingTip.idMk = marketingId;
        Ma.MarketingTip.Drag();
    }
}
