/*
 * Clicking calls NextPage on the phone when isUp is set and PrevPage otherwise, then calls
 * BlockRay on the hero movement.
 */
using UnityEngine;

public class TelephoneButton : MonoBehaviour {

	public bool isUp = false;
	// commons vars
	public MainClass Ma;

	void OnMouseDown()
	{
		if(isUp)
		{
			Ma.Telephone.NextPage();
		}else
		{
			Ma.Telephone.PrevPage();
		}
		Ma.HeroMove.BlockRay();
	}
}
