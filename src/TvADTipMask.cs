/*
 * Entering this collider shows the ad tooltip for its own ItemMouseOver, and leaving it hides the
 * tooltip.
 */
using UnityEngine;

public class TvADTipMask : MonoBehaviour {
	
	public MainClass Ma;
	ItemMouseOver IMO;
	// Use this for initialization
	void Start () {
		IMO = this.GetComponent<ItemMouseOver>();
	}
	
	void OnMouseEnter () {
		Ma.TvADTip.ShowTip(IMO);
	}
	
	void OnMouseExit()
	{
		Ma.TvADTip.HideTip();
	}
}
