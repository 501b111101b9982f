/*
 * Drives a modal statistics panel with three tabs: per-day audience charts, a money breakdown and
 * fan opinion bars. Awake walks the child hierarchy once, setting sorting layers and caching text
 * meshes, tab transforms and bar components by object name, and the other methods write only to
 * those cached references. ShowScreen opens the panel on the audience tab through ChangeOption,
 * which switches the tab groups and calls ShowStats, ShowEconomy or ShowFans. NextDay, PrevDay and
 * RefreshStats redraw the active tab from the shared dayAct and optionActive fields, and
 * HideScreen undoes the modal state that ShowScreen set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;


public class  ScreenStats : MonoBehaviour
{

	/// <summary>
	/// Used from Awake onward, so it must already be assigned when the component wakes; every game
	/// table and helper here is reached through it.
	/// </summary>
	public MainClass Ma;


	/// <summary>
	/// Starts true so the HideScreen call in Start passes its guard and hides the panel; ShowScreen
	/// and HideScreen each return early unless this flag is in the opposite state.
	/// </summary>
	public bool        screenEnabled = true;
	/// <summary>
	/// Top of the audience chart after StablishMax rounds it up; ShowStats first uses it to hold
	/// the raw maximum while searching.
	/// </summary>
	public float       audienceMax;
	/// <summary>
	/// Floor for the rounded chart top, so quiet days still get a scale of at least this value.
	/// </summary>
	public float       audienceMaxMinValue = 10000;

			

	private TextMesh weatherTxt;

	private TextMesh tHours;
	private TextMesh tHoursS;
	private TextMesh tFame;
	private TextMesh tHour;
	private TextMesh tAudience;
	private TextMesh tLimit1;
	private TextMesh tLimit2;
	private TextMesh tLimit3;
	private TextMesh tLimit4;
	private TextMesh tDay;
	private TextMesh tCharGains;
	private TextMesh tBestMovie;
	private TextMesh tBestChar;
	private TextMesh tBestBonus;
	private TextMesh awardsTxt;

	private TextMesh eOutcome;
	private TextMesh eIncome;
	private TextMesh eOutcomeBalance;
	private TextMesh eIncomeBalance;
	private TextMesh eBalance;

	private Transform botDayI;
	private Transform botDayD;
	private Transform days;

	private Transform audience;
	private Transform fan;
	private Transform economy;

	/// <summary>
	/// Unrounded best audience of the shown day, kept because StablishMax overwrites audienceMax
	/// with a rounded value; the best-movie line prints this one.
	/// </summary>
	private float audienceMaxRaw;

	private SpriteRenderer weather;
	private SpriteRenderer awardsIcon;

	private ItemMouseOver weatherIMO;

	private ItemMouseOver iconLH1;
	private ItemMouseOver iconLH2;
	private ItemMouseOver iconLH3;
	private ItemMouseOver iconLH4;


	/// <summary>
	/// Channel index and movie index behind the day's best audience; -1, set by InitStats, means
	/// none found.
	/// </summary>
	private int playerMax;
	private int movieMax;

	/// <summary>
	/// Audience bars indexed by block and fan bars indexed by audience, filled in Awake from the
	/// digits in each child's name.
	/// </summary>
	private ScreenStatsBar[] SSB;
	private ScreenStatsFanBar[] SSF;

	/// <summary>
	/// The three tab buttons, slots 0 to 2 matching options 1 to 3.
	/// </summary>
	private Transform[] StatsBot;

	/// <summary>
	/// Reset to zero in ShowStats before the bars draw and read back afterwards as the per-channel
	/// gain strings.
	/// </summary>
	public int inc0;
	public int inc1;
	public int inc2;

	/// <summary>
	/// Day shown by the active tab; in the audience tab it is zero-based, in the economy tab 0 is a
	/// page of its own and N is labelled day N.
	/// </summary>
	private int dayAct;
	/// <summary>
	/// 0 before any tab is chosen, then 1 audience, 2 economy, 3 fans.
	/// </summary>
	private int optionActive;

	/// <summary>
	/// Set when the fan tab is entered or the panel opens, and cleared once ShowFans posts a speech
	/// bubble, so later refreshes do not keep replacing it.
	/// </summary>
	private bool resetBocadillo;


	//Funciones******************************************************************************************************

	void Awake()
	{
		// Sized from game constants before the child walk fills them by parsed index.
		SSB = new ScreenStatsBar [Ma.Gc.TotBlocks];
		SSF = new ScreenStatsFanBar [Ma.Gc.MaxGenres];
		StatsBot = new Transform [3];

		foreach (Transform child in transform) 
		{
			// Direct children with a Renderer go on FloatLayout at order 41; only StatsBot1 to
			// StatsBot3 are kept, coloured brown, with their own children at 42 so labels draw
			// over the button.
			if(child.GetComponent<Renderer>() != null) 
			{
				SpriteRenderer SRG = child.GetComponent<SpriteRenderer>();

				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;

				if(child.name == "StatsBot1") 
				{
					StatsBot[0] = child;
					SRG.color = Ma.Gc.Cbrown;
					
					foreach (Transform child2 in child)
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 42;
					}
				}
				else if(child.name == "StatsBot2") 
				{
					StatsBot[1] = child;
					SRG.color = Ma.Gc.Cbrown;
					
					foreach (Transform child2 in child)
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 42;
					}
				}
				else if(child.name == "StatsBot3") 
				{
					StatsBot[2] = child;
					SRG.color = Ma.Gc.Cbrown;
					
					foreach (Transform child2 in child)
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 42;
					}
				}
			}
			else if (child.name == "Audiences")
			{				
				audience = child;

				foreach (Transform child2 in child)
				{
					// The Renderer test comes first, so the AudienceLimitN text objects are caught
					// here and never reach the name-parsing branch below; Bg drops to 40 to sit
					// behind the rest.
					if(child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 41;
						
						if(child2.name == "Bg")
						{
							child2.GetComponent<Renderer>().sortingOrder = 40;
						}
						else if(child2.name == "Hours")
						{
							tHours = (TextMesh) child2.GetComponent<Renderer>().GetComponent<TextMesh>();
						}
						else if(child2.name == "HoursS")
						{
							tHoursS = (TextMesh) child2.GetComponent<Renderer>().GetComponent<TextMesh>();
							child2.GetComponent<Renderer>().sortingOrder = 40;
						}
						else if(child2.name == "AudienceLimit1")
						{
							tLimit1 = (TextMesh) child2.GetComponent<TextMesh>();
						} 
						else if(child2.name == "AudienceLimit2")
						{
							tLimit2 = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "AudienceLimit3")
						{
							tLimit3 = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "AudienceLimit4")
						{
							tLimit4 = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "CharGains")
						{
							tCharGains = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "BestMovie")
						{
							tBestMovie = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "BestChar")
						{
							tBestChar = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "BestBonus")
						{
							tBestBonus = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "Weather")
						{						
							weather = child2.GetComponent<SpriteRenderer>();

							weatherIMO = child2.GetComponent<ItemMouseOver>();
						}
						else if(child2.name == "WeatherTxt")
						{
							weatherTxt = child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "AwardsTxt")
						{
							awardsTxt = (TextMesh) child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "AwardsIcon")
						{
							awardsIcon = (SpriteRenderer) child2.GetComponent<SpriteRenderer>();
						}
						

					}
					else if(child2.name.Contains("Audience")) 
					{
						// A renderer-less child named Audience7 becomes SSB[7]; what remains after
						// removing the word must be a plain integer inside the array bounds, or
						// int.Parse or the store throws.
						SSB[int.Parse(child2.name.Replace("Audience", string.Empty))] = child2.GetComponent<ScreenStatsBar>();
					}
					
				}
			}
			else if (child.name == "Fan")
			{				
				fan = child;

				foreach (Transform child2 in child)
				{
					if(child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 41;
						
						if(child2.name == "Bg")
						{
							child2.GetComponent<Renderer>().sortingOrder = 40;
						}
					}
					else if(child2.name.Contains("Fan")) 
					{
						// Same scheme for fan bars: Fan2 is stored at SSF[2].
						SSF[int.Parse(child2.name.Replace("Fan", string.Empty))] = child2.GetComponent<ScreenStatsFanBar>();
					}
					else if(child2.name == "IconLH1")
					{
						iconLH1 = child2.GetComponent<ItemMouseOver>();
					}
					else if(child2.name == "IconLH2")
					{
						iconLH2 = child2.GetComponent<ItemMouseOver>();
					}
					else if(child2.name == "IconLH3")
					{
						iconLH3 = child2.GetComponent<ItemMouseOver>();
					}
					else if(child2.name == "IconLH4")
					{
						iconLH4= child2.GetComponent<ItemMouseOver>();
					}
					
				}
			}
			else if (child.name == "Economy")
			{				
				economy = child;

				foreach (Transform child2 in child)
				{
					if(child2.GetComponent<Renderer>() != null) 
					{
						child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
						child2.GetComponent<Renderer>().sortingOrder = 41;
						
						if(child2.name == "Bg")
						{
							child2.GetComponent<Renderer>().sortingOrder = 40;
						}
						else if(child2.name == "Concepts")
						{
						}
						else if(child2.name == "MoneyIncome")
						{
							eIncome = child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "MoneyOutcome")
						{
							eOutcome = child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "MoneyIncomeBalance")
						{
							eIncomeBalance = child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "MoneyOutcomeBalance")
						{
							eOutcomeBalance = child2.GetComponent<TextMesh>();
						}
						else if(child2.name == "Balance")
						{
							eBalance = child2.GetComponent<TextMesh>();
						}
					}
				}
			}
			else if (child.name == "Days")
			{				
				days = child;

				foreach (Transform child2 in child)
				{
					// Every Days child is assumed to have a Renderer; the day label goes one step
					// higher at 42.
					child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child2.GetComponent<Renderer>().sortingOrder = 41;
					
					if(child2.name == "Day")
					{
						child2.GetComponent<Renderer>().sortingOrder = 42;
						tDay = (TextMesh) child2.GetComponent<Renderer>().GetComponent<TextMesh>();
					}
					
					else if(child2.name == "DayI")
					{
						botDayI = child2;
					}
					else if(child2.name == "DayD")
					{
						botDayD = child2;
					}
				}
			}
				

		}

	}

	/// <summary>
	/// Fills the four icon tooltips from one shared text entry with different percentages, then
	/// hides the panel.
	/// </summary>
	void Start()
	{
		iconLH1.description = Ma.Gts.TheTxt[421, Ma.Gc.Lang].Replace("%NUM%", "+10%");
		iconLH2.description = Ma.Gts.TheTxt[421, Ma.Gc.Lang].Replace("%NUM%", "+5%");
		iconLH3.description = Ma.Gts.TheTxt[421, Ma.Gc.Lang].Replace("%NUM%", "-5%");
		iconLH4.description = Ma.Gts.TheTxt[421, Ma.Gc.Lang].Replace("%NUM%", "-10%");

		HideScreen();
	}

	/// <summary>
	/// Clears the best channel and movie so a day with no audience shows no winner, and sets the
	/// chart top to 1 until ShowStats recomputes it.
	/// </summary>
	void InitStats() {

		playerMax = -1;
		movieMax = -1;

		audienceMax = 1;
	}

	/// <summary>
	/// Builds the hour column, one line per hour from THoursMin+1 up to THoursMax-1, colouring the
	/// running hour and greying later ones.
	/// </summary>
	void DrawHours() {
	
		tHours.text = string.Empty;

		int pos;
		int act;
		
		if(dayAct == Ma.Gt.tDay-1) {
			act = Ma.Gc.ActBlock + Ma.Gc.THoursMin+1;
		} else {
			act = 90;
		}
		
		for(pos = Ma.Gc.THoursMin+1; pos < Ma.Gc.THoursMax; pos++) {

			if(pos == act) {
				tHours.text += "<color='#8d6934'>";
			} else if(pos > act) {
				tHours.text += "<color='#a18a67'>";
			}

			// Hours past 23 wrap into the next morning with a leading zero, so pos 25 prints
			// 01:00.
			if (pos > 23) {
				tHours.text += "0" + (pos-24).ToString();
			} else {
				tHours.text += pos.ToString();
			}
			tHours.text += ":00";
			if(pos >= act) {
				tHours.text += "</color>";
			}
			tHours.text += "\n";

		}
		// The second mesh gets the same rich text; Awake put it at order 40, behind the main one.
		tHoursS.text = tHours.text;
	}	

	public int GetDay()
	{
		return dayAct;
	}

	/// <summary>
	/// Redraws the active tab for the same day; the fan tab takes no day.
	/// </summary>
	public void RefreshStats() {
		if(optionActive == 1) ShowStats(dayAct);
		else if(optionActive == 2) ShowEconomy(dayAct);
		else if(optionActive == 3) ShowFans ();
	}

	/// <summary>
	/// The audience tab steps without wrapping, as ShowStats hides the arrow on the latest day; the
	/// economy tab runs 1 to tDay and then page 0, so from tDay it goes to 0.
	/// </summary>
	public void NextDay() {
		if(optionActive == 1){
			InitStats();
			ShowStats(dayAct+1);
		} else if(optionActive == 2) {
			if(dayAct == Ma.Gt.tDay) ShowEconomy(0);
			else ShowEconomy(dayAct+1);
		}
	}

	/// <summary>
	/// Mirror of NextDay: economy page 0 steps back to tDay, and InitStats clears the old winner
	/// before the audience tab redraws.
	/// </summary>
	public void PrevDay() {
		if(optionActive == 1){
			InitStats();
			ShowStats(dayAct-1);
		} else if(optionActive == 2) {
			if(dayAct == 0)  ShowEconomy(Ma.Gt.tDay);
			else ShowEconomy(dayAct-1);
		}
	}

	/// <summary>
	/// Restores the previous tab button to y 286 in brown, switches the tab groups, draws the
	/// chosen view, then raises the new tab to y 284 in white; choosing the active tab does
	/// nothing.
	/// </summary>
	public void ChangeOption(int option) 
	{
		if(option == optionActive) {
			return;
		}

		Transform aTb;

		if(optionActive > 0) {
			aTb = StatsBot[optionActive-1];
			aTb.localPosition = new Vector3(aTb.localPosition.x, 286, aTb.localPosition.z);
			
			aTb.GetComponent<SpriteRenderer>().color = Ma.Gc.Cbrown;			
		}

		if(option == 1) {
			fan.gameObject.SetActive(false);
			audience.gameObject.SetActive(true);
			days.gameObject.SetActive(true);
			economy.gameObject.SetActive(false);			
			// The audience tab opens on the latest day, tDay-1, and the economy tab on page 0.
			ShowStats(Ma.Gt.tDay-1);
			optionActive = 1;
			Ma.bocadilloFloating.hideBocadillo();
			Ma.La.RefreshFame();
		} else if(option == 2) {
			audience.gameObject.SetActive(false);
			fan.gameObject.SetActive(false);
			economy.gameObject.SetActive(true);
			days.gameObject.SetActive(true);
			ShowEconomy(0);
			optionActive = 2;
			Ma.bocadilloFloating.hideBocadillo();
		} else if(option == 3) {
			audience.gameObject.SetActive(false);
			days.gameObject.SetActive(false);
			fan.gameObject.SetActive(true);
			economy.gameObject.SetActive(false);
			// Entering the fan tab asks ShowFans for a fresh speech bubble.
			resetBocadillo = true;
			ShowFans ();
			optionActive = 3;
		}

		// Reads optionActive after the branches, so by here it must be 1 to 3.
		aTb = StatsBot[optionActive-1];
		aTb.localPosition = new Vector3(aTb.localPosition.x, 284, aTb.localPosition.z);
		aTb.GetComponent<SpriteRenderer>().color = Ma.Gc.Cwhite;	
	}

	/// <summary>
	/// Each fan bar gets its audience index and recomputes; a bar whose value is above 20 in
	/// absolute size may be quoted. When a bubble is due and at least one bar qualifies, a random
	/// qualifying audience is drawn and its opinion shown.
	/// </summary>
	public void ShowFans() {

		int n;
		int isPositive = UnityEngine.Random.Range(0, 2);

		bool showClient = false;

		int[] canShow = new int[Ma.Gc.MaxAudiences];

		for(n=0; n<Ma.Gc.MaxAudiences; n++) {

			SSF[n].audience = n;
			SSF[n].DoStats();

			if(Mathf.Abs(SSF[n].audienceVal) > 20) {
				showClient = true;
				canShow[n] = 1;
			} else {
				canShow[n] = 0;
			}
		}
		
		if(resetBocadillo && showClient) {

			int sAudience = -1;

			// The loop ends only when a qualifying index is drawn; one exists, because showClient
			// was set by at least one bar.
			while(showClient) {

				sAudience = UnityEngine.Random.Range (0, Ma.Gc.MaxAudiences);

				if(canShow[sAudience] == 1) {
					// A positive value selects row 0 of the opinion table, zero or negative row 1.
					if(SSF[sAudience].audienceVal > 0) isPositive = 0;
					else isPositive = 1;

					showClient = false;
				}
			}

			string txt;

			txt = Ma.Gts.TheFansOpinion[isPositive, sAudience, Ma.Gc.Lang];
			// Placeholders take the hero's name and channel name before the bubble is anchored to
			// the chosen bar.
			txt = txt.Replace("%WORKER%", Ma.HeroScript.pName);
			txt = txt.Replace("%CHANNEL%", Ma.HeroScript.pChannelName);

			Ma.bocadilloFloating.setText(txt, 3.0f,SSF[sAudience].audienceTransform, -4, -40, false);

			resetBocadillo = false;
		}
	}

	/// <summary>
	/// Calls saveAudience first, sets the arrows and day label, finds the day's best audience to
	/// scale the chart, lets each block's bar draw itself, then fills the winner, gains and weather
	/// texts.
	/// </summary>
	public void ShowStats(int day) {

		Ma.Au.saveAudience();

		

		
		// The next arrow hides when day+1 equals tDay, the latest day, and the previous arrow on
		// day 0.
		if(day+1 == Ma.Gt.tDay) {
			botDayD.transform.gameObject.SetActive(false);			
		}  else {
			botDayD.transform.gameObject.SetActive(true);			
		}
		
		if(day == 0) {
			botDayI.transform.gameObject.SetActive(false);			
		}  else {
			botDayI.transform.gameObject.SetActive(true);			
		}

		tDay.text = Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", (day+1).ToString());
		
		dayAct = day;

		DrawHours();		

		int n;
		int b;

		// Searches all three channels and every block, skipping the award block on award days.
		// Only a strictly larger value replaces the winner, so ties keep the first channel and
		// block found, and an all-zero day leaves playerMax and movieMax as they were.
		audienceMax = 0;

		for(b=0; b <= 2; b++) {
			for(n=0; n<Ma.Gc.TotBlocks; n++) {

				if(Ma.Aw.IsDayAward(dayAct+1) && n == Ma.Gc.BlockAwards) continue;

				if(Ma.Gc.DayPlayerAudience[dayAct, b, n, 0] > audienceMax) {					
					audienceMax = Ma.Gc.DayPlayerAudience[dayAct, b, n, 0];
					movieMax = (int) Ma.Gc.DayPlayerAudience[dayAct, b, n, 1];
					playerMax = b;
					
					audienceMaxRaw = audienceMax;
				}
			}
		}

		StablishMax();		

		inc0 = inc1 = inc2 = 0;

		bool isTime = true;

		awardsTxt.text = string.Empty;

		awardsIcon.gameObject.SetActive(false);
		
		// On the latest day, blocks after ActBlock are hidden, and isTime stays false for the rest
		// of the loop.
		for(n=0; n<Ma.Gc.TotBlocks; n++) {

			if(dayAct == Ma.Gt.tDay-1 && n > Ma.Gc.ActBlock) {
				isTime = false;
			}

			if(isTime) {

				// The running block of the latest day has calcAudienceIncrements off unless
				// tMinutes is 55; every other shown block has it on.
				if(dayAct == Ma.Gt.tDay-1 && n == Ma.Gc.ActBlock && Ma.Gt.tMinutes != 55) {
					SSB[n].calcAudienceIncrements = false;
				}else {
					SSB[n].calcAudienceIncrements = true;
				}

				SSB[n].DoStats(dayAct, n);
				SSB[n].DoAudience(dayAct, n);				
				SSB[n].transform.gameObject.SetActive(true);
			} else {
				SSB[n].transform.gameObject.SetActive(false);
			}

			// On award days the award block's bar is replaced by the awards icon and a text naming
			// the genre and prize, with white colour tags switched to black.
			if(isTime && n == Ma.Gc.BlockAwards && Ma.Aw.IsDayAward(dayAct+1)) 
			{
				string txt = Ma.Gts.TheTxt[265, Ma.Gc.Lang];

				txt = txt.Replace("%GENRE%", Ma.Gc.GenresGc[Ma.Gc.Awards[dayAct+1].aGenre].ToUpper());
				txt = txt.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[dayAct+1].aStatus, Ma.Gc.Lang));			
				txt = txt.Replace ("#FFFFFF","#000000");

				awardsTxt.text = txt;

				SSB[n].transform.gameObject.SetActive(false);
				awardsIcon.gameObject.SetActive(true);
			}
		}

		tBestChar.text = string.Empty;
		tBestBonus.text = string.Empty;
		tBestMovie.text = "--";

		string chS0 = inc0.ToString();
		string chS1 = inc1.ToString();
		string chS2 = inc2.ToString();

		// Channel 0 is drawn blue, 1 green and any other index red.
		if(playerMax > -1) {			
			tBestChar.text = Ma.Gc.Players[playerMax].pChannelName;

			if(playerMax == 0) {
				tBestChar.color = Ma.Gc.CchannelBlue;
			} else if(playerMax == 1) {
				tBestChar.color = Ma.Gc.CchannelGreen;
			} else {
				tBestChar.color = Ma.Gc.CchannelRed;
			}		
		}

		if(movieMax > -1) {
			// Movie name cut to 16 characters, then genre, rating and the unrounded audience, all
			// upper-cased.
			tBestMovie.text = Ma.CutTxt(Ma.Gc.Movies[movieMax].mName, 16);
			tBestMovie.text += "\n" + Ma.Gc.GenresGc[Ma.Gc.Movies[movieMax].mGenre] + " (" + Ma.Gc.Movies[movieMax].mRating+")" ;						
			tBestMovie.text += "\n" + Ma.Gts.TheTxt[180, Ma.Gc.Lang].Replace("%NUM%", Ma.FormatGold((int) audienceMaxRaw));
			tBestMovie.text = tBestMovie.text.ToUpper ();
		}

		// Only days before the latest one show the fame bonus and append it to the winner's gain
		// string; a playerMax other than 0 or 1 lands on the third channel.
		if(dayAct+1 < Ma.Gt.tDay) {

			tBestBonus.text = Ma.Gts.TheTxt[172, Ma.Gc.Lang].Replace("%FBONUS%", Ma.Gc.BonusFame.ToString());
			
			if(playerMax == 0) 
			{
				chS0+= " " + Ma.Gts.TheTxt[181, Ma.Gc.Lang].Replace("%FBONUS%", Ma.Gc.BonusFame.ToString());
			} 
			else if(playerMax == 1) 
			{
				chS1+= " " + Ma.Gts.TheTxt[181, Ma.Gc.Lang].Replace("%FBONUS%", Ma.Gc.BonusFame.ToString());
			} 
			else 
			{
				chS2+= " " + Ma.Gts.TheTxt[181, Ma.Gc.Lang].Replace("%FBONUS%", Ma.Gc.BonusFame.ToString());
			}
		}

		// Each channel name passes through CutTxt with -3 and is placed beside that channel's gain
		// string.
		tCharGains.text = Ma.Gts.TheTxt[173, Ma.Gc.Lang].Replace("%C0%", Ma.CutTxt(Ma.Gc.Players[0].pChannelName, -3));
		tCharGains.text = tCharGains.text.Replace("%C1%", Ma.CutTxt(Ma.Gc.Players[1].pChannelName, -3));
		tCharGains.text = tCharGains.text.Replace("%C2%", Ma.CutTxt(Ma.Gc.Players[2].pChannelName, -3));
		tCharGains.text = tCharGains.text.Replace("%B0%", chS0);
		tCharGains.text = tCharGains.text.Replace("%B1%", chS1);
		tCharGains.text = tCharGains.text.Replace("%B2%", chS2);

		weather.sprite = Ma.Wt.GetGraph(dayAct);
		// The tooltip text is picked by offsetting 295 by the day's weather value; the label uses
		// GetIndex offset from 243 and stays empty when the index is -1.
		weatherIMO.description = (Ma.Gts.TheTxt[295+Ma.Gc.Weather[dayAct], Ma.Gc.Lang]);

		int weatherI = Ma.Wt.GetIndex(dayAct);
	
		if(weatherI > -1) {
			weatherTxt.text = Ma.Gts.TheTxt[243+weatherI, Ma.Gc.Lang];
		} else {
			weatherTxt.text = string.Empty;
		}
	}

	/// <summary>
	/// Lists the hero's income and expenses for one page of moneyMovement, one line per row in each
	/// column, then the totals and the balance.
	/// </summary>
	public void ShowEconomy(int day) {

		// Page 1 hides the previous arrow and page 0 the next arrow, matching the wrap in NextDay
		// and PrevDay; page 0 gets its own title instead of a day number.
		if(day == 0) {
			botDayI.transform.gameObject.SetActive(true);
			botDayD.transform.gameObject.SetActive(false);
		}
		else if(day == 1) {
			botDayI.transform.gameObject.SetActive(false);
			botDayD.transform.gameObject.SetActive(true);
		}
		else {
			botDayI.transform.gameObject.SetActive(true);
			botDayD.transform.gameObject.SetActive(true);
		}

		if(day == 0) {			
			tDay.text = Ma.Gts.TheTxt[331, Ma.Gc.Lang];
		} else {
			tDay.text = Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", day.ToString());
		}

		dayAct = day;

		string estStringIn = string.Empty;
		string estStringOut = string.Empty;				

		int money = 0;
		int moneyIn = 0;
		int moneyOut = 0;
		int temp;	

		// Every row appends exactly one line to both strings, with 0$ where a row has no income or
		// no expense, so the two columns stay aligned; row order fixes where each amount appears.
		// All slots come from the hero's pInt row.
		estStringIn += Ma.FormatGold (Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,1])+"$\n";		
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,0])+"$\n";
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,1];
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,0];

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,15])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,15];

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,19])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,19];

		// Some rows merge several slots, here 2 and 5; later rows merge 3, 4 and 18, and 13 and
		// 14.
		temp = Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,2]+ Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,5];
		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(temp)+"$\n";
		moneyIn += 0;
		moneyOut += temp;

		temp = Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,3]+ Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,4]+ Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,18];
		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(temp)+"$\n";
		moneyIn += 0;
		moneyOut += temp;

		estStringIn += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,6])+"$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,7])+"$\n";
		
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,6];
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,7];

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,16])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,16];

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,10])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,10];

		estStringIn += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,22])+"$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,11])+"$\n";
		
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,22];
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,11];

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,9])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,9];

		estStringIn += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,20])+"$\n";
		estStringOut += "0$\n";
		
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,20];
		moneyOut += 0;

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,23])+"$\n";
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,23];	

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,21])+"$\n";		
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,21];		


		estStringIn += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,8])+"$\n";
		estStringOut += "0$\n";		
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,8];					
		moneyOut += 0;		


		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,17])+"$\n";		
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,17];		

		temp = Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,13]+ Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,14];
		estStringIn += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,12])+"$\n";
		estStringOut += Ma.FormatGold(temp)+"$\n";
		moneyIn += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,12];		
		moneyOut += temp;

		estStringIn += "0$\n";
		estStringOut += Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,24])+"$\n";		
		moneyIn += 0;
		moneyOut += Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,24];
		
				
		eIncome.text = estStringIn;
		eOutcome.text = estStringOut;

		eIncomeBalance.text = Ma.FormatGold(moneyIn) + "$";
		eOutcomeBalance.text = "- " + Ma.FormatGold(moneyOut) + "$";

		// Net result is income minus expenses; for example 5000 in and 3200 out gives 1800.
		money = moneyIn-moneyOut;			

		string balance = Ma.Gts.TheTxt[330, Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(money));

		// The starting-gold line reads slot 30 of the shown page, while page 0 reads it from page
		// 1; when that value equals 999999999, every $ is removed from the balance text.
		if(dayAct != 0) {
			balance += "\n"+Ma.Gts.TheTxt[323, Ma.Gc.Lang].Replace("%GOLDBEGAN%", Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,30]));

			if(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,day,30] == 999999999) balance = balance.Replace("$", string.Empty);
		}
		else {
			balance += "\n"+Ma.Gts.TheTxt[332, Ma.Gc.Lang].Replace("%GOLDBEGAN%", Ma.FormatGold(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,1,30]));
			if(Ma.Gr.moneyMovement[Ma.HeroScript.pInt,1,30] == 999999999) balance = balance.Replace("$", string.Empty);
		} 
		
		eBalance.text = balance;		

	}


	/// <summary>
	/// Rounds the chart top up to two significant digits, then writes the four gridline labels at
	/// quarter steps. Example: 12345 is scaled twice to 123.45, rounded to 123, raised to 130 and
	/// multiplied back to 13000, giving labels 3250, 6500, 9750 and 13000.
	/// </summary>
	private void StablishMax() {

		int spaces = 0;

		float temp = audienceMax;

		while(temp > 250) {
			temp *= 0.1f;
			spaces++;
		}

		// Rounding first makes temp whole, so the increment loop reaches a multiple of ten; 300
		// becomes 30, returns as 300 and is then lifted to audienceMaxMinValue.
		temp = Mathf.Round(temp);

		while (temp % 10 != 0) temp++;

		int n;
		for(n=0; n<spaces;n++) temp *= 10;

		audienceMax = temp;

		if(audienceMax < audienceMaxMinValue) {
			audienceMax = audienceMaxMinValue;
		}


		tLimit4.text = Ma.FormatGold((int) (audienceMax));
		tLimit3.text = Ma.FormatGold((int) (audienceMax*0.75));
		tLimit2.text = Ma.FormatGold((int) (audienceMax*0.5));
		tLimit1.text = Ma.FormatGold((int) (audienceMax*0.25));
	}

	public void ShowScreen() {

		if(screenEnabled) return;

		// When LaT sits below y 250, the second and third tabs move to x 160 and 342.
		if(Ma.LaT.transform.position.y < 250) {		
			StatsBot[1].localPosition = new Vector3(160, StatsBot[1].localPosition.y, StatsBot[1].localPosition.z);
			StatsBot[2].localPosition = new Vector3(342, StatsBot[2].localPosition.y, StatsBot[2].localPosition.z);
		}

		// Blocks the hero, resets its animator direction and marks the modal screen before the
		// panel shows.
		Ma.HeroScript.pBlocked = true;
		Ma.HeroAnimator.SetInteger("Direction", 0);
		Ma.IsModalScreen = true;

		gameObject.SetActive(true);
		screenEnabled = true;
		Ma.ShowMask();

		Ma.NameModalScreen = "stats";

		InitStats();

		resetBocadillo = true;

		// Clearing option 1 stops ChangeOption from returning early, so reopening on the audience
		// tab still redraws it; for 2 or 3 ChangeOption resets that tab's button itself.
		if(optionActive == 1) {
			optionActive = 0;

		}

		ChangeOption(1);
		
		// The tutorial check runs only when tutorials are on and at step 3.
		if(Ma.ConfigTutorial && Ma.Gc.TutorialActive == 3) Ma.S_Tutorial.CheckTutorial(3);
	}

	/// <summary>
	/// Reverses ShowScreen: drops the modal flags and mask, deactivates the panel, releases the
	/// hero only if it exists and is blocked, and hides the speech bubble and tip.
	/// </summary>
	public void HideScreen() {

		if(!screenEnabled) return;

		screenEnabled = false;		
		Ma.HideMask();
		Ma.IsModalScreen = false;

		gameObject.SetActive(false);
		
		if(Ma.HeroScript != null && Ma.HeroScript.pBlocked) {
			Ma.HeroScript.pBlocked = false;
		}

		Ma.bocadilloFloating.hideBocadillo();
		Ma.StatsTip.HideTip();
	}
}
