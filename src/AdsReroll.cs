/*
 * Button that charges a reroll fee and has Ma.S_Ads rebuild its ad offers; its Bg child turns
 * orange on hover and back to green on exit.
 */
using UnityEngine;
using System;

public class AdsReroll : MonoBehaviour
{

	//MAIN object to manage reference
	public MainClass Ma;

	//Cost
	private int costReroll;

	//Text reference
	private TextMesh Text;
	private SpriteRenderer Bg;
	private Color cAct;

	// Use this for initialization
	void Awake ()
	{

		foreach (Transform child in transform) {
			// Text gets order 25 so it draws above Bg at 24.
			child.GetComponent<Renderer> ().sortingLayerName = "ParrillaFilms";
			if (child.name == "Text") {
				child.GetComponent<Renderer> ().sortingOrder = 25;
				Text = child.GetComponent<TextMesh> ();
			} else if (child.name == "Bg") {
				child.GetComponent<Renderer> ().sortingOrder = 24;
				Bg = child.GetComponent<SpriteRenderer> ();
				Bg.color = Ma.Gc.Cgreen;
				cAct = Bg.color;
			}
		}
	}

	public void SetText() {
		// costReroll stays 0 until this runs. Example: a table cost of 20000 with a bonus of 15
		// gives 20000 - 3000 = 17000.
		costReroll = (int)Ma.Gc.GameDificultyValues [Ma.Gc.GameDificulty, Ma.HeroScript.pStatus, 10];
		costReroll = costReroll - Mathf.CeilToInt(costReroll * 0.01f * Ma.Wo.GetBonusReroll(Ma.HeroScript.pInt));
		Text.text = Ma.Gts.TheTxt [240, Ma.Gc.Lang].Replace ("%MONEY%", Ma.FormatGold (costReroll));
	}

	void OnMouseEnter ()
	{
		Bg.color = Ma.Gc.Corange;
	}

	void OnMouseExit ()
	{
		Bg.color = cAct;
	}

	void OnMouseDown ()
	{
		// A false result from modifyMoney means the fee was refused, which shows the no-gold
		// message instead.
		if (Ma.HeroScript.modifyMoney (-costReroll, false)) {
			Ma.Gr.InsertMovement (Ma.HeroScript.pInt, Ma.Gt.tDay, 16, costReroll);
			Ma.La.RefreshMoney ();
			Ma.S_Ads.redoArrAds ();
			Ma.S_Ads.reversedNot = true;
			Ma.S_Ads.redoBuyAds ();
		} else {
			Ma.La.NoGold ();
		}
	}

}
