/*
 * Keeps the game's on-screen status texts up to date: money, day and time, fame, a countdown
 * warning in the final block, and a stacked warning panel. It also shows a floating label when
 * money is gained or lost, or when an action is refused. RefreshUI is the general entry point and
 * runs RefreshMoney, RefreshFame, RefreshWarning and TxtDay. SetWarnings fills the five warning
 * texts and then calls ReposWarnings to stack them. The public gold and error methods put their
 * text in qText and start a coroutine that sets Target and DestPos, which Update then uses to
 * slide the label. Many texts are also written to the matching fields of Ma.LaT.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Layout : MonoBehaviour
{
	public TextMesh txtAudience; 
	public TextMesh txtTime; 
	public TextMesh txtFilm; 
	public TextMesh txtFilmAux; 
	public TextMesh txtMoney; 
	public TextMesh txtMoneyLess; 
	public TextMesh txtMoneyMore; 
	public TextMesh txtDay; 
	public TextMesh txtFloating; 
	public Transform transformLTop;
	public TextMesh txtTvChannel;
	public TextMesh txtFame;
	public TextMesh txt5Warning;
	public TextMesh txtFame0;
	public TextMesh txtFame1;
	public TextMesh txtFame2;
	public Transform txtWarningTransform; 
	public TextMesh txtWarningTitle;
	public TextMesh txtWarningTitleS;
	public TextMesh txtWarningAwards; 
	public TextMesh txtWarningAwardsS; 
	public TextMesh txtWarningMission; 
	public TextMesh txtWarningMissionS; 
	public TextMesh txtWarningEvents; 
	public TextMesh txtWarningEventsS; 
	public TextMesh txtWarningTvad; 
	public TextMesh txtWarningTvadS; 
	public TextMesh txtWarningMovie; 
	public TextMesh txtWarningMovieS; 
	public Transform txtWarningBg; 
	/// <summary>
	/// Each one resizes its warning text so it fits within WarningSize; they are created in Start.
	/// </summary>
	private TextSize TSWAwards;
	private TextSize TSWMission;
	private TextSize TSWEvents;
	private TextSize TSWTvad;
	private TextSize TSWMovie;
	public Transform tFame;
	public Transform tFameLayout;
	public Transform tFameMask;
	public ItemMouseOver tFameMO;
	public ItemMouseOver tStatsFame;
	public ItemMouseOver audienceTipIMO;
	public ItemMouseOver audienceTipTopIMO;
	public SpriteRenderer LogoF0;
	public SpriteRenderer LogoF0s;
	public SpriteRenderer LogoF1;
	public SpriteRenderer LogoF1s;
	public SpriteRenderer LogoF2;
	public SpriteRenderer LogoF2s;
	public MainClass Ma;
	/// <summary>
	/// This is the floating label that Update is currently moving. It is null when no label is
	/// moving.
	/// </summary>
	private Transform Target;
	/// <summary>
	/// This is the end point of Target's slide. It is set together with Target by AddGoldAction and
	/// SubstractGoldAction.
	/// </summary>
	private Vector3 DestPos;
	/// <summary>
	/// This offset of (0, -34, 0) is set in Start. Depending on the branch, labels move by it or by
	/// its negative.
	/// </summary>
	private Vector3 DistanceUp;
	/// <summary>
	/// This text is handed from the public gold or error methods to the coroutine they start.
	/// </summary>
	private string qText;
	/// <summary>
	/// This value is passed to TimeoutWarning and compared again after the wait; the countdown is
	/// hidden only when the two values match.
	/// </summary>
	private int minuteAct = -1;
	/// <summary>
	/// This is the width given to FitToWidth for every warning-panel text.
	/// </summary>
	private int WarningSize = 210;
    private Coroutine coroutineFade;
    private Coroutine coroutineFadeDirect;
    private TextSize TSMoney;
	private Transform sofa;
	private Transform tv;
	private Transform layoutMain;
	private Transform layoutMain1024;
	private bool isLayout1024 = false;

	// Use this for initialization
	void Awake()
	{ TSMoney = new TextSize(txtMoneyLess);
		// Awake looks up these scene objects so that SetLayout1024 and SetLayoutNo1024 can move
		// them or swap them. Awake must run before either method is called.
		sofa = GameObject.Find("Layout/sofa").transform;
		tv = GameObject.Find("Layout/tvPicture").transform;
		layoutMain = GameObject.Find("Layout/main").transform;
		layoutMain1024 = GameObject.Find("Layout/main1024").transform;
	}

	// Use this for initialization
	void Start () {
		// The game starts with the standard layout root shown and the 1024 root hidden.
		layoutMain.gameObject.SetActive(true);
		layoutMain1024.gameObject.SetActive(false);

		DistanceUp = new Vector3(0, -34, 0);
		txtMoneyLess.gameObject.SetActive(false);
		txtMoneyMore.gameObject.SetActive(false);
		// The money labels draw on the "ParrillaFilms" layer at order 200. The countdown text
		// below uses order 300, so it draws on top of them.
		txtMoneyLess.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms"; 
		txtMoneyLess.GetComponent<Renderer>().sortingOrder = 200; 
		txtMoneyMore.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms"; 
		txtMoneyMore.GetComponent<Renderer>().sortingOrder = 200; 

		txt5Warning.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
		txt5Warning.GetComponent<Renderer>().sortingOrder = 300; 

		// The fame label starts at "0" until RefreshFame supplies the real value.
		txtFame.text = Ma.Gts.TheTxt[293, Ma.Gc.Lang].Replace("%FACT%", "0");

		// Each warning text has a child named "Sombra" that serves as its shadow copy. The shadow
		// sorts at -50, one step behind the text at -49, so it draws underneath.
		txtWarningTitleS = txtWarningTitle.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningTitle.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningTitle.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningTitleS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningTitleS.GetComponent<Renderer>().sortingOrder = -50;

		txtWarningAwardsS = txtWarningAwards.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningAwards.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningAwards.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningAwardsS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningAwardsS.GetComponent<Renderer>().sortingOrder = -50;

		txtWarningEventsS = txtWarningEvents.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningEvents.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningEvents.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningEventsS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningEventsS.GetComponent<Renderer>().sortingOrder = -50;

		txtWarningMissionS = txtWarningMission.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningMission.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningMission.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningMissionS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningMissionS.GetComponent<Renderer>().sortingOrder = -50;

		txtWarningTvadS = txtWarningTvad.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningTvad.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningTvad.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningTvadS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningTvadS.GetComponent<Renderer>().sortingOrder = -50;

		txtWarningMovieS = txtWarningMovie.transform.Find("Sombra").GetComponent<TextMesh>();
		txtWarningMovie.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningMovie.GetComponent<Renderer>().sortingOrder = -49;
		txtWarningMovieS.GetComponent<Renderer>().sortingLayerName = "Default";
		txtWarningMovieS.GetComponent<Renderer>().sortingOrder = -50;

		// These are created only after the shadow lookups and sorting setup above are done.
		TSWAwards = new TextSize(txtWarningAwards);
		TSWMission = new TextSize(txtWarningMission);
		TSWEvents = new TextSize(txtWarningEvents);
		TSWTvad = new TextSize(txtWarningTvad);
		TSWMovie = new TextSize(txtWarningMovie);
	}

	void Update()
	{
		// The active label moves 15% of its remaining distance each frame, which eases it to a
		// stop. For example, a 34-unit slide drops below 0.01 after about 50 frames. At that point
		// the label is hidden and Target is cleared, which stops the movement.
		if (Target != null)
		{
			float Dif = Vector3.Distance(Target.position, DestPos);
			if (Dif > 0.01f)
			{
				Target.gameObject.SetActive(true);
				Target.position = Vector3.Lerp(Target.position, DestPos, 0.15f);
			}
			else
			{
				Target.gameObject.SetActive(false);
				Target = null;
			}
		}
	}

	public void EndlessFameBar()
	{
	}
	
	public void SetPause()
	{
		// While paused, the time text is replaced by a pause message, which is also added after
		// the day on Ma.LaT. Unpausing rebuilds the texts through RefreshUI.
		if (Ma.Gt.tPaused)
		{
			txtTime.text = Ma.Gts.TheTxt[325, Ma.Gc.Lang];
			Ma.LaT.txtDay.text = txtDay.text + " " + Ma.Gts.TheTxt[325, Ma.Gc.Lang];
		}
		else
		{
			RefreshUI();
		}
	}
	
	public void RefreshUI()
	{
		if (Ma.DebugMode)
		{
			Debug.Log("REFRESH UI");
		}
		
		// Nothing is refreshed until a hero exists, because each step reads Ma.HeroScript.
		if (Ma.HeroScript == null)
		{
			return;
		}
		RefreshMoney();
		RefreshFame();
		RefreshWarning();
		TxtDay(Ma.Gt.tDay);
		Ma.Gt.FormatTime();
	}

	public void RefreshWarning()
	{
		// The countdown appears only in the last block, at minutes 30, 40 and 50 and at each
		// minute from 56 to 59. At every other time, and in earlier blocks, it is hidden.
		if (Ma.Gc.ActBlock == Ma.Gc.TotBlocks - 1)
		{
			if (Ma.Gt.tMinutes > 55 || Ma.Gt.tMinutes == 30 || Ma.Gt.tMinutes == 40 || Ma.Gt.tMinutes == 50)
			{
				ShowWarning();
			}
			else
			{
				HideWarning();
			}
		}
		else
		{
			HideWarning();
		}
	}

	public void ShowWarning()
	{
		// Menus and day screens always hide the countdown. Otherwise its height depends on the
		// screen: it sits near the top, lower when the mini tutorial is open, or near the bottom
		// when a modal screen is open.
		if (Ma.IsMenu || Ma.IsDayScreen)
		{
			HideWarning();
		}
		else
		{
			if (!Ma.IsModalScreen) 
			{
				if (!Ma.S_MiniTutorial.gameObject.activeSelf)
				{
					txt5Warning.gameObject.transform.localPosition = new Vector3(0, Screen.height * 0.5f - 40, 0);
				}
				else
				{
					txt5Warning.gameObject.transform.localPosition = new Vector3(0, Screen.height * 0.5f - 95, 0);
				}
			}
			else 
			{
				txt5Warning.gameObject.transform.localPosition = new Vector3(0, -Screen.height * 0.5f + 46, 0);
			}

			txt5Warning.gameObject.SetActive(true);
			
			// The %TIME% value is the number of minutes left in the hour. For example, minute 56
			// gives "4" and minute 30 gives "30". Minute 59 uses a separate message without a
			// number.
			if (Ma.Gt.tMinutes < 59)
			{
				txt5Warning.text = Ma.Gts.TheTxt[314, Ma.Gc.Lang].Replace("%TIME%", (60 - Ma.Gt.tMinutes).ToString());
			}
			else 
			{
				txt5Warning.text = Ma.Gts.TheTxt[315, Ma.Gc.Lang];
			}

			txt5Warning.color = new Color(0.84f, 0.24f, 0.24f, 1);
			// Each call restarts the two-second hide timer, so the countdown stays visible while
			// calls keep arriving.
			if (coroutineFade != null)
			{
				StopCoroutine(coroutineFade);
			}
			coroutineFade = StartCoroutine(TimeoutWarning(minuteAct));
		}
	}
	
	public void WarningAwards()
	{
		// The text and its shadow are cleared first. ReposWarnings treats an empty text as a
		// hidden line.
		txtWarningAwardsS.text = txtWarningAwards.text = string.Empty;
		if (Ma.Aw.npcAwards.gameObject.activeSelf)
		{
			// The award genre is looked up for the current day in Ma.Gc.Awards.
			txtWarningAwards.text = Ma.Gts.TheTxt[430, Ma.Gc.Lang].Replace("%GENRE%", Ma.Gts.GetGenreTxt(Ma.Gc.Awards[Ma.Gt.tDay].aGenre));
		    TSWAwards.FitToWidth(WarningSize);
			txtWarningAwardsS.text = txtWarningAwards.text;
		}
	}

	public void WarningEvents()
	{
		txtWarningEventsS.text = txtWarningEvents.text = string.Empty;
		if (Ma.Ev.npcEvents.gameObject.activeSelf)
		{
			txtWarningEvents.text = Ma.Gts.TheTxt[432, Ma.Gc.Lang];
		    TSWEvents.FitToWidth(WarningSize);
			txtWarningEventsS.text = txtWarningEvents.text;
		}
	}

	public void WarningTvad()
	{
		txtWarningTvadS.text = txtWarningTvad.text = string.Empty;
		// This warning appears after minute 5 when the current block has a movie (bMovie above -1)
		// but no ad (bAd is -1). ActBlock must be at least 0 before it is used as an index.
		if (Ma.Gc.ActBlock > -1 && Ma.Gt.tMinutes > 5 && Ma.Au.dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bMovie > -1 && Ma.Au.dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bAd == -1) 
		{
			txtWarningTvad.text = Ma.Gts.TheTxt[433, Ma.Gc.Lang];
		    TSWTvad.FitToWidth(WarningSize);
			txtWarningTvadS.text = txtWarningTvad.text;
		}
	}
	
	public void WarningMovie()
	{
		txtWarningMovieS.text = txtWarningMovie.text = string.Empty;
		bool showMovie = false;
		// This condition covers the first five minutes of a block that has no movie.
		if (Ma.Gc.ActBlock > -1 && Ma.Gt.tMinutes < 5 && Ma.Au.dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock].bMovie == -1)
		{
			showMovie = true;
		}
		// This condition covers minutes after 30 when the next block has no movie. The guard keeps
		// ActBlock + 1 within TotBlocks.
		if (Ma.Gc.ActBlock < Ma.Gc.TotBlocks - 1 && Ma.Gt.tMinutes > 30 && Ma.Au.dayBlock[1, Ma.HeroScript.pInt, Ma.Gc.ActBlock + 1].bMovie == -1)
		{
			showMovie = true;
		}
		// On award days, the warning is turned off for the award block: either the current block
		// is the award block in its first five minutes, or the award block is next.
		if (Ma.Gc.ActBlock > -1 && Ma.Aw.IsDayAward(Ma.Gt.tDay))
		{
			if ((Ma.Gc.ActBlock == Ma.Gc.BlockAwards && Ma.Gt.tMinutes < 5) || Ma.Gc.ActBlock + 1 == Ma.Gc.BlockAwards)
			{
				showMovie = false;
			}
		}
		if (showMovie) 
		{
			txtWarningMovie.text = Ma.Gts.TheTxt[434, Ma.Gc.Lang];
		    TSWMovie.FitToWidth(WarningSize);
			txtWarningMovieS.text = txtWarningMovie.text;
		}
	}

	public void WarningMission()
	{
		txtWarningMissionS.text = txtWarningMission.text = string.Empty;
		// The check runs only when a quest is active and the current hour is still before the
		// quest hour.
		if (Ma.HeroScript.pQuestActive > -1)
		{
			Quest quest = Ma.Gc.Quests[Ma.HeroScript.pQuestActive];

			if (Ma.Gt.tHours < quest.qTime)
			{
				// This turns the quest hour into a block index by subtracting THoursMin + 1. For
				// example, if THoursMin were 18, hour 21 would map to block 2.
				int bMovie = Ma.Au.dayBlock[1, Ma.HeroScript.pInt, quest.qTime - Ma.Gc.THoursMin - 1].bMovie;
				if (!Ma.Qu.CheckQuest(quest.qId, bMovie))
				{
					string missionstr = Ma.Gts.TheTxt[431, Ma.Gc.Lang].Replace("%GENRE%", Ma.Gts.GetGenreTxt(quest.qGenre));
					string timestr; 
					// Hours past 23 wrap past midnight. For example, 25 becomes "01" and 24
					// becomes "00", so the text reads "01:00H.". Hours below 24 are written as
					// they are, with no leading zero.
					if (quest.qTime > 23)
					{
						timestr = "0" + (quest.qTime - 24);
					}
					else {
						timestr = quest.qTime.ToString();
					}
					missionstr = missionstr.Replace("%TIME%", timestr + ":00H.");
					txtWarningMission.text = missionstr;
				    TSWMission.FitToWidth(WarningSize);
					txtWarningMissionS.text = txtWarningMission.text;
				}
			}
		}
	}

	public void SetLayout1024()
	{
		isLayout1024 = true;
		// The layout switch moves the sofa and the tv picture along x and swaps the active root
		// between main and main1024.
		sofa.transform.position = new Vector3(325.5f, sofa.transform.position.y, sofa.transform.position.z);
		tv.transform.position = new Vector3(-336.5f, sofa.transform.position.y, sofa.transform.position.z);
		layoutMain.gameObject.SetActive(false);
		layoutMain1024.gameObject.SetActive(true);
	}

	public void SetLayoutNo1024()
	{
		isLayout1024 = false;
		sofa.transform.position = new Vector3(350.5f, sofa.transform.position.y, sofa.transform.position.z);
		tv.transform.position = new Vector3(-359.5f, sofa.transform.position.y, sofa.transform.position.z);
		layoutMain.gameObject.SetActive(true);
		layoutMain1024.gameObject.SetActive(false);
	}
	
	public void ReposWarnings()
	{
		Renderer r;
		float h;
		float y = -30;
		float bgheight = 0;
		bool showWarnings = false;

		// The panel is moved down by however much the camera's orthographic size exceeds 360.
		float downTransform = Camera.main.orthographicSize - 360;
		
		// The panel is anchored near the top-right corner. For example, a 1280 by 720 screen gives
		// x = 640 - 274 = 366.
		txtWarningTransform.position = new Vector3(Mathf.CeilToInt(Screen.width * 0.5f) - 274f, 
		                                                     Mathf.CeilToInt(Screen.height * 0.5f) - 50.5f + downTransform);

		// Screens 1024 or 2048 wide shift the panel a further 10 units to the right.
		if (Ma.scrW == 1024 || Ma.scrW == 2048)
		{
			txtWarningTransform.position += new Vector3(10, 0, 0);
		}

		// The lines are stacked from y = -30 downward in this fixed order: awards, events,
		// mission, movie, tv ad. Each non-empty text moves y down by its renderer height and adds
		// that height minus 10 to the background.
		bgheight = 60;
		if (txtWarningAwards.text != string.Empty)
		{
			txtWarningAwards.transform.localPosition = new Vector3(30, y, 0);
			r = txtWarningAwards.GetComponent<Renderer>();
			h = r.bounds.size.y;
			y -= h;
			bgheight += h - 10;
			showWarnings = true;
			txtWarningAwards.transform.transform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningAwards.transform.transform.gameObject.SetActive(false);
		}


		if (txtWarningEvents.text != string.Empty)
		{
			txtWarningEvents.transform.localPosition = new Vector3(30, y, 0);
			r = txtWarningEvents.GetComponent<Renderer>();
			h = r.bounds.size.y;
			y -= h;
			bgheight += h - 10;
			showWarnings = true;
			txtWarningEvents.transform.transform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningEvents.transform.transform.gameObject.SetActive(false);
		}

		if (txtWarningMission.text != string.Empty)
		{
			txtWarningMission.transform.localPosition = new Vector3(30, y, 0);
			r = txtWarningMission.GetComponent<Renderer>();
			h = r.bounds.size.y;
			y -= h;
			bgheight += h - 10;
			showWarnings = true;
			txtWarningMission.transform.transform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningMission.transform.transform.gameObject.SetActive(false);
		}

		if (txtWarningMovie.text != string.Empty)
		{
			txtWarningMovie.transform.localPosition = new Vector3(30, y, 0);
			r = txtWarningMovie.GetComponent<Renderer>();
			h = r.bounds.size.y;
			y -= h;
			bgheight += h - 10;
			showWarnings = true;
			txtWarningMovie.transform.transform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningMovie.transform.transform.gameObject.SetActive(false);
		}

		if (txtWarningTvad.text != string.Empty)
		{
			txtWarningTvad.transform.localPosition = new Vector3(30, y, 0);
			r = txtWarningTvad.GetComponent<Renderer>();
			h = r.bounds.size.y;
			y -= h;
			bgheight += h - 10;
			showWarnings = true;
			txtWarningTvad.transform.transform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningTvad.transform.transform.gameObject.SetActive(false);
		}

		txtWarningBg.localScale = new Vector2(270, bgheight + 10);

		// The panel is shown only when at least one line is present and the daymask object is
		// inactive.
		if (showWarnings && !Ma.daymask.gameObject.activeSelf)
		{
			txtWarningTransform.gameObject.SetActive(true);
		}
		else 
		{
			txtWarningTransform.gameObject.SetActive(false);
		}
	}

	public void SetWarnings()
	{
		// Every warning text must be filled before ReposWarnings runs, because ReposWarnings reads
		// them to decide which lines to show.
		WarningAwards();
		WarningMission();
		WarningEvents();
		WarningMovie();
		WarningTvad();
		ReposWarnings();
	}


	private IEnumerator TimeoutWarning(int minFade)
	{
		// After two seconds the countdown is hidden, but only if minuteAct still equals the value
		// captured when the timer started.
		yield return new WaitForSeconds(2);

		if (minFade == minuteAct)
		{
		    if (coroutineFadeDirect != null)
		    {
		        StopCoroutine(coroutineFadeDirect);
		    }
            HideWarning();
		}
	}
	
	public void HideWarning()
	{
		txt5Warning.gameObject.SetActive(false);
	}
	

	public void HideTexts()
	{
		txtMoneyLess.gameObject.SetActive(false);
		txtMoneyMore.gameObject.SetActive(false);
	}

	public void TxtAudience(float audience)
	{
		// The cast to int drops the fraction, so 1234.9 is shown as 1234.
		string tString = Ma.FormatAudience((int)audience);
		txtAudience.text = Ma.LaT.txtAudience.text = tString;
	}
	
	public void TxtMoney(int money)
	{
		// The value 999999999 shows a fixed message instead of a formatted amount.
		if (money == 999999999)
		{
			txtMoney.text = Ma.LaT.txtMoney.text = Ma.Gts.TheTxt[519, Ma.Gc.Lang];
		}
		else
		{
			txtMoney.text = Ma.LaT.txtMoney.text = Ma.FormatGold(money);
		}

		// The colour is based on Ma.HeroScript.pMoney, not on the money argument. Negative money
		// is shown in Ma.Gc.Cred and all other amounts in Ma.Gc.Cwhite.
		ColorMoney();
	}
	
	public void TxtDay(int tDay)
	{
		txtDay.text = Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", tDay.ToString());
		TopDayHour();
	}
	
	public void TxtHour(string tString)
	{
		txtTime.text = tString;
		TopDayHour();
	}
	
	private void TopDayHour()
	{
		// Ma.LaT's day text combines this object's day and time texts. TxtDay and TxtHour both
		// call this method so that the combined text stays current.
		Ma.LaT.txtDay.text = txtDay.text + " " + txtTime.text;
	}
	
	public void RefreshMoney()
	{
		if (Ma.HeroScript == null)
		{
			return;
		}
		
		if (Ma.HeroScript.pMoney == 999999999)
		{
			txtMoney.text = Ma.LaT.txtMoney.text = Ma.Gts.TheTxt[519, Ma.Gc.Lang];
		}
		else
		{
			txtMoney.text = Ma.LaT.txtMoney.text = Ma.FormatGold(Ma.HeroScript.pMoney);
		}
		
		ColorMoney();
	}
	
	private void ColorMoney()
	{
		if (Ma.HeroScript.pMoney < 0)
		{
			txtMoney.color = Ma.LaT.txtMoney.color = Ma.Gc.Cred;
		}
		else
		{
			txtMoney.color = Ma.LaT.txtMoney.color = Ma.Gc.Cwhite;
		}
	}
	
	
	/// <summary>
	/// The label shows only the formatted amount. AddGoldAction adds the "+" sign.
	/// </summary>
	public void AddGold(int gold)
	{
		qText = Ma.FormatGold(gold);
		RefreshMoney();
		// The coroutine's body runs right away, up to its only yield, so the label is placed
		// within this call.
		StartCoroutine("AddGoldAction");
		Ma.Sounds.SoundCoins();
	}
	
	private IEnumerator AddGoldAction()
	{
		// A label that is still sliding is hidden and dropped, so only one floating label moves at
		// a time.
		if (Target != null)
		{
			Target.gameObject.SetActive(false);
			Target = null;
		}
		
		Target = txtMoneyMore.transform;
		txtMoneyMore.text = "+" + qText;
		// When Ma.LaT is active, the label starts at transformLTop and moves 34 units down.
		// Otherwise it starts at txtMoney and moves 34 units up.
		if (Ma.LaT.gameObject.activeSelf)
		{
			txtMoneyMore.transform.position = transformLTop.position;
			DestPos = transformLTop.position + DistanceUp;
		}
		else 
		{
			txtMoneyMore.transform.position = txtMoney.transform.position;
			DestPos = Target.transform.position - DistanceUp;
		}

		// A new fade starts only when alpha is exactly 0 or 1. With any other alpha, no fade is
		// started. In both cases the colour is then reset to fully opaque green.
		if (txtMoneyMore.color.a == 1 || txtMoneyMore.color.a == 0)
		{
			StartCoroutine(Ma.FadeOutTxt(txtMoneyMore, 0.5f, 1, 0.51f, 3f, 0));
		}

		txtMoneyMore.color = new Color(0.5f, 1, 0.51f, 1);
		yield return new WaitForSeconds(0);
	}

	public void RefreshFame()
	{
		if (Ma.HeroScript == null)
		{
			return;
		}
		// Each channel name is cut by Ma.CutTxt with a limit of 8. The fame value goes on a second
		// line, inside a rich-text size tag.
		txtFame0.text = Ma.CutTxt(Ma.Gc.Players[0].pChannelName, 8) + "\n<size='200'>" + Ma.Gc.Players[0].pFame + "</size>";
		txtFame1.text = Ma.CutTxt(Ma.Gc.Players[1].pChannelName, 8) + "\n<size='200'>" + Ma.Gc.Players[1].pFame + "</size>";
		txtFame2.text = Ma.CutTxt(Ma.Gc.Players[2].pChannelName, 8) + "\n<size='200'>" + Ma.Gc.Players[2].pFame + "</size>";

		string fameTip = Ma.Gts.TheTxt[88, Ma.Gc.Lang].Replace("%FACT%", Ma.HeroScript.pFame.ToString());
		// Each rival adds a line chosen by its pInt: 0, 1, or any other value. %FACT% is replaced
		// straight after each line is added, so each placeholder receives that rival's fame. Doing
		// the replacement later would fill every remaining placeholder with one value.
		if (Ma.NPC1Script.pInt == 0)
		{
			fameTip += "\n\n" + Ma.Gts.TheTxt[182, Ma.Gc.Lang] + ""; 
		}
		else if (Ma.NPC1Script.pInt == 1)
		{
			fameTip += "\n\n" + Ma.Gts.TheTxt[183, Ma.Gc.Lang] + ""; 
		}
		else
		{
			fameTip += "\n\n" + Ma.Gts.TheTxt[184, Ma.Gc.Lang] + ""; 
		}
		fameTip = fameTip.Replace("%FACT%", Ma.NPC1Script.pFame.ToString());
		
		if (Ma.NPC2Script.pInt == 0)
		{
			fameTip += "\n" + Ma.Gts.TheTxt[182, Ma.Gc.Lang] + ""; 
		}
		else if (Ma.NPC2Script.pInt == 1)
		{
			fameTip += "\n" + Ma.Gts.TheTxt[183, Ma.Gc.Lang] + ""; 
		}
		else
		{
			fameTip += "\n" + Ma.Gts.TheTxt[184, Ma.Gc.Lang] + ""; 
		}
		fameTip = fameTip.Replace("%FACT%", Ma.NPC2Script.pFame.ToString());

		// Outside endless mode, %FMAX% becomes Ma.Gc.MaxFame. In endless mode, the whole "/%FMAX%"
		// is removed, slash included.
		if (!Ma.Gc.EndlessMode)
		{
			fameTip = fameTip.Replace("%FMAX%", Ma.Gc.MaxFame.ToString());
		}
		else 
		{
			fameTip = fameTip.Replace("/%FMAX%", string.Empty);
		}
		tFameMO.description = fameTip;
		tStatsFame.description = fameTip;

		txtFame.text = Ma.Gts.TheTxt[293, Ma.Gc.Lang].Replace("%FACT%", Ma.HeroScript.pFame.ToString());
		// The tech screen's upgrades are reset only while that screen is visible.
		if (Ma.S_Tech.gameObject.activeSelf)
		{
		    Ma.S_Tech.ResetUpgrades();
		}
	}

	/// <summary>
	/// The refusal methods show their message through the red floating label and play the error
	/// sound. A true flag always starts the label at the top spot. A false flag starts it there
	/// only while one of the listed screens is open.
	/// </summary>
	public void NoSizeScripts()
	{
		qText = Ma.Gts.TheTxt[291, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	public void NoSizeMovies()
	{
		qText = Ma.Gts.TheTxt[212, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(false));
		Ma.Sounds.SoundError();
	}
	
	public void NoAvailableAntenas()
	{
		qText = Ma.Gts.TheTxt[527, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(false));
		Ma.Sounds.SoundError();
	}

	public void NoSizeAds()
	{
		qText = Ma.Gts.TheTxt[242, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(false));
		Ma.Sounds.SoundError();
	}
	
	public void NoGold()
	{
		qText = Ma.Gts.TheTxt[213, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	public void NoRequisites()
	{
		qText = Ma.Gts.TheTxt[224, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	public void AlreadyOwned()
	{
		qText = Ma.Gts.TheTxt[238, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	public void NoFame()
	{
		qText = Ma.Gts.TheTxt[239, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	/// <summary>
	/// This method uses the same message as NoSizeAds but passes true, so the label always starts
	/// at the top spot.
	/// </summary>
	public void NoSlots()
	{
		qText = Ma.Gts.TheTxt[242, Ma.Gc.Lang];
		StartCoroutine(SubstractGoldAction(true));
		Ma.Sounds.SoundError();
	}

	public void SubstractGold(int gold)
	{
		qText = Ma.FormatGold(gold);
		RefreshMoney();
		StartCoroutine(SubstractGoldAction(false));
		Ma.Sounds.SoundCoins();
	}
	
	private IEnumerator SubstractGoldAction(bool noGold)
	{
		if (Target != null)
		{
			Target.gameObject.SetActive(false);
			Target = null;
		}
		
		Target = txtMoneyLess.transform;
		txtMoneyLess.text = qText;
		// The label is fitted to a width of 240 before it is positioned.
		TSMoney.FitToWidth(240);
		if (noGold)
		{
			// The label starts 25 units to the right of transformLTop and moves 34 units down from
			// there.
			Vector3 oriPos = transformLTop.position + new Vector3(25, 0, 0);
			txtMoneyLess.transform.position = oriPos;
			DestPos = oriPos + DistanceUp;
		}
		else if (Ma.S_Movies.gameObject.activeSelf || Ma.S_Ads.gameObject.activeSelf || Ma.S_Tech.gameObject.activeSelf || Ma.S_News.gameObject.activeSelf ||
			Ma.S_Antenas.gameObject.activeSelf || Ma.Pa.gameObject.activeSelf || Ma.S_Stats.gameObject.activeSelf)
		{
			Vector3 oriPos = transformLTop.position + new Vector3(25, 0, 0);
			txtMoneyLess.transform.position = oriPos;
			DestPos = oriPos + DistanceUp;
		}
		else 
		{
			// If no listed screen is open, the label starts at txtMoney and moves 34 units up.
			txtMoneyLess.transform.position = txtMoney.transform.position;
			DestPos = Target.transform.position - DistanceUp;
		}
		// As with the gain label, a new fade starts only at alpha exactly 0 or 1. The colour is
		// then set to fully opaque red.
		if (txtMoneyLess.color.a == 0 || txtMoneyLess.color.a == 1)
		{
			StartCoroutine(Ma.FadeOutTxt(txtMoneyLess, 1f, 0.2f, 0.2f, 3f, 0));
		}

		txtMoneyLess.color = new Color(1, 0.2f, 0.2f, 1);
		yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// Setting this property changes only the flag. SetLayout1024 and SetLayoutNo1024 also move the
	/// objects and swap the roots.
	/// </summary>
	public bool IsLayout1024 {
		get {
			return this.isLayout1024;
		}
		set {
			isLayout1024 = value;
		}
	}
}
