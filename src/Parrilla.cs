/*
 * Drives the day schedule panel, a grid of time blocks with marketing, film and ad cells per block
 * for yesterday, today or tomorrow. ShowParrilla opens the panel as a modal screen, and
 * FillParrilla redraws every row from Ma.Au.dayBlock for the chosen day and Hero.pInt. DoType
 * swaps the side list between marketings, films and ads and sets how far the wheel may scroll it.
 * setBlock and setFidelity write a change back through Ma.Au and then redraw. Hover, ResetHover
 * and Highlight tint grid cells while items are dragged, using the catHoverAct and dayAct state
 * left by earlier calls.
 */
using UnityEngine;

public class Parrilla : MonoBehaviour {


	public MainClass Ma;
	public ParrillaFilms PF;
	public ParrillaAds PA;
	public ParrillaMarketings PM;
	Player Hero;
	public int dayAct;
	/// <summary>
	/// Indexed [row, column]. Column 0 is marketing, 1 film, 2 ad, 3 the row root and 4 audience;
	/// it has one row more than totalParrilla.
	/// </summary>
	public GameObject[,] parArray;
	/// <summary>
	/// The four numeral arrays are rebuilt by FillParrilla with one entry per block. -1 marks an
	/// empty row; otherwise the entry is the id scheduled there, so later rows can count earlier
	/// uses on the same day.
	/// </summary>
	public int[] adNumeral;
	public int[] marketingNumeral;
	public int[] episodeNumeral;
	public int[] fidelityNumeral;
	int totalParrilla;
	public bool parrillaEnabled = false;
	public float tTimeInt;
	ParrillaItem paI;
	ParrillaAudience paA;
	SpriteRenderer buttonYesterday;
	SpriteRenderer buttonToday;
	SpriteRenderer buttonTomorrow;
	SpriteRenderer buttonCatMarketing;
	SpriteRenderer buttonCatMovies;
	SpriteRenderer buttonCatAds;
	Transform buttonText;
	Transform filmsParrillaSort;
	Transform adsParrillaSort;
	Color colorOriginal;
	Color colorCatOn;

	public float oriY;
	public float limitUp;
	public float limitDown;
	Transform currentParrilla;
	/// <summary>
	/// Vector3.zero means no scroll is pending, so Update never moves the list to a destination at
	/// the exact origin.
	/// </summary>
	public Vector3 destBox = Vector3.zero;
	/// <summary>
	/// One wheel step moves the active list by 72 local units on Y.
	/// </summary>
	Vector3 distWheel = new Vector3(0f, 72f, 0f);
	Transform filmsParrilla;
	Transform adsParrilla;
	Transform marketingsParrilla;
	Transform botsDesktop;
	Transform botsDesktopUp;
	Transform botsDesktopDown;

	/// <summary>
	/// 0 means no list is open, 1 marketings, 2 films and 3 ads; DoType and HideParrilla change it.
	/// </summary>
	int catActive;
	/// <summary>
	/// boundsMax is the number of wheel steps the list may travel down from its top; boundsNow is
	/// the current step, from 0 to boundsMax.
	/// </summary>
	int boundsMax;
	int boundsNow;
	Vector3 currentParrillaOri;
	int catHover = 0;
	/// <summary>
	/// Column that Hover last tinted; -1 after ResetHover, so the next Hover always repaints.
	/// </summary>
	int catHoverAct = 0;
	/// <summary>
	/// The selected day button gets the (-1, -1) scale, which flips its background, and the others
	/// get (1, 1).
	/// </summary>
	Vector3 bgVectorOn = new Vector3(-1f, -1f, 0);
	Vector3 bgVectorOff = new Vector3(1f, 1f, 0);
	Transform PT1;
	Transform PT2;
	Transform PT3;
	Transform EM1;
	Transform EM2;
	Transform LN1;
	Transform LN2;
	Transform progress;
	Transform banBox;
	TextMesh banLeft;


