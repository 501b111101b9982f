/*
 * Runs the award ceremonies held on even days. CreateAwards gives each award day a shuffled genre,
 * CheckNotification stores the hero's status in tomorrow's award at its mail time, and SendMovie
 * records the hero's entry for that day. FinishAwards runs on an award day while the active block
 * is the award block: it invents one rival movie for each of the other two players, draws
 * randomized ratings and ranks the three entries in five categories. Rival winners are paid at
 * once, while the hero's winnings are summed and applied in one step together with messages, stats
 * and emails.
 */
using UnityEngine;


/// <summary>
/// One entry per game day. player0Movie to player2Movie hold each player's submitted movie id, with
/// -1 meaning none; the category arrays are filled by FinishAwards in finishing order.
/// </summary>
[System.Serializable]
public class Award
{
	public int aId;
	public int aGenre;
	public int aHoursEmail;
	public int aMinutesEmail;
	public int aStatus;
	

	// information by player
	public int player0Movie = -1;
	public int player1Movie = -1;
	public int player2Movie = -1;

	/// <summary>
	/// aBMovie, aBScript, aBActor1 and aBActor2 hold movie or actor ids from first to third place,
	/// and the matching Owner arrays hold player ids. aBDirector holds player ids only.
	/// </summary>
	public int[] aBMovie = new int[3];
	public int[] aBMovieOwner = new int[3];

	public int[] aBDirector = new int[3];

	public int[] aBScript = new int[3];
	public int[] aBScriptOwner = new int[3];

	public int[] aBActor1 = new int[3];
	public int[] aBActor1Owner = new int[3];

	public int[] aBActor2 = new int[3];
	public int[] aBActor2Owner = new int[3];
}

public class Awards
{
	public MainClass Ma;

	public NPC_Awards npcAwards;
	public Animator npcAwardsAnimator;

	/// <summary>
	/// Must run before the other NPC methods, since they all dereference npcAwards; the NPC starts
	/// hidden.
	/// </summary>
	public void initNPC() {
		npcAwards = GameObject.Find("Items/NPCs/NPC_awards").transform.GetComponent<NPC_Awards>();
		npcAwardsAnimator = npcAwards.transform.GetComponent<Animator>();

		HideNPC();
	}

	public void ShowNPC() {
		npcAwards.gameObject.SetActive(true);
		
		npcAwardsAnimator.SetInteger("player", Ma.HeroScript.pInt);
	}

	public void HideNPC() {
		npcAwards.gameObject.SetActive(false);
		// The speech bubble is closed only when it shows one of the desk NPC's three lines, so
		// bubbles from other characters stay up.
		if (Ma.bocadillo.IsText(Ma.Gts.TheTalks[19, Ma.Gc.Lang]) ||
		    Ma.bocadillo.IsText(Ma.Gts.TheTalks[20, Ma.Gc.Lang]) ||
		    Ma.bocadillo.IsText(Ma.Gts.TheTalks[22, Ma.Gc.Lang])) {
			Ma.bocadillo.hideBocadillo();
		}
	}
	
	public void LeaveNPC() {
		HideNPC();
		if (Ma.S_AwardsMovies.gameObject.activeSelf) {
			Ma.S_AwardsMovies.HideScreen();
		}
	}
	
	/// <summary>
	/// Award days are the even ones: day 4 gives true and day 3 gives false.
	/// </summary>
	public bool IsDayAward(int day) {
		if ((day % 2) == 0) {
			return true;
		}
		
		return false;
	}
	
	public void ShowAwards(int day) {
		if (IsDayAward(day)) {
			Ma.S_Awards.awardDay = day;
			Ma.S_Awards.ShowScreen();
		}
	}
	
	public void CheckLoadNPC() {
		if (IsDayAward(Ma.Gt.tDay)) {
			// The desk stays open until BlockAwards hours after the first hour of the day. For
			// example, with THoursMin 8 and BlockAwards 4, the NPC appears before hour 12, and
			// only while the hero has nothing entered.
			if (Ma.Gt.tHours  < Ma.Gc.BlockAwards + Ma.Gc.THoursMin ) {
				if (!IsMovieSent())
					Ma.Aw.ShowNPC();
				else
					Ma.Aw.LeaveNPC();
			}
			else {
				Ma.Aw.LeaveNPC();
			}
		}
	}
	
