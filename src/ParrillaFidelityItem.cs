/*
 * Shows one fidelity entry in a grid and lets it be dragged onto a marketing slot. Awake finds the
 * named child renderers, and SetFidelity (which needs Ma set first) fills them from
 * Ma.Gc.Fidelitys. The mouse handlers show a hover tip, start a drag through Ma.FidelityTip, and
 * on release raycast under the pointer to assign the dragged id to a slot.
 */
using UnityEngine;

public class ParrillaFidelityItem : MonoBehaviour
{		
		public int fidelityId;
		TextMesh 		theTxt;
		TextMesh		theTxtType;
		SpriteRenderer	theFoot;
		SpriteRenderer 	theBg;
		SpriteRenderer 	thePirate;
		SpriteRenderer	theAward;
		SpriteRenderer 	theBgIcon;
		SpriteRenderer 	theIcon;
		SpriteRenderer	theBlock;
		SpriteRenderer	theExpire;

		public MainClass		Ma;
		RaycastHit2D hitm;
	
	bool enabled = true;

	void Awake () 
	{	
		foreach( Transform child in transform )
			{
				// Every child first gets order 23; the branches below lower the icon background to
				// 22 and the foot and hover background to 21 so they draw behind the icon and
				// text.
				child.GetComponent<Renderer>().sortingOrder = 23;
				child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				
				if (child.name == "itemIcon") {theIcon					= child.GetComponent<SpriteRenderer>();} else
				if (child.name == "itemBlock") {theBlock				= child.GetComponent<SpriteRenderer>();} else
				if (child.name == "itemBgIcon") {theBgIcon				= child.GetComponent<SpriteRenderer>();child.GetComponent<Renderer>().sortingOrder = 22;} else
				if (child.name == "itemPirate") {thePirate				= child.GetComponent<SpriteRenderer>();} else
				if (child.name == "itemAward") {theAward				= child.GetComponent<SpriteRenderer>();} else
				if (child.name == "itemTxt") {theTxt					= child.GetComponent<TextMesh>();} else
				if (child.name == "itemTxtType") {theTxtType			= child.GetComponent<TextMesh>();} else
				if (child.name == "itemFoot") {theFoot					= child.GetComponent<SpriteRenderer>();child.GetComponent<Renderer>().sortingOrder = 21;} else
				if (child.name == "itemFreshness") {theExpire			= child.GetComponent<SpriteRenderer>();}else
				if (child.name == "itemBg") {theBg						= child.GetComponent<SpriteRenderer>();theBg.gameObject.SetActive(false);child.GetComponent<Renderer>().sortingOrder = 21;}
			}
	}

	public void SetFidelity(int id)
	{
		fidelityId =  id;
		Fidelity Fi = Ma.Gc.Fidelitys[fidelityId];

			{
				theFoot.sprite = Ma.resourcesClass.GetParrillaByName("itemFootMarketing");
				// The sprite name carries the remaining block count, e.g. fBlocks 5 and
				// fBlocksDone 2 give "adblocks3".
				theBlock.sprite = Ma.resourcesClass.GetParrillaByName("adblocks"+(Fi.fBlocks-Fi.fBlocksDone));

				theTxt.text = Ma.Gts.GetGenreTxt(Fi.fTarget) + " <"+Ma.Gts.TheTxt[444,Ma.Gc.Lang]+">";
				theTxtType.text =  Ma.CutTxt(Fi.fArgument,26);
			}

		theTxt.transform.localPosition = new Vector2(44.5f,14.5f);
		theTxtType.transform.localPosition = new Vector2(44.5f,1.5f);

		theBlock.transform.localPosition = new Vector2(15.5f,3.5f);

		theAward.gameObject.SetActive(false);
		thePirate.gameObject.SetActive(false);
		theExpire.gameObject.SetActive(false);
		theIcon.gameObject.SetActive(false);
		theBgIcon.gameObject.SetActive(false);
	}

	void OnMouseOver()
	{
		// While a drag is in progress, hovering over other items neither highlights them nor
		// replaces the tip.
		if (Ma.FidelityTip.dragging==false)
			{
				theBg.gameObject.SetActive(true);						
				Ma.FidelityTip.ShowTip(fidelityId);

				Ma.Pa.Hover(4);
			}
		
	}
	void OnMouseExit()
	{
		theBg.gameObject.SetActive(false);	
		Ma.FidelityTip.HideTip();
		// Keeping the hover while dragging leaves the highlight in place until the drop.
		if (Ma.FidelityTip.dragging==false) {Ma.Pa.ResetHover();}
	}

	void OnMouseUp()
	{
		Ma.Pa.ResetHover();

		Ma.FidelityTip.StopDrag();
		
		// A zero-direction raycast only tests which collider lies under the pointer, in UI camera
		// world space.
		hitm = Physics2D.Raycast(Ma.UICamera.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
						
				if (hitm.collider != null)
				{	
					// Only a drop on a "parrillaMarketing" collider counts; a parent named
					// "Parrilla_7" yields slot 7, which receives the idF stored while dragging.
					if (hitm.transform.name != "parrillaMarketing") {return;}

					if (hitm.transform.parent.name.Contains("Parrilla_"))
					{
						string siid = hitm.transform.parent.name.Replace("Parrilla_",string.Empty);
						int iid = int.Parse(siid);
						
						Ma.Pa.setFidelity(iid,Ma.FidelityTip.idF);
					}
				}
	}
	
	Vector3 lastMousePosition;
	void OnMouseDown()
	{
		lastMousePosition = Input.mousePosition;	
	}
	void OnMouseDrag()
	{	
		if (Ma.Gc.IsTablet)
			{
				// On tablets a drag starts only after the pointer moves at least MinDragDistance
				// from the press point, so a plain tap does not drag.
				if ((Input.mousePosition-lastMousePosition).magnitude<Ma.Gc.MinDragDistance) {return;}
			}
		
		Ma.FidelityTip.idF = fidelityId;
		Ma.FidelityTip.Drag();
	}
}