	/// <summary>
	/// Only direct children are visited, so a named object nested deeper is never cached. Ma has to
	/// be set before Awake runs, because the array size comes from Ma.Gc.TotBlocks.
	/// </summary>
	void Awake(){

		foreach(Transform child in transform) {
			if(child.GetComponent<Renderer>() != null) {
				child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				if(child.name == "ParrillaExit") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				}else if(child.name == "PrimeTime1") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					PT1 = child;
				}else if(child.name == "PrimeTime2") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					PT2 = child;
				}else if(child.name == "PrimeTime3") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					PT3 = child;
				}else if(child.name == "EarlyMorning1") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					EM1 = child;
				}else if(child.name == "EarlyMorning2") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					EM2 = child;
				}else if(child.name == "LateNight1") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					LN1 = child;
				}else if(child.name == "LateNight2") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 19;
					LN2 = child;
				}else if(child.name == "progress") {
					progress = child;
				}else if(child.name == "BgImage") {
					child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child.GetComponent<Renderer>().sortingOrder = 11;
				}
			}else if(child.name == "ParrillaFilms") {
				filmsParrilla = child;
			}else if(child.name == "ParrillaAds") {
				adsParrilla = child;
			}else if(child.name == "ParrillaMarketings") {
				marketingsParrilla = child;
			}else if(child.name == "BotsDesktop") {
				botsDesktop = child;
				botsDesktopUp = child.Find("BotUp");
				botsDesktopDown = child.Find("BotDown");
			}else if(child.name == "ParrillaFilmsSort") {
				filmsParrillaSort = child;
				foreach(Transform children in child) {
					if(children.name == "SortTxt") {
						children.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						children.GetComponent<Renderer>().sortingOrder = 31;
					}
				}
			}else if(child.name == "ParrillaAdsSort") {
				adsParrillaSort = child;
				foreach(Transform children in child) {
					if(children.name == "SortTxt") {
						children.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						children.GetComponent<Renderer>().sortingOrder = 31;
					}
				}
			}else if(child.name == "BanBox") {
				banBox = child;
				foreach(Transform children in child) {
					if(children.name == "BanLeft") {
						children.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						children.GetComponent<Renderer>().sortingOrder = 31;
						banLeft = children.GetComponent<TextMesh>();
					}
				}
			}else if(child.name == "MovieHelp") {
				foreach(Transform children in child) {
					if(children.name == "Text") {
						children.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
						children.GetComponent<Renderer>().sortingOrder = 32;
					}
				}
			}

		}//Board

		// Sizing must come before initArrayParrilla, which loops over totalParrilla.
		totalParrilla = Ma.Gc.TotBlocks;
		adNumeral = new int[totalParrilla];
		marketingNumeral = new int[totalParrilla];
		fidelityNumeral = new int[totalParrilla];
		episodeNumeral = new int[totalParrilla];
		initArrayParrilla ();

	}

	// Use this for initialization
	void Start () {

		// The panel is enabled false at this point, so this only hides the tips and drag previews.
		HideParrilla ();

		int moveX = -262;
		int moveY = -32;
		int atrasY = 270;
		
		// Each marker's Y is -32 per block plus 270. For example, block 3 gives -96 + 270 = 174,
		// so the markers line up with their grid rows.
		EM1.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockEarly1+atrasY, PT1.transform.localPosition.z);
		EM2.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockEarly2+atrasY, PT1.transform.localPosition.z);
		PT1.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockPrime1+atrasY, PT1.transform.localPosition.z);
		PT2.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockPrime2+atrasY, PT2.transform.localPosition.z);
		PT3.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockPrime3+atrasY, PT2.transform.localPosition.z);
		LN1.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockLate1+atrasY, PT1.transform.localPosition.z);
		LN2.transform.localPosition = new Vector3 (moveX, moveY*Ma.Gc.BlockLate2+atrasY, PT1.transform.localPosition.z);
		currentParrilla = filmsParrilla;
		// This rest position is the one goUp restores, for whichever list is active.
		currentParrillaOri = currentParrilla.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(destBox != Vector3.zero) {
			// A t of 100 is clamped by Lerp to 1, so the list jumps straight to destBox in one
			// frame.
			currentParrilla.localPosition = Vector3.Lerp(currentParrilla.localPosition, destBox, 100f);
			destBox = Vector3.zero;
		}

		// Scrolling the wheel down calls moveUp, which raises the list and shows later entries.
		if(Input.GetAxis("Mouse ScrollWheel") < 0) {
			moveUp();
		}else if(Input.GetAxis("Mouse ScrollWheel") > 0) {
			moveDown();
		}
	}

	public void goUp () {
		currentParrilla.localPosition = currentParrillaOri;
		boundsNow = 0;
	}

	public void moveUp () {
		// Steps are refused past boundsMax, so the list cannot scroll beyond its last row.
		if(boundsNow < boundsMax) {
			destBox = currentParrilla.localPosition + distWheel;
			boundsNow += 1;
		}
	}

	public void moveDown () {
		if(boundsNow > 0) {
			destBox = currentParrilla.localPosition - distWheel;
			boundsNow -= 1;
		}
	}

	/// <summary>
	/// Code 3 is mapped to the film column and code 4 to the marketing column in fidelity mode.
	/// There, each row is tinted good or bad by ValidFidelity for the dragged fidelity on dayAct.
	/// </summary>
	public void Hover (int catHover) {
		bool endWeek = false;
		bool combat = false;
		if(catHover == 3) {
			catHover = 1;
			endWeek = true;
		}

		if(catHover == 4) {
			catHover = 0;
			combat = true;
		}

		endWeek = false;

		// Rows are only repainted when the hovered column changes.
		if(catHover != catHoverAct) {
			catHoverAct = catHover;
			for(int i = 0; i < totalParrilla; i++) {
				ParrillaItem Cmp1 = parArray[i, catHover].GetComponent<ParrillaItem>();
				if(combat) {
					if(Ma.FIs.ValidFidelity(Ma.fidelityDrag.idF, dayAct, i)) {
						Cmp1.Hover();
					}else{
						Cmp1.HoverBad();
					}
				}else if(!endWeek || (endWeek && (i > Ma.Gc.BlockEventParrillaMin && i < Ma.Gc.BlockEventParrillaMax))) {
					Cmp1.Hover();
				}
			}
		}
	}

	public void ResetHover () {
		// After a reset, catHoverAct is -1, which skips repeated resets and forces the next Hover
		// to repaint.
		if(catHoverAct != -1) {
			for(int i = 0; i < totalParrilla; i++) {
				ParrillaItem Cmp1 = parArray[i, catHoverAct].GetComponent<ParrillaItem>();
				Cmp1.ResetHover();
			}
			catHoverAct = -1;
		}
	}

	public void SortBy (int category) {
		// Only the film and ad lists have sort controls; in other categories the call does
		// nothing.
		if(catActive == 2) {
			PF.SortBy(category);
		}else if(catActive == 3) {
			PA.SortBy(category);
		}
	}

	public void ResetUpDown () {
		limitDown = 1.01f;
		destBox = Vector3.zero;
	}

	void initArrayParrilla () {

		// Rows 0 through totalParrilla are looked up by scene path. GameObject.Find gives null for
		// a path not present in the scene.
		parArray = new GameObject[totalParrilla+1, 5];
		for(int i = 0; i <= totalParrilla; i += 1) {
			parArray[i, 0] = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_"+i+"/parrillaMarketing");
			parArray[i, 1] = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_"+i+"/parrillaFilm");
			parArray[i, 2] = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_"+i+"/parrillaAd");
			parArray[i, 3] = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_"+i);
			parArray[i, 4] = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_"+i+"/parrillaAudience");
		}//for

		buttonYesterday = transform.FindChild("ParrillaYesterday/Bg").GetComponent<SpriteRenderer>();
		buttonToday = transform.FindChild("ParrillaToday/Bg").GetComponent<SpriteRenderer>();
		buttonTomorrow = transform.FindChild("ParrillaTomorrow/Bg").GetComponent<SpriteRenderer>();
		buttonCatMarketing = transform.FindChild("ParrillaCatMarketing/Bg").GetComponent<SpriteRenderer>();
		buttonCatMovies = transform.FindChild("ParrillaCatMovies/Bg").GetComponent<SpriteRenderer>();
		buttonCatAds = transform.FindChild("ParrillaCatAds/Bg").GetComponent<SpriteRenderer>();
		// The Today button's starting colour becomes the normal colour that FillParrilla restores
		// to the day buttons.
		colorOriginal = buttonToday.GetComponent<Renderer>().material.color;

		buttonText = transform.FindChild("ParrillaYesterday/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;
		buttonText = transform.FindChild("ParrillaToday/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;
		buttonText = transform.FindChild("ParrillaTomorrow/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;

		buttonText = transform.FindChild("ParrillaCatMarketing/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;
		buttonText = transform.FindChild("ParrillaCatMovies/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;
		buttonText = transform.FindChild("ParrillaCatAds/Txt").transform;
		buttonText.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
		buttonText.GetComponent<Renderer>().sortingOrder = 13;
	}

	/// <summary>
	/// DoType skips the rebuild when the type already matches catActive. Passing 0 first tears down
	/// the open list, and the second call then builds it again with fresh contents.
	/// </summary>
	public void RefreshType () {
		if(parrillaEnabled) {
			int actualCategory = catActive;
			DoType(0);
			DoType(actualCategory);
		}
	}

	public void DoType (int type) {
		Ma.MovieTip.HideTip();
		Ma.AdTip.HideTip();
		Ma.MarketingTip.HideTip();
		// The teardown and rebuild only run when the category changes. The button sprite and
		// scroll button updates below still run on every call.
		if(catActive != type) {
			float sortY = 0;

			if(catActive == 1) {
				PM.RemoveMarketings();
				PM.gameObject.SetActive(false);
				buttonCatMarketing.sprite = Ma.resourcesClass.GetParrillaByName("pCatAll");
			}else if(catActive == 2) {
				PF.RemoveFilms();
				PF.gameObject.SetActive(false);
				filmsParrillaSort.gameObject.SetActive(false);
				buttonCatMovies.sprite = Ma.resourcesClass.GetParrillaByName("pCatAll");
			}else if(catActive == 3) {
				PA.RemoveAds();
				PA.gameObject.SetActive(false);
				adsParrillaSort.gameObject.SetActive(false);
				buttonCatAds.sprite = Ma.resourcesClass.GetParrillaByName("pCatAll");
			}//if deactive

			if(type == 1) {
				PM.gameObject.SetActive(true);
				PM.DoMarketings();
				currentParrilla = marketingsParrilla;
				// Marketings always count as 5 rows; film and ad lists use the player's owned
				// counts.
				sortY = 5;
			}else if(type == 2) {
				PF.gameObject.SetActive(true);
				filmsParrillaSort.gameObject.SetActive(true);
				PF.DoFilms();
				currentParrilla = filmsParrilla;
				sortY = Ma.HeroScript.pMovies.Count;
			}else if(type == 3) {
				PA.gameObject.SetActive(true);
				adsParrillaSort.gameObject.SetActive(true);
				PA.DoAds();
				currentParrilla = adsParrilla;
				sortY = Ma.HeroScript.pAds.Count;
			}//if active

			goUp();

			// Each wheel step covers two entries beyond the first nine. For example, 14 films
			// gives ceil(5 / 2) = 3 steps, while 9 or fewer gives 0 or less, and the scroll
			// buttons are hidden.
			boundsMax = Mathf.CeilToInt((sortY-9)/2);
			catActive = type;
		}

		// A null sprite on the open category's button marks it as selected, against the pCatAll
		// sprite on the rest.
		if(type == 1) {
			buttonCatMarketing.sprite = null;
		}else if(type == 2) {
			buttonCatMovies.sprite = null;
		}else if(type == 3) {
			buttonCatAds.sprite = null;
		}

		if(boundsMax > 0) {
			botsDesktop.gameObject.SetActive(true);
		}else{
			botsDesktop.gameObject.SetActive(false);
		}

	}

	public void ShowParrilla(int day) {

		if(Ma.Gc.IsTablet) {
			botsDesktopUp.transform.localPosition = new Vector2(300f, -140f);
			botsDesktopDown.transform.localPosition = new Vector2(380f, -140f);
		}

		// Marking the screen modal and blocking the player come before the grid is drawn.
		Ma.IsModalScreen = true;
		Ma.HeroScript.pBlocked = true;
		gameObject.SetActive(true);
		parrillaEnabled = true;
		Ma.ShowMask();

		// All three category buttons are reset here; DoType then clears the sprite of the one it
		// opens.
		buttonCatMarketing.sprite = buttonCatAds.sprite = buttonCatMovies.sprite= Ma.resourcesClass.GetParrillaByName("pCatAll");

		FillParrilla(day, true);
		// Lists other than the remembered category are switched off, so only one is visible.
		if(catActive != 1) {
			PM.gameObject.SetActive(false);
		}
		if(catActive != 2) {
			PF.gameObject.SetActive(false);
			filmsParrillaSort.gameObject.SetActive(false);
		}
		if(catActive != 3) {
			PA.gameObject.SetActive(false);
			adsParrillaSort.gameObject.SetActive(false);
		}
		// HideParrilla sets catActive to 0, so each fresh opening shows the film list.
		if(catActive == 0) {
			DoType(2);
		}else{
			DoType(catActive);
		}
		// Yesterday's button is dimmed when tDay is 1 or less. FillParrilla keeps that dim colour
		// under the same condition.
		if(Ma.Gt.tDay > 1) {
			buttonYesterday.color = Ma.Gc.Cwhite;
		}else{
			buttonYesterday.color = new Color32(66, 22, 33, 40);
		}

		if(Ma.ConfigTutorial) {
			if(Ma.Gc.TutorialActive == 2) {
				Ma.S_Tutorial.CheckTutorial(2);
			}
		}

		ResetHover();
		Ma.Sounds.Keyboard();

		SetBansLeft();
	}


	public void SetBansLeft () {
		banLeft.text = Ma.HeroScript.bansLeft.ToString();
	}

	public void HideParrilla() {
		// Teardown only runs while the panel is open. The tip and drag hiding below runs on every
		// call, including the one from Start.
		if(parrillaEnabled) {
			catActive = 0;
			PM.RemoveMarketings();
			PF.RemoveFilms();
			PA.RemoveAds();
			gameObject.SetActive(false);
			parrillaEnabled = false;
			Ma.IsModalScreen = false;
			Ma.HideMask();

			if(Ma.HeroScript != null) {
				Ma.HeroScript.pBlocked = false;
			}
		}
		Ma.MovieTip.HideTip();
		Ma.movieDrag.Hide();
		Ma.AdTip.HideTip();
		Ma.adDrag.Hide();
		Ma.MarketingTip.HideTip();
		Ma.marketingDrag.Hide();
		Ma.FidelityTip.HideTip();
		Ma.fidelityDrag.Hide();
	}

	/// <summary>
	/// The change is stored for the day on screen and the hero's player index, then the whole grid
	/// is redrawn.
	/// </summary>
	public void setBlock (int num, int marketing, int movie, int ad) {
		Ma.Au.setBlock(dayAct, Ma.HeroScript.pInt, num, marketing, movie, ad);
		FillParrilla(dayAct, true);
	}

	public void setFidelity (int num, int fidelity) {
		Ma.Au.setFidelity(dayAct, Ma.HeroScript.pInt, num, fidelity);
		FillParrilla(dayAct, true);
	}

	public void FillParrilla(int day, bool refreshAll) {

		// Only the tip hiding depends on the argument. refreshAll is set to true right after, so
		// the full redraw always runs.
		if(refreshAll) {
			Ma.MovieTip.HideTip();
			Ma.AdTip.HideTip();
			Ma.MarketingTip.HideTip();
		}
		refreshAll = true;

		if(refreshAll) {
			for(int j = 0; j < totalParrilla; j += 1) {
				adNumeral[j] = -1;
				marketingNumeral[j] = -1;
				episodeNumeral[j] = -1;
				fidelityNumeral[j] = -1;
			}//for J

			// Judging by the day buttons, day 0 is yesterday, 1 today and 2 tomorrow. dayAct keeps
			// the choice for setBlock, setFidelity, Hover and Highlight.
			dayAct = day;

			// Hero is cached here on first use. Highlight reads Hero.pInt, so FillParrilla has to
			// have run before it.
			if(Hero == null) {
				Hero = Ma.Hero.GetComponent<Player>();
			}

			string nameText;

			for(int i = 0; i < totalParrilla; i += 1) {

				//Marketings
				int marketing = Ma.Au.dayBlock[day, Hero.pInt, i].bMarketing;
				int fidelity = Ma.Au.dayBlock[day, Hero.pInt, i].bFidelity;

				paI = parArray[i, 0].GetComponent<ParrillaItem>();
				if(paI.Ma == null) {
					paI.Ma = Ma;
				}
				if(marketing > -1) {
					// The text row is maId minus five times the player index, selected by
					// language.
					nameText = Ma.Gts.TheMarketings[Ma.Gc.Marketings[marketing].maId-Ma.HeroScript.pInt*5, Ma.Gc.Lang];

					// A locked marketing that is not marked OK shows 0/0. A locked one that is OK
					// shows its stored numeral, or the full block count when that numeral is 0 or
					// less.
					if(!Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing || (Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing && Ma.Au.dayBlock[day, Hero.pInt, i].bBlockMarketingOk)) {
						if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing) {
							if(Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralMarketing > 0) {
								paI.setTextMarketing(nameText, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralMarketing, Ma.Gc.Marketings[marketing].maBlocks);
							}else{
								paI.setTextMarketing(nameText, Ma.Gc.Marketings[marketing].maBlocks, Ma.Gc.Marketings[marketing].maBlocks);
							}
						}else{
							marketingNumeral[i] = marketing;
							// For an unlocked marketing, the count is the blocks already done plus
							// one, plus one for each earlier row today with the same marketing,
							// capped at maBlocks. For example, with 2 done and the marketing in
							// rows 1, 3 and 5, those rows show 3, 4 and 5.
							int thisDayDone = Ma.Gc.Marketings[marketing].maBlocksDone+1;
							for(int j = i-1; j >= 0; j -= 1) {
								if(marketingNumeral[j] == marketing) {
									thisDayDone += 1;
								}//if j
							}//for J
							if(thisDayDone > Ma.Gc.Marketings[marketing].maBlocks) {
								thisDayDone = Ma.Gc.Marketings[marketing].maBlocks;
							}

							paI.setTextMarketing(nameText, thisDayDone, Ma.Gc.Marketings[marketing].maBlocks);
						}
					}else{
						paI.setTextMarketing(nameText, 0, 0);
					}
					paI.mkId = marketing;
				}else if(fidelity > -1) {
					nameText = Ma.Gts.GetGenreTxt(Ma.Gc.Fidelitys[fidelity].fTarget);

					if(!Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing || (Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing && Ma.Au.dayBlock[day, Hero.pInt, i].bBlockMarketingOk)) {
						if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing) {
							if(Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralFidelity > 0) {
								paI.setTextFidelity(nameText, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralFidelity, Ma.Gc.Fidelitys[fidelity].fBlocks);
							}else{
								paI.setTextFidelity(nameText, Ma.Gc.Fidelitys[fidelity].fBlocks, Ma.Gc.Fidelitys[fidelity].fBlocks);
							}
						}else{//not blocked look for valid days
							// An invalid fidelity shows 0/0 and is not written to fidelityNumeral,
							// so later rows do not count it.
							if(Ma.FIs.ValidFidelity(fidelity, day, i)) {
								fidelityNumeral[i] = fidelity;
								int thisDayDone = Ma.Gc.Fidelitys[fidelity].fBlocksDone+1;
								for(int j = i-1; j >= 0; j -= 1) {
									if(fidelityNumeral[j] == fidelity) {
										thisDayDone += 1;
									}//if j
								}//for J
								if(thisDayDone > Ma.Gc.Fidelitys[fidelity].fBlocks) {
									thisDayDone = Ma.Gc.Fidelitys[fidelity].fBlocks;
								}

								paI.setTextFidelity(nameText, thisDayDone, Ma.Gc.Fidelitys[fidelity].fBlocks);
							}else{
								paI.setTextFidelity(nameText, 0, 0);
							}
						}
					}else{
						paI.setTextMarketing(nameText, 0, 0);
					}
					paI.mkId = marketing;
					paI.fId = fidelity;
				}else{
					paI.setEmptyAd();
					paI.mkId = -1;
					paI.fId = -1;
				}

				// The block clock is split into minutes 0–4 for marketing, 5–54 for the film and
				// 55–59 for the ad. A locked marketing is live in the first five minutes of the
				// current block today, and past for earlier or current blocks or any yesterday
				// row.
				if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedMarketing) {
					paI.setBlockedAd();
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 5) {
						paI.setLiveMarketing();
					}else if(Ma.Gc.ActBlock >= i || day == 0) {
						paI.setPastMarketing();
					}
				}


				//Movies
				int movie = Ma.Au.dayBlock[day, Hero.pInt, i].bMovie;

				paI = parArray[i, 1].GetComponent<ParrillaItem>();
				if(paI.Ma == null) {
					paI.Ma = Ma;
				}
				if(movie > -1) {
					paI.movieId = movie;
					// bPirateFail replaces the title with text entry 219. The numeral is -1 on the
					// film's first block and 0 on the others.
					if(!Ma.Au.dayBlock[day, Hero.pInt, i].bPirateFail) {
						if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlocked) {
							paI.setText(Ma.Gc.Movies[movie].mName, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeral, Ma.Gc.Movies[movie].mBlocks, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralEpisode);
						}else{
							//Episodes
							int thisEpisode;
							// A series starts at mEpisodeAct and gains one for each earlier row
							// today that holds the first block of the same series, capped at
							// mEpisodes. For example, with mEpisodeAct 4 and starts at rows 2 and
							// 6, row 2 shows 4 and row 6 shows 5; a continuation row 3 adds
							// nothing.
							if(Ma.Gc.Movies[movie].mEpisodes > 0) {
								episodeNumeral[i] = movie;
								thisEpisode = Ma.Gc.Movies[movie].mEpisodeAct;
								for(int j = i-1; j >= 0; j -= 1) {
									if(episodeNumeral[j] == movie && Ma.Au.dayBlock[day, Hero.pInt, j].bNumeral == 1) {
										thisEpisode += 1;
									}//if j
								}//for J
								if(thisEpisode > Ma.Gc.Movies[movie].mEpisodes) {
									thisEpisode = Ma.Gc.Movies[movie].mEpisodes;
								}
							}else{
								thisEpisode = 0;
							}

							paI.setText(Ma.Gc.Movies[movie].mName, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeral, Ma.Gc.Movies[movie].mBlocks, thisEpisode);
						}
					}else{
						int PP;
						if(Ma.Au.dayBlock[day, Hero.pInt, i].bNumeral == 1) {
							PP = -1;
						}else{
							PP = 0;
						}
						paI.setText(Ma.Gts.TheTxt[219, Ma.Gc.Lang], PP, Ma.Gc.Movies[movie].mBlocks, 0);
					}

				}else{
					paI.movieId = -1;
					paI.setEmpty();
				}

				if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlocked) {
					paI.setBlocked();
					// A locked film is live from minute 5 to 54 of the current block. It is past
					// for earlier blocks, yesterday, or the current block after minute 54.
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 55 && Ma.Gt.tMinutes >= 5) {//live
						paI.setLive();
					}else if(Ma.Gc.ActBlock > i || day == 0 || (Ma.Gc.ActBlock == i && Ma.Gt.tMinutes > 54)) {//past
						paI.setPastMovie(Ma.Au.dayBlock[day, Hero.pInt, i].bAudienceNum, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralEpisode);
					}
					// The later blocks of a multi-block film that started in an earlier row also
					// get a live background while the current block lies inside its span.
					if(day == 1 && movie > -1 && Ma.Au.dayBlock[day, Hero.pInt, i].bNumeral == 1 && Ma.Gc.ActBlock > i && Ma.Gc.ActBlock < i+Ma.Gc.Movies[movie].mBlocks && Ma.Gt.tMinutes < 55 && Ma.Gt.tMinutes >= 5) {
						paI.setLiveBg();
					}
				}

				paI.setQuest(false);
				// The quest row is qTime minus THoursMin minus 1. For example, 20 and 6 mark row
				// 13.
				if(day == 1 && Ma.HeroScript.pQuestActive > -1 &&  Ma.Gc.Quests[Ma.HeroScript.pQuestActive].qTime-Ma.Gc.THoursMin-1 == i) {
					paI.setQuest(true);
				}

				//Ads
				int ad = Ma.Au.dayBlock[day, Hero.pInt, i].bAd;

				paI = parArray[i, 2].GetComponent<ParrillaItem>();
				if(paI.Ma == null) {
					paI.Ma = Ma;
				}
				// Ads use the same running count as marketings, with aBlocksDone and aBlocks.
				if(ad > -1) {
					nameText = Ma.Gc.Ads[ad].aName;

					if(!Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedAd || (Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedAd && Ma.Au.dayBlock[day, Hero.pInt, i].bBlockAdOk)) {
						if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedAd) {
							paI.setTextAd(nameText, Ma.Au.dayBlock[day, Hero.pInt, i].bNumeralAd, Ma.Gc.Ads[ad].aBlocks);
						}else{
							adNumeral[i] = ad;
							int thisDayDone = Ma.Gc.Ads[ad].aBlocksDone+1;
							for(int j = i-1; j >= 0; j -= 1) {
								if(adNumeral[j] == ad) {
									thisDayDone += 1;
								}//if j
							}//for J
							if(thisDayDone > Ma.Gc.Ads[ad].aBlocks) {
								thisDayDone = Ma.Gc.Ads[ad].aBlocks;
							}

							paI.setTextAd(nameText, thisDayDone, Ma.Gc.Ads[ad].aBlocks);
						}
					}else{
						paI.setTextAd(nameText, 0, 0);
					}
					paI.adId = ad;
					// During the film window of the current block, the ad is flagged by whether
					// CheckPlayerAdMovie accepts it with that row's film.
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 55 && Ma.Gt.tMinutes > 4) {
						if(Ma.Ads.CheckPlayerAdMovie(Ma.HeroScript.pInt, ad, Ma.Au.dayBlock[day, Hero.pInt, i].bMovie)) {
							paI.setComingAd(true);
						}else{
							paI.setComingAd(false);
						}
					}
				}else{
					paI.setEmptyAd();
					paI.adId = -1;
				}

				if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockedAd) {
					paI.setBlockedAd();

					// A locked ad in the current block today is shown live with its OK flag; any
					// other locked ad is drawn with setPastAd.
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 60) {
						paI.setLiveAd(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockAdOk);
					}else{
						paI.setPastAd(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockAdOk);
					}
				}

				//Audiences
				paA = parArray[i, 4].GetComponent<ParrillaAudience>();
				paA.setAudience(day, i);

				//Awards
				if(Ma.Au.dayBlock[day, Hero.pInt, i].bBlockAwards) {
					//Marketing
					paI = parArray[i, 0].GetComponent<ParrillaItem>();
					paI.setTextMarketing(Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus, Ma.Gc.Lang), 1, 1);
					paI.setAwardsS();

					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 5) {
						paI.cleanAwards();
						paI.setLive();
					}else if(Ma.Gc.ActBlock > i || day == 0 || (Ma.Gc.ActBlock == i && Ma.Gt.tMinutes > 4)) {
						paI.cleanAwards();
						paI.setPast();
					}

					//Movie
					paI = parArray[i, 1].GetComponent<ParrillaItem>();
					nameText = Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus, Ma.Gc.Lang);
					if(day == 1) {
						// The genre is only added when viewing today.
						nameText = nameText+" <"+Ma.Gts.GetGenreTxt(Ma.Gc.Awards[Ma.Gt.tDay].aGenre)+">";
					}
					paI.setText(nameText, 1, 1, 0);
					paI.setAwardsL();
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes < 55 && Ma.Gt.tMinutes > 4) {
						paI.cleanAwards();
						paI.setLive();
					}else if(Ma.Gc.ActBlock > i || day == 0 || (Ma.Gc.ActBlock == i && Ma.Gt.tMinutes > 54)) {
						paI.cleanAwards();
						paI.setPast();
					}

					//Ad
					paI = parArray[i, 2].GetComponent<ParrillaItem>();
					paI.setTextAd(Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus, Ma.Gc.Lang), 1, 1);
					paI.setAwardsS();
					if(Ma.Gc.ActBlock == i && day == 1 && Ma.Gt.tMinutes > 54) {
						paI.cleanAwards();
						paI.setLive();
					}else if(Ma.Gc.ActBlock > i || day == 0) {
						paI.cleanAwards();
						paI.setPast();
					}
				}//if awards

			}//for I

			// Yesterday's button keeps the dim colour from ShowParrilla unless tDay is above 1.
			if(Ma.Gt.tDay > 1) {
				buttonYesterday.color = colorOriginal;
			}
			buttonToday.color = colorOriginal;
			buttonTomorrow.color = colorOriginal;
			buttonYesterday.gameObject.transform.localScale = buttonTomorrow.gameObject.transform.localScale = buttonToday.gameObject.transform.localScale = bgVectorOff;
			if(day == 0) {
				buttonYesterday.color = Color.magenta;
				buttonYesterday.gameObject.transform.localScale = bgVectorOn;
				banBox.gameObject.SetActive(false);
			}else if(day == 1) {
				buttonToday.color = Color.magenta;
				buttonToday.gameObject.transform.localScale = bgVectorOn;
				// The ban counter box is only shown for today.
				banBox.gameObject.SetActive(true);
			}else if(day == 2) {
				buttonTomorrow.color = Color.magenta;
				buttonTomorrow.gameObject.transform.localScale = bgVectorOn;
				banBox.gameObject.SetActive(false);
			}
		}//refresh all

		//Sort progress bar
		if(day == 1 && Ma.Gc.ActBlock > -1) {
			progress.gameObject.SetActive(true);
			float mas;
			float adelante;

			
			// The bar sits 12 units below the marker row formula, at -32 per block plus 258.
			float PH = -32 * Ma.Gc.ActBlock+258;

			// Width and start depend on the block phase. Minute 2 gives 22.6 × 3 = 67.8 from
			// -388.5; minute 30 gives 4.72 × 26 ≈ 122.7 from -268.5; minute 57 gives 22.6 × 3 =
			// 67.8 from -25.5.
			if(Ma.Gt.tMinutes < 5) {
				adelante = -388.5f;
				mas = 22.6f * (1+Ma.Gt.tMinutes);
			}else if(Ma.Gt.tMinutes > 54) {
				adelante = -25.5f;
				mas = 22.6f * (Ma.Gt.tMinutes-54);
			}else{
				adelante = -268.5f;
				mas = 4.72f * (Ma.Gt.tMinutes-4);
			}

			progress.localScale = new Vector3(mas, 3f);
			progress.localPosition = new Vector3(adelante, PH, progress.localPosition.z);
		}else{
			progress.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// Only the film category is handled. Rows 0 through totalParrilla are visited; unlocked empty
	/// film cells are highlighted, unlocked filled ones are cleared, and locked rows stay
	/// untouched.
	/// </summary>
	public void Highlight (int cat) {
		if(cat == 1) {
			for(int i = 0; i <= totalParrilla; i += 1) {
				if(!Ma.Au.dayBlock[dayAct, Hero.pInt, i].bBlocked) {

					paI = parArray[i, 1].GetComponent<ParrillaItem>();
					if(Ma.Au.dayBlock[dayAct, Hero.pInt, i].bMovie == -1) {
						paI.setHighlight();
					}else{
						paI.setHightlightOff();
					}
				}//if not blocked
			}//for i
		}//cat
	}



}
