/*
 * Holds one participant's game state, human or AI, and applies the money, fame, fan, loan, quest
 * and achievement rules to it. Awake caches sibling components and Start fills fixed worker and
 * inventory slots. InitPlayer must run after Ma is assigned, because its helpers size arrays from
 * Ma.Gc. UI refreshes and achievements in modifyMoney and IncrementFame fire only for the hero,
 * meaning pInt equals Ma.HeroScript.pInt. Loans form a small cycle: NewLoan opens one,
 * InterestLoan charges it, and CheckLoan repays and closes it at the stored expiry minute.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Player : MonoBehaviour {

	public MainClass Ma;
	public int pInt;
	public string pName;
	public string pChannelName;
	public int pChannelGenre=-1;
	public int pChannelAudience;
	public int pOwnedAntenas;
	public int pAvailableAntenas;
	public int pMoney;
	public int pFame;
	public bool isHuman;
	public bool pBlocked;
	public int pStatus;
	public int pStatusUnlocked;
	public int pNegativeNights;
	public List<int> pMovies = new List<int>();
	public List<int> pMoviesAir;
	public List<int> pAds = new List<int>();
	public List<int> pMarketings = new List<int>();
	public List<int> pWorkers = new List<int>(4);
	public List<int> pScripts = new List<int>();
	public List<Email> pEmails = new List<Email>();
	public List<Email> pEmailsUnsent = new List<Email>();
	public List<int> pQuests = new List<int>();
	public List<int> pInventory = new List<int>(20);
	public List<int> pFidelitys = new List<int>();
	public int pQuestActive = -1;
	/// <summary>
	/// -1 means no active loan. NewLoan refuses while this is 0 or more, and FinishLoan sets it
	/// back to -1.
	/// </summary>
	public int pLoanStatus = -1;
	public int pLoanType = -1;
	public bool[] pUpgrades;
	public bool[] upgradeWarning;
	public int[] fanAudience;
	/// <summary>
	/// Pre-drawn table of 100 values that GetRandom hands out in order.
	/// </summary>
	public int[] pRandom10;
	public int pRandom10Order;
	public int pFloor;
	public bool pIdle;
	public int[] pAntenaFame;
	public int pLoanExpireDay;
	public int pLoanExpireHour;
	public int pLoanExpireMinutes;
	public int pLoanMoney;
	public int pLoanInterest;
	public int pLoanUnblockDay;
	public MouseMove2D MoveScript;
	public IA Ia;
	/// <summary>
	/// Spawn points for ResetPlayer: the human, the AI with pInt 2, and any other AI.
	/// </summary>
	private Vector3 ResetPos = new Vector3(-380.0f,-65.5f,0.0f);
	private Vector3 ResetPosIA1 = new Vector3(-690.0f,-65.5f,0.0f);
	private Vector3 ResetPosIA2 = new Vector3(690.0f,-65.5f,0.0f);
	private Animator pAnimator;
	public Renderer playerRenderer;
	private int characterSortingOrder = 20;
	private int heroSortingOrder = 100;

	public int bestMovie = -1;
	public int bestProducedMovie = -1;
	public float bestProducedRating = 0.1f;
	public int bestAudience = 0;
	public int bestQuestMoney = 0;
	public int bestAdMoney = 0;
	public int[] bestMovieAward;
	public int[] producedMovieGenre;
	public int bansLeft = 0;
	public int bansUsed = 0;


	void Awake() {
		MoveScript = GetComponent<MouseMove2D>();
		Ia = GetComponent<IA>();
		pAnimator = GetComponent<Animator>();
		playerRenderer = GetComponent<Renderer>();
	}

	void Start () {
		pIdle = true;
		for(int a=0;a<4;a++) {
			pWorkers.Add(-1);
		}
		// The loop bound is inclusive, so this adds 21 zero slots, one more than the list's
		// initial capacity.
		for(int a=0;a<=20;a++) {
			pInventory.Add(0);
		}
	}
	
	public void ResetFidelityList() {
		pFidelitys = new List<int>();
	}
	
	public void AssignBanPoints() {
		bansLeft = Ma.Gc.GetBanPoints(Ma.Gc.GameDificulty);
	}

	public void PausePlayer() {
		pBlocked = true;
	}

	public void UnpausePlayer() {
		pBlocked = false;
	}

	/// <summary>
	/// Rebuilds every per-game array and returns the character to its spawn point. Each helper
	/// allocates a new array, so values from a previous game are dropped.
	/// </summary>
	public void InitPlayer () {
		pNegativeNights = 0;
		InitUpgradeWarnings();
		InitUpgrades();
		GenerateRandom();
		ResetPlayer();
		InitFanAudience();
	}
	
	private void initBestMovieAwardArray() {
		bestMovieAward = new int[4];
		for(int a=0;a<4;a++) {
			bestMovieAward[a] = 0;
		}
	}
	
	/// <summary>
	/// order is 1-based: 1..4 maps to slots 0..3, and anything below 1 is clamped to slot 0.
	/// Achievement 13 unlocks once all four slots hold 1.
	/// </summary>
	public void SetBestMovieAward(int order) {
		if(bestMovieAward==null || bestMovieAward.Length==0) {
			initBestMovieAwardArray();
		}
		order--;
		if(order<0) {
			order=0;
		}
		bestMovieAward[order] = 1;
		bool allInOne = true;
		for(int a=0;a<4;a++) {
			if(bestMovieAward[a]==0) {
				allInOne = false;
			}
		}
		if(allInOne) {
			Ma.STEAM.UnlockAchievement(13);
		}
	}
	
	private void initProducedMovieGenre() {
		producedMovieGenre = new int[Ma.Gc.MaxGenres];
		for(int a=0;a<Ma.Gc.MaxGenres;a++) {
			producedMovieGenre[a] = 0;
		}
	}
	
	/// <summary>
	/// genre indexes an array of Ma.Gc.MaxGenres entries, so it must be below that count.
	/// Achievement 3 unlocks when every genre has been marked.
	/// </summary>
	public void SetProducedMovieGenre(int genre) {
		if(producedMovieGenre==null || producedMovieGenre.Length==0) {
			initProducedMovieGenre();
		}
		producedMovieGenre[genre] = 1;
		bool allInOne = true;
		for(int a=0;a<producedMovieGenre.Length;a++) {
			if(producedMovieGenre[a]==0) {
				allInOne = false;
			}
		}
		if(allInOne) {
			Ma.STEAM.UnlockAchievement(3);
		}
	}

	/// <summary>
	/// Adds the id only if it is not already listed, then returns early for repeats, so the era
	/// count below sees each aired film once.
	/// </summary>
	public void SetMovieAir (int id) {
		
		if(pMoviesAir==null || pMoviesAir.Count==0) {
			pMoviesAir = new List<int>();
		}
		
		for(int a=0,n=pMoviesAir.Count;a<n;a++) {
			if(id==pMoviesAir[a]) {
				return;
			}
		}
		pMoviesAir.Insert(pMoviesAir.Count,id);
		
		if( isHuman ) {
			
			// b is read after the insert, so the count includes the film just added.
			int b=pMoviesAir.Count, n=-1, alfaYo=0, y;
			
			Movie mv = Ma.Gc.Movies[id];
			y = int.Parse(mv.mYear);
			// Three year bands (2012 or later, the 1980s, before 1970) each map to an achievement
			// id. Years in other ranges leave n at -1 and skip the count.
			if(y>=2012) {
				n=32;
			} else if(y>=1980 && y<=1989) {
				n=33;
			} else if(y<1970) {
				n=34;
			}
			
			if(n>-1) {			
				for(int a=0;a<b;a++) {
					y = int.Parse(Ma.Gc.Movies[pMoviesAir[a]].mYear);
					if(n==32 && y>=2012) {
						alfaYo++;
					} else if(n==33 && (y>=1980 && y<=1989)) {
						alfaYo++;
					} else if(n==34 && y<1970) {
						alfaYo++;
					}
				}
				// Example: the 12th aired film dated 2012 or later unlocks achievement 32, and
				// every later one in that band calls the unlock again.
				if(alfaYo>=12) {
					Ma.STEAM.UnlockAchievement(n);
				}
			}
			
		}		

	}

	/// <summary>
	/// Calls Ma.Au.setBlock four times for this player, then picks the genre whose two-block films
	/// score best against Ma.Au.dayAudience2. Finally it places the first owned film of that genre.
	/// </summary>
	public void SetInitialParrilla () {

		Ma.Au.setBlock(1,pInt,0,1+(pInt*5),-1,-1);
		Ma.Au.setBlock(1,pInt,1,1+(pInt*5),-1,-1);
		Ma.Au.setBlock(1,pInt,0,-1,-1,1);
		Ma.Au.setBlock(1,pInt,1,-1,-1,1);

		int a,b,rate,tRating,tGenre=0,day1,day2,day3;
		int cGenre=-1, nGenres;
		int rMax=0;

		for(b=0;b<pMovies.Count;b++) { 

			rate=0;

			if( Ma.Gc.Movies[pMovies[b]].mBlocks==2 ) {

				cGenre = Ma.Gc.Movies[pMovies[b]].mGenre;

				// Scores both rows of dayAudience2, summing Ma.Gc.AVgGc for each non-negative
				// entry in that row.
				for( a=0; a<2; a++) {
					nGenres=0;
					tRating=0;
					day1 = Ma.Au.dayAudience2[a,0];
					if(day1>-1) {
						nGenres++;
						tRating += Ma.Gc.AVgGc[day1,cGenre];
					}
					day2 = Ma.Au.dayAudience2[a,1];
					if(day2>-1) {
						nGenres++;
						tRating += Ma.Gc.AVgGc[day2,cGenre];
					}
					day3 = Ma.Au.dayAudience2[a,2];
					if(day3>-1) {
						nGenres++;
						tRating += Ma.Gc.AVgGc[day3,cGenre];
					}

					// Fewer valid entries pull the score toward 40 minus the total. Example: three
					// entries totalling 20 give 2 + 18 = 20. With no valid entry, the last branch
					// still adds 12.
					if(nGenres==3) {
						rate += (int)((40-tRating)*0.1f + (tRating*0.9f));
					} else if(nGenres==2) {
						rate += (int)((40-tRating)*0.2f + (tRating*0.8f));
					} else {
						rate += (int)((40-tRating)*0.3f + (tRating*0.7f));
					}

				}

			} else {
				rate=0;
			}

			// Strict comparison keeps the first best genre on ties. tGenre stays 0 when no film
			// scores above 0.
			if(rate>rMax) {
				rMax=rate;
				tGenre=cGenre;
			}

		}

		// Stops at the first owned film of the chosen genre, in pMovies order.
		for(b=0;b<pMovies.Count;b++) {
			if( Ma.Gc.Movies[pMovies[b]].mGenre == tGenre ) {
				Ma.Au.setBlock(1,pInt,0,-1,Ma.Gc.Movies[pMovies[b]].mId,-1);
				break;
			}
		}

	}

	private void InitUpgradeWarnings () {

		upgradeWarning = new bool[10];
		for(int a=0;a<10;a++) {
			upgradeWarning[a] = false;
		}

	}

	private void InitFanAudience () {

		fanAudience = new int[Ma.Gc.MaxAudiences];
		for(int a=0; a<Ma.Gc.MaxAudiences; a++) {
			fanAudience[a] = 0;
		}

	}

	private void InitUpgrades () {

		pUpgrades = new bool[Ma.Gc.Upgrades.Count];
		for(int a=0;a<Ma.Gc.Upgrades.Count;a++) {
			pUpgrades[a] = false;
		}
		
		pAntenaFame = new int[1];
		pAntenaFame[0] = Ma.Gc.AntenaFame;

	}

	/// <summary>
	/// Only launches when no quest is active. It picks today's quest from pQuests and starts it at
	/// its exact launch hour and minute.
	/// </summary>
	public void CheckQuest () {
		
		if(pQuestActive==-1) {
		
			int theIndex;
			
			// Example with MaxQuests 10: day 3 uses index 2, day 10 uses 0, and day 12 uses 2. Day
			// 0 would give -1, which the clamp below turns into 0.
			if(Ma.Gt.tDay >= Ma.Qu.MaxQuests) {
				theIndex = Ma.Gt.tDay%Ma.Qu.MaxQuests;
			} else {
				theIndex = Ma.Gt.tDay-1;
			}
			
			if(theIndex<0) {
				theIndex=0;
			}
			
			Quest tmpQuest = Ma.Gc.Quests[ pQuests[ theIndex ] ];
			if( tmpQuest.qHourlaunch==Ma.Gt.tHours && tmpQuest.qMinutelaunch==Ma.Gt.tMinutes ) {
				Ma.Qu.BeginQuest(pQuests[theIndex]);
			}
			
		}
			
	}
	
	public void CheckCompletedQuest () {
	
		if(pQuestActive>-1) {
		
			int theIndex;
			
			if(Ma.Gt.tDay >= Ma.Qu.MaxQuests) {
				theIndex = Ma.Gt.tDay%Ma.Qu.MaxQuests;
			} else {
				theIndex = Ma.Gt.tDay-1;
			}
			
			Quest tmpQuest = Ma.Gc.Quests[ pQuests[ theIndex ] ];
			
			// Completion compares hours only, so minutes are not checked.
			if( tmpQuest.qTime == Ma.Gt.tHours ) {
				Ma.Qu.CompleteQuest(pQuests[theIndex]);
			}
		
		}
		
	}
	
	/// <summary>
	/// Counts calls made while money is below zero. Reaching exactly MaxNegativeNights triggers the
	/// loss; any other count sends a warning email with the count.
	/// </summary>
	public void CheckNegativeBalance () {
		if( pMoney < 0 ) {
			pNegativeNights++;
			if(pNegativeNights == Ma.Gc.MaxNegativeNights) {
				Ma.Gc.LoseByNegativeBalance = true;
				Ma.Gc.BankruptDay = Ma.Gt.tDay;
				Ma.STEAM.UnlockAchievement(23);
				Ma.S_WinLose.Lose(0,0);
			} else {
				Ma.Em.SendEmailBalanceWarning( pNegativeNights );
			}
		}
	}
	
	public void NormalizePlayerMoney () {
	}

	/// <summary>
	/// Returns false and changes nothing if a loan is already open. Otherwise it stores the expiry
	/// time and credits the principal.
	/// </summary>
	public bool NewLoan (int status,int type,int day,int hour,int minutes) {
	
		if(pLoanStatus>-1) {
			return false;
		}
		
		pLoanStatus = status;
		pLoanType = type;
		pLoanExpireDay = day;
		pLoanExpireHour = hour;
		pLoanExpireMinutes = minutes;
		
		int earnMoney;
		int interestMoney;
		
		// Types 0, 1 and anything else read columns 7, 8 and 9 for the current difficulty and
		// status, each paired with its own LoanInterest rate. Example: 100000 at rate 0.05 gives
		// interest 5000 after flooring.
		if(pLoanType==0) {
			earnMoney = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,pStatus,7];
			interestMoney = (int)Mathf.Floor(earnMoney*Ma.Gc.LoanInterest[0]);
		} else if(pLoanType==1) {
			earnMoney = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,pStatus,8];
			interestMoney = (int)Mathf.Floor(earnMoney*Ma.Gc.LoanInterest[1]);
		} else {
			earnMoney = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,pStatus,9];
			interestMoney = (int)Mathf.Floor(earnMoney*Ma.Gc.LoanInterest[2]);		
		}
		
		pLoanMoney = earnMoney;
		pLoanInterest = interestMoney;
		
		modifyMoney(pLoanMoney);
		
		Ma.Gr.InsertMovement(pInt,Ma.Gt.tDay,12,pLoanMoney);
		
		string txt = Ma.Gts.TheCombatlogTxt[23,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(pLoanMoney));
		Ma.GL.SetText(txt);
		Ma.STEAM.UnlockAchievement(24);
		
		return true;
	
	}

	public void InterestLoan () {
		if(pLoanStatus>-1) {
			// absolute lets the charge go through even when it drives the balance below zero.
			modifyMoney(-pLoanInterest,true);
			
			Ma.Gr.InsertMovement(pInt,Ma.Gt.tDay,13,pLoanInterest);
			string txt = Ma.Gts.TheCombatlogTxt[21,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(pLoanInterest));
			Ma.GL.SetText(txt);
		}
	}

	public void CheckLoan () {
	
		if(pLoanStatus>-1 && Ma.Gt.tDay==pLoanExpireDay) {
			
			// Repayment happens only at the exact expiry minute. At THoursMin:00 on that day an
			// end-of-loan email is sent instead.
			if( Ma.Gt.tHours==pLoanExpireHour && Ma.Gt.tMinutes==pLoanExpireMinutes ) {
				int extractMoney = pLoanMoney;
				modifyMoney(-extractMoney,true);
				
				Ma.Gr.InsertMovement(pInt,Ma.Gt.tDay,14,extractMoney);
				string txt = Ma.Gts.TheCombatlogTxt[22,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(extractMoney));
				Ma.GL.SetText(txt);
				
				FinishLoan();
			} else if( Ma.Gt.tHours==Ma.Gc.THoursMin && Ma.Gt.tMinutes==0 ) {
				Ma.Em.SendEmailEndLoan();
			}
			
		}		
	
	}

	private void FinishLoan () {
	
		pLoanStatus = -1;
		pLoanType = -1;
		pLoanExpireDay = 0;
		pLoanExpireHour = 0;
		pLoanExpireMinutes = 0;
		pLoanMoney = 0;
		pLoanInterest = 0;
		
		// Blocks a new loan until two days later, reading the current day at the moment of
		// repayment.
		pLoanUnblockDay = Ma.Gt.tDay + 2;
	
	}

	/// <summary>
	/// Ad ids 1 and 2 are fixed, while marketing ids are offset by pInt*5. Example: player 2 gets
	/// marketing 11 and 12.
	/// </summary>
	public void DoFreeAdsAndMakerting () {
		Ma.Ads.buyAd(pInt,1);
		Ma.Ads.buyAd(pInt,2);
		Ma.Mks.buyMarketing(pInt,1+(pInt*5));
		Ma.Mks.buyMarketing(pInt,2+(pInt*5));
	}

	public void DoFreeMovies() {
		
		int nMovies=1;
		
		int i,j,n;
		int[] moviesArray = Ma.Mo.getAvailableMovies(0,Ma.HeroScript);
		int nMoviesArray = moviesArray.Length;
		
		Ma.ShuffleArray(moviesArray);
		
		// Walks genres from highest to lowest and buys at most nMovies (one) film per genre. Only
		// films rated below 5 whose mSpecial is neither 1 nor 2 qualify. The shuffle makes the
		// pick random among those.
		for(i=(Ma.Gc.MaxGenres-1);i>=0;i--) {
			n=0;
			for( j=0;j<nMoviesArray;j++ ) {
				if( Ma.Gc.Movies[moviesArray[j]].mRating<5 && Ma.Gc.Movies[moviesArray[j]].mGenre==i && Ma.Gc.Movies[moviesArray[j]].mSpecial!=1 && Ma.Gc.Movies[moviesArray[j]].mSpecial!=2 ) {
					Ma.Mo.buyMovieFree(moviesArray[j]);
					n++;
				}
				if(n==nMovies) {
					break;
				}
			}
		}
	
	}

	private void GenerateRandom () {
		pRandom10 = new int[100];
		for(int a=0;a<100;a++) {
			pRandom10[a] = Ma.GetRandom(10);
		}
		pRandom10Order=0;
	}

	/// <summary>
	/// After the 100th value the table is redrawn and the position returns to 0, so calls never run
	/// past the end.
	/// </summary>
	public int GetRandom () {
		int n = pRandom10[pRandom10Order];
		pRandom10Order++;
		if( pRandom10Order >= 100 ) {
			GenerateRandom();
		}
		return n;
	}

	/// <summary>
	/// Clears movement targets and unblocks the character. It places the human at ResetPos, AI pInt
	/// 2 at the right spawn, and any other AI at the left spawn. Only the human refreshes the money
	/// display.
	/// </summary>
	public void ResetPlayer () {
		pFloor = 0;
		MoveScript.targetGO = null;
		MoveScript.ResetTarget(true);
		if (isHuman) {
			transform.position = ResetPos;
			Ma.La.TxtMoney(pMoney);
		} else if (pInt == 2) {
			transform.position = ResetPosIA2;
		} else {
			transform.position = ResetPosIA1;
		}
		pIdle = true;
		pBlocked = false;
		Ia.ResetPlayer();
		ResetSortingOrder();
	}

	public void ResetSortingOrder () {
		if(isHuman) {
			playerRenderer.sortingOrder = heroSortingOrder;
		} else {
			playerRenderer.sortingOrder = characterSortingOrder;
		}
	}

	/// <summary>
	/// Any name other than "Background2" selects layer 9 with order 100.
	/// </summary>
	public void ChangeLayer (string layer) {
		if(layer=="Background2") {
			gameObject.layer = 13;
			playerRenderer.sortingOrder = 20;
		} else {
			gameObject.layer = 9;
			playerRenderer.sortingOrder = 100;
		}
	}

	/// <summary>
	/// Returns whether the change was applied. Positive amounts always apply, and zero returns true
	/// without change. A negative amount applies only if the balance covers it or absolute is true.
	/// Example: with 500, -800 is refused unless absolute, which leaves -300.
	/// </summary>
	public bool modifyMoney (int money,bool absolute = false) {
		
		// An exact balance of 999999999 is left unchanged and the call reports success.
		if(pMoney==999999999) {
			if(pInt==Ma.HeroScript.pInt) {
				Ma.Sounds.SoundCoins();
			}
			return true;
		}
		
		if( Ma.Gc.HackedMoney ) {
			NormalizePlayerMoney();
		}
		
		if(money>0) {
			pMoney += money;
			if(pInt==Ma.HeroScript.pInt) {
				Ma.La.AddGold(money);
				if(pMoney>1000000) {
					Ma.STEAM.UnlockAchievement(17);
				}
				if(pMoney>2500000) {
					Ma.STEAM.UnlockAchievement(18);
				}
				if(pMoney>5000000) {
					Ma.STEAM.UnlockAchievement(19);
				}
			}					
			return true;
		} else if(money<0) {
			if(pMoney>=Mathf.Abs(money) || absolute) {
				pMoney += money;
				if(pInt==Ma.HeroScript.pInt) {
					Ma.La.SubstractGold(money);
					// Tutorial step 16 is checked when the hero drops below 75000 while the
					// daymask object is inactive.
					if( (pMoney<75000) && !Ma.daymask.gameObject.activeSelf && Ma.ConfigTutorial ) {
						Ma.S_Tutorial.CheckTutorial(16);
					}
					if(pMoney<0) {
						Ma.STEAM.UnlockAchievement(22);
					}
				}	
				return true;
			} else {
				if(pInt==Ma.HeroScript.pInt) {
					Ma.La.NoGold();	
				}
				return false;
			}
		}
		
		return true;
		
	}
	
	/// <summary>
	/// Adds fame, then handles reaching MaxFame: the human wins and an AI makes the human lose.
	/// This only applies when MaxFame is above 0 and endless mode is off. Fame is floored at 0
	/// afterwards.
	/// </summary>
	public void IncrementFame (int fame,bool fameFromAudience,bool maxAudienceBonus) {
		
		pFame += fame;
		
		if( pFame>=Ma.Gc.MaxFame && Ma.Gc.MaxFame>0 && !Ma.Gc.EndlessMode ) {
			pFame = Ma.Gc.MaxFame;
			if(isHuman) {
				Ma.S_WinLose.Win();
			} else {
				Ma.S_WinLose.Lose(2,pInt);
			}
		}
		if( pFame<0 ) {
			pFame = 0;
		}
		
		if(isHuman) {
			
			Ma.La.RefreshFame();
			
			// Only the first unset warning flag is tested on each call, so one large gain sends at
			// most one upgrade email. The others follow on later calls.
			if(!upgradeWarning[0]) {
				if( pFame>=Ma.Gc.Upgrades[9].uReqFame ) {
					Ma.Em.SendEmailUpgradeWarning( Ma.Gc.Upgrades[9].uReqFame );
					upgradeWarning[0]=true;
				}
			} else if(!upgradeWarning[1]) {
				if( pFame>=Ma.Gc.Upgrades[10].uReqFame ) {
					Ma.Em.SendEmailUpgradeWarning( Ma.Gc.Upgrades[10].uReqFame );
					upgradeWarning[1]=true;
				}
			} else if(!upgradeWarning[2]) {
				if( pFame>=Ma.Gc.Upgrades[11].uReqFame ) {
					Ma.Em.SendEmailUpgradeWarning( Ma.Gc.Upgrades[11].uReqFame );
					upgradeWarning[2]=true;
				}
			} else if(!upgradeWarning[3]) {
				if( pFame>=Ma.Gc.Upgrades[12].uReqFame ) {
					Ma.Em.SendEmailUpgradeWarning( Ma.Gc.Upgrades[12].uReqFame );
					upgradeWarning[3]=true;
				}
			}
			
			Ma.ATs.CheckFameAntenaPlayer(pInt);
			
		}
		
		// Builds a signed text such as "+5" or "-3" for the combat log, shown only for the hero.
		if(fameFromAudience && fame!=0) {
			string fSt;
			if(fame>0) {
				fSt="+"+fame;
			} else {
				fSt=""+fame;
			}
			if(pInt==Ma.HeroScript.pInt) {
				if(maxAudienceBonus) {
					Ma.GL.SetText(Ma.Gts.TheCombatlogTxt[0,Ma.Gc.Lang].Replace("%FAME%",fSt));
				} else {
					Ma.GL.SetText(Ma.Gts.TheCombatlogTxt[1,Ma.Gc.Lang].Replace("%FAME%",fSt));
				}
			}
		}
		
		RefreshAntenas( pInt );
		
	}
	
	public void RefreshAntenas ( int idPlayer ) {
		pOwnedAntenas = Ma.ATs.GetOwnedAntenas( idPlayer );
		pAvailableAntenas = Ma.ATs.GetAvailableAntenas( idPlayer );
		
		if( isHuman ) {
			if( pAvailableAntenas > 0 ) {
				Ma.npcAntenas.ShowWarning();
			} else {
				Ma.npcAntenas.HideWarning();
			}
		}
	}
	
	/// <summary>
	/// In custom mode, an option of -1 for this audience turns every change into 0. Results are
	/// clamped to MinFanVal..MaxFanVal.
	/// </summary>
	public void ModifyFan (int audience, int val) {
		
		if(Ma.Gc.CustomMode && Ma.Gc.CustomOptions[4+audience]==-1) {
			val=0;
		}
		
		fanAudience[audience] += val;
		if( fanAudience[audience] > Ma.Gc.MaxFanVal ) {
			fanAudience[audience] = Ma.Gc.MaxFanVal;
		} else if( fanAudience[audience] < Ma.Gc.MinFanVal ) {
			fanAudience[audience] = Ma.Gc.MinFanVal;
		}
		
		if(isHuman) {
			// Also fires when val is 0 and the value already sits at a bound.
			if(fanAudience[audience]==Ma.Gc.MaxFanVal) {
				Ma.STEAM.UnlockAchievement(28);
			} else if(fanAudience[audience]==Ma.Gc.MinFanVal) {
				Ma.STEAM.UnlockAchievement(29);
			}
		}
		
	}
	
	/// <summary>
	/// Each owned upgrade among 9..12 adds MaxPlayerMoviesIncrement. Example: all four at increment
	/// 5 give 20, and an unset upgrade array gives 0.
	/// </summary>
	public int GetAdjustMaxMovies () {
		
		int theAdjust=0;
		
		if(pUpgrades==null || pUpgrades.Length==0) {
			return theAdjust;
		}
		
		if(pUpgrades[9]) {
			theAdjust+=Ma.Gc.MaxPlayerMoviesIncrement;
		}
		if(pUpgrades[10]) {
			theAdjust+=Ma.Gc.MaxPlayerMoviesIncrement;
		}
		if(pUpgrades[11]) {
			theAdjust+=Ma.Gc.MaxPlayerMoviesIncrement;
		}
		if(pUpgrades[12]) {
			theAdjust+=Ma.Gc.MaxPlayerMoviesIncrement;
		}
		return theAdjust;
		
	}
	
	public void ResetAnimator () {
		pAnimator.SetInteger("Direction",0);
	}

}