	public void CheckDayAwards(int day) {
		if (IsDayAward(day)) {
			ShowNPC();
			
			// For each of the three dayBlock rows, the award-hour block is released with last
			// argument 1, 2 and 3, then flagged with setAward.
			for (int i = 0; i <= 2; i++) {
				Ma.Au.releaseBlock(2, i, Ma.Gc.BlockAwards, 1);
				Ma.Au.releaseBlock(2, i, Ma.Gc.BlockAwards, 2);
				Ma.Au.releaseBlock(2, i, Ma.Gc.BlockAwards, 3);
				Block block = Ma.Au.dayBlock[2, i, Ma.Gc.BlockAwards];
				block.setAward();
				
			}
			
		}
		else {
			HideNPC();
		}
	}

	public void FinishAwards() {
		if (IsDayAward(Ma.Gt.tDay)) {
			if (Ma.Gc.ActBlock == Ma.Gc.BlockAwards) {
				// get movie from player
				int movieId;
				Movie movie = null;
				// The hero's entry is read from the slot for its player number. A value of -1
				// leaves movie null, and each later use of movie is guarded by movieId > -1.
				if (Ma.HeroScript.pInt == 0) {
					movieId = Ma.Gc.Awards[Ma.Gt.tDay].player0Movie;
				}
				else if (Ma.HeroScript.pInt == 1) {
					movieId = Ma.Gc.Awards[Ma.Gt.tDay].player1Movie;
				}
				else {
					movieId = Ma.Gc.Awards[Ma.Gt.tDay].player2Movie;
				}
				if (movieId != -1) {
					movie = Ma.Gc.Movies[movieId];
				}
				
				// full information in the award for this day
				Award award = Ma.Gc.Awards[Ma.Gt.tDay];
				
				
				// load data from the player movie and the rest of players
				int[] aBMovieId = new int[3];
				int[] aBActor1 = new int[3];
				int[] aBActor2 = new int[3];
				
				
				// calculate ratings
				float ratingBase;
				float ratingPlayer0;
				float ratingPlayer1;
				float ratingP2Player0;
				float ratingP2Player1;
				float rScriptPlayer0;
				float rScriptPlayer1;
				float ratingActor1Player0;
				float ratingActor1Player1;
				float ratingActor2Player0;
				float ratingActor2Player1;
				int[] sortedBest = new int[3];
				
				int movieId0 = 0;
				int	movieId1 = 0;
				string movieName;
				string memo;
				int intRandom;
				int totalAwards = 0;
				int totalFame = 0;
				int totalGold = 0;
				int[] movieAwards = new int[5] { 0, 0, 0, 0, 0 };
				int tp2 = 0;
				int tp3 = 0;
				
				// tp2 and tp3 are the two player numbers other than the hero's. For example, hero
				// 1 gives tp2 = 0 and tp3 = 2.
				if (Ma.HeroScript.pInt == 0) {tp2 = 1; tp3 = 2;}
				else if (Ma.HeroScript.pInt == 1) {tp2 = 0; tp3 = 2;}
				else {tp2 = 0; tp3 = 1;}
				
				int tempActor2P0 = -1;
				int tempActor2P2 = -1;
				if (movieId > -1) {
					tempActor2P0 = movie.sActor1;
					tempActor2P2 = movie.sActor2;
				}
				
				// Draws four distinct actors whose level is at most aStatus + 1 and who are not in
				// the hero's movie. Actors 0 and 1 go to tp2's movie, and actors 2 and 3 go to
				// tp3's. The while loop only ends once an eligible actor is drawn, so the actor
				// list must hold at least four such entries.
				int[] npcActors = new int[4] { -1, -1, -1, -1 };
				intRandom = 0;
				for (int i = 0; i < 4; i++) {
					
					bool finish = false;
					while (!finish) {
						intRandom = UnityEngine.Random.Range(0,Ma.Gc.Actors.Count);
						if (Ma.Gc.Actors[intRandom].aLevel <= (award.aStatus + 1) &&
						    !(intRandom == tempActor2P0) && !(intRandom == tempActor2P2) &&
						    !(intRandom == npcActors[0]) && !(intRandom == npcActors[1]) && !(intRandom == npcActors[2]) && !(intRandom == npcActors[3])) {
							finish = true;
							npcActors[i] = intRandom;
						}
					}
				}
				
				
				if (movieId > -1) {
					aBMovieId[Ma.HeroScript.pInt] = movie.mId;
				}
				else {
					aBMovieId[Ma.HeroScript.pInt] = -1;
				}
				
				// The actor lists are indexed by player number, so the player ids returned by
				// sortRatings can look them up directly.
				aBActor1[Ma.HeroScript.pInt] = tempActor2P0;
				aBActor1[tp2] = npcActors[0];
				aBActor1[tp3] = npcActors[2];
				
				aBActor2[Ma.HeroScript.pInt] = tempActor2P2;
				aBActor2[tp2] = npcActors[1];
				aBActor2[tp3] = npcActors[3];
				

				// calculate movie ratings
				
				if (movieId > -1) {
					// Rival ratings are the hero's ratings jittered by ratingFromRandom10, so they
					// track the hero's quality. With no hero movie, the rival movie rating starts
					// from the midpoint of the award's movie thresholds in columns 1 and 2, and
					// the sub-ratings start from 0.
					ratingBase = movie.mRating;
				}
				else {
					ratingBase = (Ma.Gc.AwardValues[award.aStatus,1] + Ma.Gc.AwardValues[award.aStatus,2]) * 0.5f;
				}
				ratingPlayer0 = ratingFromRandom10(ratingBase);
				ratingPlayer1 = ratingFromRandom10(ratingBase);
				
				// calculate ratings movie resources
				if (movieId > -1) {
					ratingBase = movie.sResourcesRating;
				}
				else {
					ratingBase = 0;
				}
				ratingP2Player0 = ratingFromRandom10(ratingBase);
				ratingP2Player1 = ratingFromRandom10(ratingBase);
				
				// calculate ratings movie script
				if (movieId > -1) {
					ratingBase = movie.sScriptRating;
				}
				else {
					ratingBase = 0;
				}
				rScriptPlayer0 = ratingFromRandom10(ratingBase);
				rScriptPlayer1 = ratingFromRandom10(ratingBase);
				
				// calculate ratings actor1
				if (movieId > -1) {
					ratingBase = movie.sActor1Rating;
				}
				else {
					ratingBase = 0;
				}
				ratingActor1Player0 = ratingFromRandom10(ratingBase);
				ratingActor1Player1 = ratingFromRandom10(ratingBase);
				
				// calculate ratings actor2
				if (movieId > -1) {
					ratingBase = movie.sActor2Rating;
				}
				else {
					ratingBase = 0;
				}
				ratingActor2Player0 = ratingFromRandom10(ratingBase);
				ratingActor2Player1 = ratingFromRandom10(ratingBase);
				
				// create 2 movies ( NPC )
				for (int i = 1; i <= 10000; i++) {
					if (Ma.Gc.Movies[i] == null) {
						movieId0 = i;
						break;
					}
				}
				
				Movie mov = new Movie();
				mov.mId = movieId0;
				
				mov.mName = Ma.Gts.TheMovieNames[Ma.Mo.getFictionalMovies(), Ma.Gc.Lang];
					
				movieName = Ma.Gts.TheTxt[155, Ma.Gc.Lang];
				movieName = movieName.Replace("%ACTOR1%", Ma.Gc.Actors[npcActors[0]].aTotalName);
				movieName = movieName.Replace("%ACTOR2%", Ma.Gc.Actors[npcActors[1]].aTotalName);
				movieName = movieName.Replace("%PLAYER%", Ma.Gc.Players[tp2].pName);
				
				mov.mArgument = movieName;
				mov.mYear = System.DateTime.Now.Year.ToString();
				mov.mGenre = Ma.Gc.Awards[Ma.Gt.tDay].aGenre;
				
				// Half of the rivals are films of 1 to 3 blocks. The other half are 1-block series
				// with 10 episodes at 40%, 5 at 30% and 15 at 30%.
				intRandom = UnityEngine.Random.Range(0,10);
				if (intRandom < 5) {
					// Is a movie
					mov.mType = 1;
					mov.mEpisodes = 0;
					mov.mBlocks = UnityEngine.Random.Range(1,4);
				}
				else {
					// Is a serie
					mov.mType = 2;
					mov.mBlocks = 1;
					intRandom = UnityEngine.Random.Range(0,10);
					if (intRandom < 4) {
						mov.mEpisodes = 10;
					}
					else if (intRandom < 7) {
						mov.mEpisodes = 5;
					}
					else {
						mov.mEpisodes = 15;
					}
				}
				
				
				
				// The rival movie stores the same jittered ratings it competes with below, so its
				// saved ratings match its award placing.
				mov.mRating = ratingPlayer0;
				mov.mOwner = tp2;
				mov.mByplayer = true;
				mov.mByplayerId = tp2;
				mov.mFresh = 0;
				mov.mCost = Ma.Mo.CalcCost(mov);
				mov.sScriptRating = rScriptPlayer0;
				mov.sActor1 = npcActors[0];
				mov.sActor2 = npcActors[1];
				mov.sRole1 = -1;
				mov.sRole2 = -1;
				mov.sActor1Rating = ratingActor1Player0;
				mov.sActor2Rating = ratingActor2Player0;
				mov.sResourcesRating = ratingP2Player0;
				mov.sEra = -1;
				Ma.Gc.Movies[movieId0] = mov;
				Ma.Gc.Players[tp2].pMovies.Add(movieId0);
				aBMovieId[tp2] = movieId0;
				
				for (int i = 1; i <= 10000; i++) {
					if (Ma.Gc.Movies[i] == null) {
						movieId1 = i;
						break;
					}
				}
				mov = new Movie();
				mov.mId = movieId1;
				mov.mName = Ma.Gts.TheMovieNames[Ma.Mo.getFictionalMovies(), Ma.Gc.Lang];
				
				movieName = Ma.Gts.TheTxt[155, Ma.Gc.Lang];
				movieName = movieName.Replace("%ACTOR1%", Ma.Gc.Actors[npcActors[2]].aTotalName);
				movieName = movieName.Replace("%ACTOR2%", Ma.Gc.Actors[npcActors[3]].aTotalName);
				movieName = movieName.Replace("%PLAYER%", Ma.Gc.Players[tp3].pName);
				
				mov.mArgument = movieName;
				mov.mYear = System.DateTime.Now.Year.ToString();
				mov.mGenre = Ma.Gc.Awards[Ma.Gt.tDay].aGenre;
				intRandom = UnityEngine.Random.Range(0,10);
				if (intRandom < 5) {
					// Is a movie
					mov.mType = 1;
					mov.mEpisodes = 0;
					mov.mBlocks = UnityEngine.Random.Range(1,4);
				}
				else {
					// Is a serie
					mov.mType = 2;
					mov.mBlocks = 1;
					intRandom = UnityEngine.Random.Range(0,10);
					if (intRandom < 4) {
						mov.mEpisodes = 10;
					}
					else if (intRandom < 7) {
						mov.mEpisodes = 5;
					}
					else {
						mov.mEpisodes = 15;
					}
				}
				mov.mRating = ratingPlayer1;
				mov.mOwner = tp3;
				mov.mByplayer = true;
				mov.mByplayerId = tp3;
				mov.mFresh = 0;
				mov.mCost = Ma.Mo.CalcCost(mov);
				mov.sScriptRating = rScriptPlayer1;
				mov.sActor1 = npcActors[2];
				mov.sActor2 = npcActors[3];
				mov.sRole1 = -1;
				mov.sRole2 = -1;
				mov.sActor1Rating = ratingActor1Player1;
				mov.sActor2Rating = ratingActor2Player1;
				mov.sResourcesRating = ratingP2Player1;
				mov.sEra = -1;
				Ma.Gc.Movies[movieId1] = mov;
				Ma.Gc.Players[tp3].pMovies.Add(movieId1);
				aBMovieId[tp3] = movieId1;

				
				// BEST MOVIE
				if (movieId > -1) {
					ratingBase = movie.mRating;
				}
				else {
					ratingBase = 0;
				}
				if (ratingBase > Ma.Gc.AwardValues[award.aStatus,1]) {
					sortedBest = sortRatings(20,ratingPlayer0,ratingPlayer1);
				}
				else if (ratingBase < Ma.Gc.AwardValues[award.aStatus,2]) {
					sortedBest = sortRatings(-10,ratingPlayer0,ratingPlayer1);
				}
				else {
					sortedBest = sortRatings(ratingBase,ratingPlayer0,ratingPlayer1);
				}



				// sortedBest holds player ids, and aBMovieId maps each place back to that player's
				// movie id.
				award.aBMovie[0] = aBMovieId[sortedBest[0]];
				award.aBMovie[1] = aBMovieId[sortedBest[1]];
				award.aBMovie[2] = aBMovieId[sortedBest[2]];

				// Each sortRatings call returns a new array, so later categories do not overwrite
				// the order stored here.
				award.aBMovieOwner = sortedBest;
				
				Ma.Gc.Movies[award.aBMovie[0]].mBestAward = true;
				
				// The hero's winnings are only summed here and applied after all five categories.
				// A rival winner is credited immediately.
				if (sortedBest[0] == Ma.HeroScript.pInt) {
					totalFame = totalFame + Ma.Gc.AwardFame[0];
					totalGold = totalGold + (int)Ma.Gc.AwardValues[award.aStatus,0];
					movieAwards[0] = 1;
					totalAwards++;
					
					Ma.HeroScript.SetBestMovieAward(award.aStatus);
					Ma.STEAM.UnlockAchievement(11);
					Ma.STEAM.StatAwardsBestMovie();
				}
				else {
					Ma.Gc.Players[sortedBest[0]].pFame += Ma.Gc.AwardFame[0];
					Ma.Gc.Players[sortedBest[0]].pMoney += (int)Ma.Gc.AwardValues[award.aStatus,0];
				}
				
				// BEST FIRST DIRECTOR
				if (movieId > -1) {
					ratingBase = movie.sResourcesRating;
				}
				else {
					ratingBase = 0;
				}
				Debug.Log("calculation for director rating(" + ratingBase + ")");
				
				if (ratingBase > Ma.Gc.AwardValues[award.aStatus,4]) {
					sortedBest = sortRatings(20,ratingP2Player0,ratingP2Player1);
					Debug.Log("Instant win");
				}
				else if (ratingBase < Ma.Gc.AwardValues[award.aStatus,5]) {
					sortedBest = sortRatings(-10,ratingP2Player0,ratingP2Player1);
					Debug.Log("Instant lost");
				}
				else {
					sortedBest = sortRatings(ratingBase,ratingP2Player0,ratingP2Player1);
				}
				Debug.Log("compare " + ratingBase + "|" + ratingP2Player0 + "|" + ratingP2Player1);
				Debug.Log("winner " + sortedBest[0] + "|" + sortedBest[1] + "|" + sortedBest[2]);
				// The director ranking stores player ids rather than movie ids.
				award.aBDirector[0] = sortedBest[0];
				award.aBDirector[1] = sortedBest[1];
				award.aBDirector[2] = sortedBest[2];
				
				if (sortedBest[0] == Ma.HeroScript.pInt) {
					totalFame = totalFame + Ma.Gc.AwardFame[1];
					totalGold = totalGold + (int)Ma.Gc.AwardValues[award.aStatus,3];
					movieAwards[1] = 1;
					totalAwards++;
				}
				else {
					Ma.Gc.Players[sortedBest[0]].pFame += Ma.Gc.AwardFame[1];
					Ma.Gc.Players[sortedBest[0]].pMoney += (int)Ma.Gc.AwardValues[award.aStatus,3];
				}
				
				// BEST SCRIPT
				if (movieId > -1) {
					ratingBase = movie.sScriptRating;
				}
				else {
					ratingBase = 0;
				}
				if (ratingBase > Ma.Gc.AwardValues[award.aStatus,7]) {
					sortedBest = sortRatings(20,rScriptPlayer0,rScriptPlayer1);
				}
				else if (ratingBase < Ma.Gc.AwardValues[award.aStatus,8]) {
					sortedBest = sortRatings(-10,rScriptPlayer0,rScriptPlayer1);
				}
				else {
					sortedBest = sortRatings(ratingBase,rScriptPlayer0,rScriptPlayer1);
				}
				award.aBScript[0] = aBMovieId[sortedBest[0]];
				award.aBScript[1] = aBMovieId[sortedBest[1]];
				award.aBScript[2] = aBMovieId[sortedBest[2]];
				award.aBScriptOwner = sortedBest;
				
				if (sortedBest[0] == Ma.HeroScript.pInt) {
					totalFame = totalFame + Ma.Gc.AwardFame[2];
					totalGold = totalGold + (int)Ma.Gc.AwardValues[award.aStatus,6];
					movieAwards[2] = 1;
					totalAwards++;
				}
				else {
					Ma.Gc.Players[sortedBest[0]].pFame += Ma.Gc.AwardFame[2];
					Ma.Gc.Players[sortedBest[0]].pMoney += (int)Ma.Gc.AwardValues[award.aStatus,6];
				}
				
				// BEST ACTOR 1
				if (movieId > -1) {
					ratingBase = movie.sActor1Rating;
				}
				else {
					ratingBase = 0;
				}
				if (ratingBase > Ma.Gc.AwardValues[award.aStatus,10]) {
					sortedBest = sortRatings(20,ratingActor1Player0,ratingActor1Player1);
				}
				else if (ratingBase < Ma.Gc.AwardValues[award.aStatus,11]) {
					sortedBest = sortRatings(-10,ratingActor1Player0,ratingActor1Player1);
				}
				else {
					sortedBest = sortRatings(ratingBase,ratingActor1Player0,ratingActor1Player1);
				}
				award.aBActor1[0] = aBActor1[sortedBest[0]];
				award.aBActor1[1] = aBActor1[sortedBest[1]];
				award.aBActor1[2] = aBActor1[sortedBest[2]];
				award.aBActor1Owner = sortedBest;
				if (sortedBest[0] == Ma.HeroScript.pInt) {
					totalFame = totalFame + Ma.Gc.AwardFame[3];
					totalGold = totalGold + (int)Ma.Gc.AwardValues[award.aStatus,9];
					movieAwards[3] = 1;
					totalAwards++;
				}
				else {
					Ma.Gc.Players[sortedBest[0]].pFame += Ma.Gc.AwardFame[3];
					Ma.Gc.Players[sortedBest[0]].pMoney += (int)Ma.Gc.AwardValues[award.aStatus,9];
				}
				
				// BEST ACTOR 2
				if (movieId > -1) {
					ratingBase = movie.sActor2Rating;
				}
				else {
					ratingBase = 0;
				}
				if (ratingBase > Ma.Gc.AwardValues[award.aStatus,13]) {
					sortedBest = sortRatings(20,ratingActor2Player0,ratingActor2Player1);
				}
				else if (ratingBase < Ma.Gc.AwardValues[award.aStatus,14]) {
					sortedBest = sortRatings(-10,ratingActor2Player0,ratingActor2Player1);
				}
				else {
					sortedBest = sortRatings(ratingBase,ratingActor2Player0,ratingActor2Player1);
				}
				award.aBActor2[0] = aBActor2[sortedBest[0]];
				award.aBActor2[1] = aBActor2[sortedBest[1]];
				award.aBActor2[2] = aBActor2[sortedBest[2]];
				award.aBActor2Owner = sortedBest;
				if (sortedBest[0] == Ma.HeroScript.pInt) {
					totalFame = totalFame + Ma.Gc.AwardFame[4];
					totalGold = totalGold + (int)Ma.Gc.AwardValues[award.aStatus,12];
					movieAwards[4] = 1;
					totalAwards++;
				}
				else {
					Ma.Gc.Players[sortedBest[0]].pFame += Ma.Gc.AwardFame[4];
					Ma.Gc.Players[sortedBest[0]].pMoney += (int)Ma.Gc.AwardValues[award.aStatus,12];
				}

				
				// Fame, gold, the log line and the ledger entry are applied in one step for every
				// category the hero won. Nothing is applied when no fame was earned.
				if (totalFame > 0) {
					
					Ma.HeroScript.IncrementFame(totalFame,false,false);
					Ma.HeroScript.modifyMoney(totalGold,false);
					
					Ma.La.AddGold(totalGold);
				
					memo = Ma.Gts.TheCombatlogTxt[19, Ma.Gc.Lang];
					memo = memo.Replace("%FAME%",totalFame.ToString());
					memo = memo.Replace("%GOLD%",Ma.FormatGold(totalGold));
				
					Ma.GL.SetText(memo);
					
					Ma.Gr.InsertMovement(Ma.HeroScript.pInt,
					                     Ma.Gt.tDay,
					                     20,
					                     totalGold);
							
					Ma.STEAM.StatAwardsWon(totalAwards);

				}
				
				// movieAwards flags which categories the hero's movie won, in the order movie,
				// director, script, actor 1, actor 2.
				if (movieId > -1) {
					movie.mAwards = totalAwards;
					movie.mAwardsStatus = award.aStatus;
					movie.mMovieAwards = movieAwards;
				}
				
					
				Ma.La.RefreshFame();
				
				// send emails
				if (movieId > -1) {
					Ma.Em.SendEmailAwardResults();
				}
				else {

					Ma.Em.SendEmailAwardMissed();
				}


				if (totalAwards == 5) { // All bests
					Ma.STEAM.UnlockAchievement(12);
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts val up by 0.1 to 0.5 when the hero's random draw is below 4, otherwise down by 0.1 to
	/// 0.9, then clamps the result to 0..10. For example, val 7 with an upward draw of 3 gives 7.3,
	/// and val 0.4 shifted down by 0.6 gives 0.
	/// </summary>
	private float ratingFromRandom10(float val) {
		int r = Ma.HeroScript.GetRandom();
		float compV;
		if (r < 4) { // posittive random
			compV = val + (UnityEngine.Random.Range(1,6) * 0.1f);
		}
		else {
			compV = val - (UnityEngine.Random.Range(1,10) * 0.1f);
		}
		
		if (compV > 10) {
			compV = 10;
		}
		else if (compV < 0) {
			compV = 0;
		}
		
		return compV;
	}

	/// <summary>
	/// Ranks the local indices by descending rating, where r0 is the hero and r1, r2 are the two
	/// rivals. It then maps 0, 1 and 2 to the pInt of HeroScript, NPC1Script and NPC2Script. On
	/// ties the later argument ranks first: r0 = r1 = 5 with r2 = 3 gives 1, 0, 2.
	/// </summary>
	private int[] sortRatings(float r0, float r1, float r2) {
		int[] ret = new int[3];
		if (r0 > r1) {
			if (r0 > r2) {
				ret[0] = 0;
				if (r2 > r1) {
					ret[1] = 2;
					ret[2] = 1;
				}
				else {
					ret[1] = 1;
					ret[2] = 2;
				}
			}
			else {
				ret[0] = 2;
				ret[1] = 0;
				ret[2] = 1;
			}
		}
		else {
			if (r1 > r2) {
				ret[0] = 1;
				if (r0 > r2) {
					ret[1] = 0;
					ret[2] = 2;
				}
				else {
					ret[1] = 2;
					ret[2] = 0;
				}
			}
			else {
				ret[0] = 2;
				ret[1] = 1;
				ret[2] = 0;
			}
		}
		
		// convert from local to store ids
		for (int i = 0; i <= 2; i++) {
			if (ret[i] == 0) {
				ret[i] = Ma.HeroScript.pInt;
			}
			else if (ret[i] == 1) {
				ret[i] = Ma.NPC1Script.pInt;
			}
			else {
				ret[i] = Ma.NPC2Script.pInt;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Rebuilds the list with one entry per day. Even days take genres from a shuffled list in turn
	/// and wrap around when it runs out: with three genres, days 0, 2 and 4 take its three entries
	/// and day 6 takes the first again. Odd days get genre -1.
	/// </summary>
	public void CreateAwards() {
		
		int idx;
		int tgenre;
		Award mov;
		
		
		// get all genre available
		int[] sgenre = new int[Ma.Gc.MaxGenres];
		for (idx = 0; idx < Ma.Gc.MaxGenres; idx++) {
			sgenre[idx] = idx;
		}
		Ma.ShuffleArray<int>(sgenre);
		
		Ma.Gc.Awards.Clear();
		
		tgenre = 0;
		for (idx = 0; idx < Ma.Gc.MaxDays; idx++) {
			mov = new Award();
			mov.aId = idx;
			if (IsDayAward(idx)) {
				mov.aGenre = sgenre[tgenre];
				tgenre++;
				if (tgenre >= Ma.Gc.MaxGenres) {
					// no more genre available
					tgenre = 0;
				}
				// Award days announce at 18:00, and CheckNotification compares this exactly
				// against the clock's hour and minute.
				mov.aHoursEmail = 18;
				mov.aMinutesEmail = 0;
			}
			else {
				mov.aGenre = -1;
			}
			Ma.Gc.Awards.Insert(idx,mov);
		}
	}
	
	public void CheckNotification() {
		// Looks one day ahead, so Awards needs an entry for tDay + 1. The hero's status at mail
		// time is stored in aStatus, which selects the AwardValues row and the actor level cap
		// used by FinishAwards.
		int dayCheck = Ma.Gt.tDay + 1;
		Award award = Ma.Gc.Awards[dayCheck];
		if (award.aGenre > -1) {
			if (award.aHoursEmail == Ma.Gt.tHours &&
			    award.aMinutesEmail == Ma.Gt.tMinutes) {
				// notification time
				award.aStatus = Ma.HeroScript.pStatus;
				Ma.Em.SendEmailAwardNotification();
			}
		}
	}
	
	public bool CheckAlreadySent() {
		if (Ma.HeroScript.pInt == 0) {
			if (Ma.Gc.Awards[Ma.Gt.tDay].player0Movie > 0) {
				return true;
			}
		}
		else if (Ma.HeroScript.pInt == 1) {
			if (Ma.Gc.Awards[Ma.Gt.tDay].player1Movie > 0) {
				return true;
			}
		}
		else {
			if (Ma.Gc.Awards[Ma.Gt.tDay].player2Movie > 0) {
				return true;
			}
		}
		
		return false;
	}
	
	public void AlreadySent() {
		int movieId;
		if (Ma.HeroScript.pInt == 0) {
			movieId = Ma.Gc.Awards[Ma.Gt.tDay].player0Movie;
		}
		else if (Ma.HeroScript.pInt == 1) {
			movieId = Ma.Gc.Awards[Ma.Gt.tDay].player1Movie;
		}
		else {
			movieId = Ma.Gc.Awards[Ma.Gt.tDay].player2Movie;
		}
		npcAwards.AlreadySent(Ma.Gc.Movies[movieId].mName);
	}
	
	/// <summary>
	/// Counts any id above -1 as sent. Returns false when the list is empty or today's entry is
	/// null.
	/// </summary>
	public bool IsMovieSent() {
		int movieId = -1;
		
		if (Ma.Gc.Awards.Count > 0 && Ma.Gc.Awards[Ma.Gt.tDay] != null) {
			if (Ma.HeroScript.pInt == 0) {
				movieId = Ma.Gc.Awards[Ma.Gt.tDay].player0Movie;
			}
			else if (Ma.HeroScript.pInt == 1) {
				movieId = Ma.Gc.Awards[Ma.Gt.tDay].player1Movie;
			}
			else {
				movieId = Ma.Gc.Awards[Ma.Gt.tDay].player2Movie;
			}
		}

		if (movieId > -1)
			return true;
		else
			return false;
	}
	
	public void NoProductions() {
		npcAwards.NoProductions();
	}
	
	/// <summary>
	/// Statuses 0 and 1 share one name, and any status above 3 uses the last one.
	/// </summary>
	public string AwardNameFromStatus(int status, int lang) {
		if (status == 0 || status == 1) {
			return Ma.Gts.TheTxt[259, lang];
		}
		else if (status == 2) {
			return Ma.Gts.TheTxt[260, lang];
		}
		else if (status == 3) {
			return Ma.Gts.TheTxt[261, lang];
		}
		else {
			return Ma.Gts.TheTxt[262, lang];
		}
	}
	
	public void SendMovie(int playerId, int movieId) {
		Movie movie = Ma.Gc.Movies[movieId];
		if (movie != null) {
			// mAwardDay -1 marks a movie not yet entered. Setting it to today keeps the movie from
			// being entered again, and the entry goes in the hero's slot.
			if (movie.mAwardDay == -1) {
				movie.mAwardDay = Ma.Gt.tDay;
				if (Ma.HeroScript.pInt == 0) {
					Ma.Gc.Awards[Ma.Gt.tDay].player0Movie = movieId;
				}
				else if (Ma.HeroScript.pInt == 1) {
					Ma.Gc.Awards[Ma.Gt.tDay].player1Movie = movieId;
				}
				else {
					Ma.Gc.Awards[Ma.Gt.tDay].player2Movie = movieId;
				}
				
				Ma.S_AwardsMovies.HideScreen();
				
				npcAwards.MovieSent(movie.mName);
				Ma.STEAM.UnlockAchievement(10);
			}
			
		}
	}
	
}
