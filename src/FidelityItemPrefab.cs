/*
 * Displays one entry from Ma.Gc.Fidelitys as a clickable row. Awake caches the named child
 * renderers and sets their draw order, SetFidelity fills in the icon, block sprite, text and
 * optional price, and the mouse events handle hover highlighting, the tip and buying. On tablets,
 * the first release on an item only records it in Ma.Gc.TabletFidelityItem, and a second release
 * on the same item buys it. On other devices, a press followed by a release without leaving the
 * item buys it. SetFidelity relies on the children that Awake caches.
 */
using UnityEngine;

public class FidelityItemPrefab : MonoBehaviour {
	
	public MainClass Ma;
	
	private int fiId;
	
	private TextMesh theTxt;
	private TextMesh theTxtPrice;
	private SpriteRenderer theBg;
	
	private SpriteRenderer theIcon;
	private SpriteRenderer theBlock;												
	private SpriteRenderer thePrice;
	private TextSize TS;
	
	private BoxCollider2D BC2D;
	
	public int type;
	public int pos;
	public int buyResult;
	
	private bool selected;
	
	// Use this for initialization
	void Awake () {
		
		// Every child first gets the "ParrillaFilms" layer and order 23. The background and foot
		// then drop to 21, the icon background to 22 and the price text to 24, stacking them 21 <
		// 22 < 23 < 24.
		foreach (Transform child in transform) {
						
			child.GetComponent<Renderer>().sortingOrder = 23;
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			
			if (child.name == "itemIcon") {
				theIcon = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "itemBlock") {
				theBlock = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "itemBg") {
				theBg = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 21;
			} else if (child.name == "itemBgIcon") {
				child.GetComponent<Renderer>().sortingOrder = 22;
			} else if (child.name == "itemTxt") {
				theTxt = child.GetComponent<TextMesh>();
				TS = new TextSize(theTxt);
			} else if (child.name == "itemTxtPrice") {
				theTxtPrice = child.GetComponent<TextMesh>();
				child.GetComponent<Renderer>().sortingOrder = 24;
			} else if (child.name == "itemFoot") {
				child.GetComponent<Renderer>().sortingOrder = 21;
			} else if (child.name == "itemPrice") {
				thePrice = child.GetComponent<SpriteRenderer>();
			}
										
		}
		
		// The background is the hover highlight, so it starts hidden until OnMouseEnter.
		theBg.gameObject.SetActive(false);
	}
	
	public void SetFidelity (int id, int channelGenre, int type) {
		fiId = id;						
		Fidelity thefi = Ma.Gc.Fidelitys[fiId];			
		theIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCat"+thefi.fTarget);
		
		// The sprite shows the remaining blocks, for example fBlocks 5 with fBlocksDone 2 loads
		// "blocks3".
		theBlock.sprite = Ma.resourcesClass.GetParrillaByName("blocks" + ( thefi.fBlocks - thefi.fBlocksDone ) );
		
		// This type is the parameter, not the field that DoActionBuy reads. A value of 1 gives
		// wider text (cut to 70, fitted to 280) and no price. Any other value cuts to 44, fits to
		// 200 and shows fGold in green.
		if (type == 1) {
			theTxt.text = Ma.CutTxt(thefi.fArgument,70);
			TS.FitToWidth(280);
			theTxtPrice.gameObject.SetActive(false);
			thePrice.gameObject.SetActive(false);
		} else {
			theTxt.text = Ma.CutTxt(thefi.fArgument,44);
			TS.FitToWidth(200);
			int cost = thefi.fGold;
			theTxtPrice.text = Ma.FormatGold(cost) + "$";
			theTxtPrice.color = Ma.Gc.Cgreen;
		}
	}
	
	void OnMouseEnter () {				
		theBg.gameObject.SetActive(true);
		theTxt.color = Ma.Gc.Cpurple;												
		Ma.FidelityTip.ShowTip (fiId);
	}
	
	void OnMouseExit () {
		theBg.gameObject.SetActive(false);
		theTxt.color = Ma.Gc.Cwhite;		
		Ma.FidelityTip.HideTip ();
		// Clearing the flag means a press that leaves the item before release does not buy on
		// desktop.
		selected = false;
	}
	
	void OnMouseDown () {		
		selected = true;
	}
	
	void OnMouseUp () {		
		
		// On a tablet, a tap on a different item only moves the pending selection, and a repeat
		// tap on the same id buys.
		if (Ma.Gc.IsTablet) {
			if (Ma.Gc.TabletFidelityItem == fiId) {
				DoActionBuy ();
			} else {
				Ma.Gc.TabletFidelityItem = fiId;
			}
		} else {
			if (!selected) { return; }
			DoActionBuy ();
		}
		
	}
	
	void DoActionBuy () {
		
		// Resets the tablet selection so the next tap on any item starts as a first tap.
		Ma.Gc.TabletFidelityItem = -1;
		
		if ( type == 1 ) {									
			// Only a result of 0 makes S_News replace the entry at this row's pos.
			buyResult = Ma.FIs.buyFidelity(fiId,    Ma.HeroScript.pInt);			
			if (buyResult == 0) { 
				Ma.S_News.replaceArrFidelitys(pos); }			
			Ma.FidelityTip.HideTip();
		} else if ( type == 2 ) {
			// Type 2 rows take no action on click.
			return;
		}
	}
	
}
