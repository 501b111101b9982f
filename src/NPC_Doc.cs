/*
 * On request, shows a fixed localized line in a bubble anchored at charTalk.
 */
using UnityEngine;

public class NPC_Doc : MonoBehaviour {

	public MainClass Ma;
	public Transform charTalk;

	public void FullUpgraded()
    {
		Ma.bocadillo.objTalk = charTalk;
		Ma.bocadillo.setText(Ma.Gts.TheTalks[17, Ma.Gc.Lang],3.0f,transform,15,25,true);
	}
}
