/*
 * Loads and maintains the game's movie catalogue in Ma.Gc.Movies, a list indexed by movie id in
 * which empty slots hold null. initMovies clears that list, then getMovies parses the bundled
 * "Movies" resource through parseXML and calls Ma.Mods.GenerateAddonMoviesXML, and initMovies
 * finally rebuilds the shuffled pool of fictional movie numbers. A holding is recorded twice, as
 * an id in a Player's pMovies and as the owner index in Movie.mOwner, where -1 means unowned; the
 * buy, sell, free-grant, event and production paths update both. The per-block checks for speech,
 * cult status and piracy read the current broadcast from Ma.Au.dayBlock at Ma.Gc.ActBlock. Cost,
 * resale and freshness helpers derive prices and display values from a movie's fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Keeps no catalogue of its own; every list it reads or changes lives on Ma.Gc or on the Player
/// objects.
/// </summary>
public class Movies {

	// MOVIES
	private TextAsset GameAsset;
	/// <summary>
	/// Running index used by parseXML: the next list position to be filled, so that gaps between
	/// base ids are padded with null. initMovies resets it to 0, and getMoviesAddon reuses it for
	/// the id it reads.
	/// </summary>
	private int theId;
	/// <summary>
	/// Movie being filled while a record is parsed. An "Id" entry starts a new one and every later
	/// entry writes into it, so Id must come first in each record.
	/// </summary>
	private Movie Mo;
	/// <summary>
	/// Must be assigned before any method except the constructor and CleanXML is called, because
	/// those methods reach all game state through it.
	/// </summary>
	public MainClass Ma;

	// ADDON XML
	private static Dictionary<string, int> ds;
	
	// XML
	private static Dictionary<string, int> dt;

	/// <summary>
	/// Only fetches the text asset; nothing is parsed until getMovies reads its text.
	/// </summary>
	public Movies() {
		// LOAD BASE DATA
		GameAsset = (TextAsset)Resources.Load("Movies");
	}
	
	/// <summary>
	/// theId has to be back at 0 before getMovies runs, because parseXML pads the list with nulls
	/// from that index up to each base id.
	/// </summary>
	public void initMovies() {
		// RECREATE MOVIES
		Ma.Gc.Movies.Clear();
		theId = 0;

		getMovies();
		createFictionalMovies();
	}
	
	/// <summary>
	/// Replaces any previous pool with the numbers 0 to MaxFictionalMovies-1 in shuffled order.
	/// With a maximum of 3, for example, the pool becomes some permutation such as 2,0,1.
	/// </summary>
	private void createFictionalMovies() {
		Ma.Gc.FictionalMovies = new List<int>();
		int[] values = new int[Ma.Gc.MaxFictionalMovies];
		for(int i=0;i<Ma.Gc.MaxFictionalMovies;i++)values[i] = i;
		Ma.ShuffleArray(values);
		
		// ADD TO THE STACK OF FICTIONAL MOVIES
		for(int i=0;i<Ma.Gc.MaxFictionalMovies;i++) {
			// The list starts empty and grows one entry per step, so inserting at i is the same as
			// appending.
			Ma.Gc.FictionalMovies.Insert(i,values[i]);
		}
		
	}
	
	/// <summary>
	/// Walks pMovies from the end so that RemoveAt never shifts an entry that has not been visited
	/// yet. Event movies are only released (mOwner -1); the Movie objects stay in the catalogue.
	/// </summary>
	public void removeEventMovies() {
		int moviesNum = Ma.HeroScript.pMovies.Count;
		if(moviesNum == 0)return;
		
		for(int i=moviesNum-1;i>=0;i--) {
			// The null test guards ids whose catalogue slot is empty.
			if(Ma.Gc.Movies[Ma.HeroScript.pMovies[i]]!=null&&Ma.Gc.Movies[Ma.HeroScript.pMovies[i]].mEventMovie) {
				Ma.Gc.Movies[Ma.HeroScript.pMovies[i]].mOwner = -1;
				Ma.HeroScript.pMovies.RemoveAt(i);
				Debug.Log("[MOVIES] REMOVED PLAYER MOVIE EVENT AT ["+i+"]");
			}
		}
	}
	
	/// <summary>
	/// Hands out pool entries front first. When the pool runs dry it is reshuffled, so numbers
	/// repeat only after the whole range has been used.
	/// </summary>
	public int getFictionalMovies() {
		// CHECK IF THERE ARE MOVIES, IF NOT, CREATE MORE
		if(Ma.Gc.FictionalMovies.Count==0) createFictionalMovies();
		
		// RETURN THE FIRST AVAILABLE FICTIONAL MOVIE
		int retValue = Ma.Gc.FictionalMovies[0];
		Ma.Gc.FictionalMovies.RemoveAt(0);
		return retValue;
	}
	
	/// <summary>
	/// Looks only at mOwner, not at the player's pMovies list; hMovie must index a non-null movie.
	/// </summary>
	public bool hasMovie(int hPlayer, int hMovie) {
		if(Ma.Gc.Movies[hMovie].mOwner == hPlayer)return true;
		return false;
	}

	/// <summary>
	/// When the hero's current block airs a movie and the game clock matches that movie's speech
	/// hour and minute, one random visible audience sprite speaks its speech line. A negative
	/// ActBlock means no block is active.
	/// </summary>
	public void CheckSpeech() {
		if(Ma.Gc.ActBlock<0)return;

		int movieId = Ma.Au.dayBlock[1,Ma.HeroScript.pInt,Ma.Gc.ActBlock].bMovie;
		if(movieId>-1) {
			Movie movie = Ma.Gc.Movies[movieId];
			if(movie.mSpeechHour == Ma.Gt.tHours && movie.mSpeechMinute == Ma.Gt.tMinutes) {
				bool found = false;
				int random;

				// Draws random sprite indices until one is active, so the loop only ends once an
				// active sprite is drawn.
				while(!found) {
					// The integer form of Random.Range excludes its upper bound, so the index
					// stays within 0 to MaxAudiences-1.
					random = UnityEngine.Random.Range(0,Ma.Gc.MaxAudiences);
					if(Ma.Au.tAudienceSPR[random].gameObject.activeSelf) {
						Ma.Au.tAudienceSPR[random].Talk(movie.mSpeech);
						found = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For players 0 to 2, a player-made movie that is not yet cult and is aired with bNumeral 1
	/// may become cult, but only when its block audience reaches 90 percent of the player's channel
	/// audience. Films then need one GetRandom draw of at least 9; series build a two-digit roll
	/// instead.
	/// </summary>
	public void CheckCultMovies() {
		int playerIndex = 0;
		Movie movie;
		int audiencePlayer;
		int randNum;
		bool hasCult;
		
		for(playerIndex = 0;playerIndex<=2;playerIndex++) {
			hasCult = false;
			if(Ma.Au.dayBlock[1,playerIndex,Ma.Gc.ActBlock].bMovie>-1) {
				movie = Ma.Gc.Movies[Ma.Au.dayBlock[1,playerIndex,Ma.Gc.ActBlock].bMovie];
				
				if(movie.mCult==0 && movie.mByplayer && Ma.Au.dayBlock[1,playerIndex,Ma.Gc.ActBlock].bNumeral==1) {
					
					// Rounded up, so a channel audience of 1000 requires 900 viewers and one of
					// 995 requires 896.
					audiencePlayer = Mathf.CeilToInt(Ma.Gc.Players[playerIndex].pChannelAudience * 0.9f);
					if(Ma.Au.dayBlock[1,playerIndex,Ma.Gc.ActBlock].bAudienceNum >= audiencePlayer) {
						randNum = Ma.HeroScript.GetRandom();
						if(movie.mType == 1) {
							if(randNum >= 9)hasCult = true;
						}
						else {
							// The first draw becomes the tens digit. Each episode after the first
							// adds 3 to the roll. For example, draws 9 and 4 on episode 3 give 94
							// + 6 = 100, which reaches 100 and makes the show cult.
							randNum = randNum*10 + Ma.HeroScript.GetRandom();
							// MORE CHANCES IF NOT FIRST EPISODE
							randNum += (Ma.Au.dayBlock[1,playerIndex,Ma.Gc.ActBlock].bNumeralEpisode-1)*3;
							if(randNum >= 100)hasCult = true;
						}
					}
				}
				
				if(hasCult)SetCult(movie.mId);
			}
		}
	}
	
	/// <summary>
	/// Sets the flag and sends the notification email only. mCost is not recalculated here, so
	/// CalcCost's cult surcharge applies only the next time a cost is computed.
	/// </summary>
	public void SetCult(int movieId) {
		Movie theMovie = Ma.Gc.Movies[movieId];
		theMovie.mCult = 1;
		// ADD EMAIL
		Ma.Em.SendEmailCultMovie(theMovie.mName);
		if(Ma.DebugMode)Debug.Log("SET CULT for movie ->"+theMovie.mName);
	}
	
	/// <summary>
	/// Maps production types 1 to 6 to localized labels, using a separate label set when the
	/// production is a prequel or sequel; any other value returns an empty string.
	/// </summary>
	public string GetProductionTypeText(int productionType, bool isPreSequel) {
		
		if(isPreSequel) {
			if(productionType == 1)return Ma.Gts.TheTxt[571,Ma.Gc.Lang];
			else if(productionType == 2)return Ma.Gts.TheTxt[573,Ma.Gc.Lang];
			else if(productionType == 3)return Ma.Gts.TheTxt[569,Ma.Gc.Lang];
			else if(productionType == 4)return Ma.Gts.TheTxt[574,Ma.Gc.Lang];
			else if(productionType == 5)return Ma.Gts.TheTxt[570,Ma.Gc.Lang];
			else if(productionType == 6)return Ma.Gts.TheTxt[572,Ma.Gc.Lang];
		}
		else {
			if(productionType == 1)return Ma.Gts.TheTxt[113,Ma.Gc.Lang];
			else if(productionType == 2)return Ma.Gts.TheTxt[115,Ma.Gc.Lang];
			else if(productionType == 3)return Ma.Gts.TheTxt[117,Ma.Gc.Lang];
			else if(productionType == 4)return Ma.Gts.TheTxt[119,Ma.Gc.Lang];
			else if(productionType == 5)return Ma.Gts.TheTxt[473,Ma.Gc.Lang];
			else if(productionType == 6)return Ma.Gts.TheTxt[475,Ma.Gc.Lang];
		}
		return string.Empty;
	}

	/// <summary>
	/// Turns a finished script into a movie and files the new id in the hero's pMovies. The movie's
	/// owner and creator id are taken from the script's sOwner. Returns without change when the
	/// script slot is null.
	/// </summary>
	public void createMovie(int idScript) {
		
		Script theScript = Ma.Gc.Scripts[idScript];
		if(theScript==null)return;

		int i;
		
		// SEARCH THE FIRST AVAILABLE POSITION
		int theIndex = 0;
		// The search starts at 1, so slot 0 is never chosen. A new slot is added at the list end
		// when no null slot is found up to 10000.
		for(i=1;i<=10000&&i<Ma.Gc.Movies.Count;i++) {
			if(Ma.Gc.Movies[i] == null) {
				theIndex = i;
				break;
			}
		}
		// theIndex still 0 means no free slot was found, so a null placeholder is appended and its
		// index is used, keeping the later assignment in range.
		if(theIndex==0) {
			theIndex = Ma.Gc.Movies.Count;
			Ma.Gc.Movies.Add(null);
		}
		
		Movie newMovie = new Movie();
		newMovie.mId = theIndex;
		newMovie.mName = theScript.sName;
		// Scripts with an empty original title reuse the display title.
		if(theScript.sNameOriginal == string.Empty) {
			newMovie.mNameOriginal = theScript.sName;
		}
		else {
			newMovie.mNameOriginal = theScript.sNameOriginal;
		}
		newMovie.mProductionValues = theScript.sProductionValues;
		newMovie.mArgument = string.Empty;
		// The current real-world year is stored, and CalcCost turns the year into part of the
		// price.
		newMovie.mYear = DateTime.Now.Year.ToString();
		newMovie.mGenre = theScript.sGenre;

		// Script types 0 to 5 become production types 1 to 6, the range that GetProductionTypeText
		// expects.
		newMovie.mProductionType = theScript.sProductionType + 1;
		// Script types 0, 4 and 5 become series (mType 2) with 10, 5 and 15 episodes, starting at
		// episode 1. Types 1 and 2 become one- and two-block films, and any other type becomes a
		// three-block film.
		if(theScript.sProductionType == 0) {
			newMovie.mType = 2;
			newMovie.mEpisodes = 10;
			newMovie.mEpisodeAct = 1;
			newMovie.mBlocks = 1;
		}
		else if(theScript.sProductionType == 4) {
			newMovie.mType = 2;
			newMovie.mEpisodes = 5;
			newMovie.mEpisodeAct = 1;
			newMovie.mBlocks = 1;
		}
		else if(theScript.sProductionType == 5) {
			newMovie.mType = 2;
			newMovie.mEpisodes = 15;
			newMovie.mEpisodeAct = 1;
			newMovie.mBlocks = 1;
		}
		else {
			newMovie.mType = 1;
			newMovie.mEpisodes = 0;
			newMovie.mEpisodeAct = 0;
			if(theScript.sProductionType == 1)newMovie.mBlocks = 1;
			else if(theScript.sProductionType == 2)newMovie.mBlocks = 2;
			else newMovie.mBlocks = 3;
		}
		newMovie.mRating = theScript.sFinalRating;
		newMovie.mFresh = Ma.Gc.MaxFreshness;
		newMovie.mOwner = theScript.sOwner;
		newMovie.mPirate = 0;
		newMovie.mByplayer = true;
		newMovie.mByplayerId = theScript.sOwner;
		// CalcCost reads mBlocks, mType, mRating, mPirate, mYear and mEpisodes, so it must run
		// after all of them are set above.
		newMovie.mCost = CalcCost(newMovie);

		newMovie.sScriptRating = theScript.sQuality;
		newMovie.sActor1 = theScript.sActor1;
		newMovie.sActor2 = theScript.sActor2;
		newMovie.sRole1 = theScript.sRole1;
		newMovie.sRole2 = theScript.sRole2;
		newMovie.sActor1Rating = theScript.sActor1Rating;
		newMovie.sActor2Rating = theScript.sActor2Rating;
		newMovie.sResourcesRating = theScript.sResourcesRating;
		newMovie.sEra = theScript.sEra;
		
		// NUMERAL OR SEQUEL
		newMovie.mNumeral = theScript.sNumeral;
		newMovie.mPreSequel = theScript.sPreSequel;
		newMovie.mPreSequelMovieId = theScript.sPreSequelMovieId;
		
		// SPECIAL MOVIE?
		newMovie.mSpecial = theScript.sSpecial;

		// Stored before the cult roll, because SetCult looks the movie up again in Ma.Gc.Movies by
		// id.
		Ma.Gc.Movies[theIndex] = newMovie;
		
		// CHECK IF THE SCRIPT HAS BAD RATING VALUES
		if(theScript.sActor1Rating<4&&theScript.sActor2Rating<4) {
			if(theScript.sQuality>7) {
				int result = Ma.HeroScript.GetRandom();
				if(result>=9)
					SetCult(newMovie.mId);
			}
		}
		
		Ma.HeroScript.pMovies.Add(theIndex);
		// Only a new personal best is uploaded. The star count is ceil(10 × rating), so a rating
		// of 7.25 uploads 73.
		if(theScript.sFinalRating>Ma.HeroScript.bestProducedRating) {
			Ma.HeroScript.bestProducedMovie = theIndex;
			Ma.HeroScript.bestProducedRating = theScript.sFinalRating;
			int starsNumber = (int)Mathf.Ceil(10f*theScript.sFinalRating);
			Ma.STEAM.UploadProduced(starsNumber);
			Ma.STEAM.StatMoviesProducedBest(theScript.sFinalRating);
		}

		Ma.STEAM.UnlockAchievement(1);
		// The thresholds are exactly 10, then at least 9, at least 6, and at most 4. A rating
		// strictly between 4 and 6 unlocks none of these four, though achievement 1 is always
		// unlocked.
		if(newMovie.mRating==10f)Ma.STEAM.UnlockAchievement(6);
		else if(newMovie.mRating>=9f)Ma.STEAM.UnlockAchievement(5);
		else if(newMovie.mRating>=6f)Ma.STEAM.UnlockAchievement(4);
		else if(newMovie.mRating<=4f)Ma.STEAM.UnlockAchievement(2);
		
		// Only script type 0 is counted as a TV show for stats, although types 4 and 5 also
		// produce series.
		if(theScript.sProductionType==0)Ma.STEAM.StatProducedTvshow(theScript.sGenre);
		else Ma.STEAM.StatProducedMovie(theScript.sGenre);
	}
	
	/// <summary>
	/// Builds a one-block film from the current event. Its title comes from the event text, and its
	/// argument fills the %EVENT% and %CHANNEL% placeholders of a text template. Rating and cost
	/// start at 0, and the hero owns it. mEventMovie keeps it out of GetPlayerMoviesNum and
	/// getAvailableMovies, and removeEventMovies later releases it.
	/// </summary>
	public void createMovieEvent() {
		int i;
		// SEARCH THE FIRST AVAILABLE POSITION
		int theIndex = 0;
		// Same free-slot search as createMovie: slot 0 is never used, and a slot is appended when
		// none is free.
		for(i=1;i<=10000&&i<Ma.Gc.Movies.Count;i++) {
			if(Ma.Gc.Movies[i] == null) {
				theIndex = i;
				break;
			}
		}
		if(theIndex==0) {
			theIndex = Ma.Gc.Movies.Count;
			Ma.Gc.Movies.Add(null);
		}
		
		Movie newMovie = new Movie();
		newMovie.mId = theIndex;
		newMovie.mName = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId,0,Ma.Gc.Lang];
		string movieArgument = Ma.Gts.TheTxt[344,Ma.Gc.Lang].Replace("%EVENT%",Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId,0,Ma.Gc.Lang]);
		movieArgument = movieArgument.Replace("%CHANNEL%",Ma.HeroScript.pChannelName);
		newMovie.mArgument = movieArgument;
		newMovie.mYear = DateTime.Now.Year.ToString();
		newMovie.mGenre = Ma.Gc.ActEvent.eGenre;
		newMovie.mEventMovie = true;
		newMovie.mType = 1;
		newMovie.mEpisodes = 0;
		newMovie.mEpisodeAct = 0;
		newMovie.mBlocks = 1;
		
		newMovie.mRating = 0f;
		newMovie.mFresh = Ma.Gc.MaxFreshness;
		newMovie.mOwner = Ma.HeroScript.pInt;
		newMovie.mPirate = 0;
		newMovie.mByplayer = true;
		newMovie.mCost = 0;
		
		Ma.Gc.Movies[theIndex] = newMovie;
		
		Ma.HeroScript.pMovies.Add(theIndex);
		if(Ma.DebugMode)Debug.Log(newMovie.mName +" movie inserted at "+theIndex);
	}
	
	/// <summary>
	/// Grants the hero a movie without payment. The capacity check counts every pMovies entry,
	/// event movies included, while buyMovie counts through GetPlayerMoviesNum, which skips them.
	/// The movie's current owner is not checked.
	/// </summary>
	public void buyMovieFree(int bMovie) {
		if(Ma.HeroScript.pMovies.Count>=Ma.Gc.MaxPlayerMovies+Ma.HeroScript.GetAdjustMaxMovies())return;
		
		Ma.HeroScript.pMovies.Add(bMovie);
		Ma.Gc.Movies[bMovie].mOwner = Ma.HeroScript.pInt;
	}
	
	/// <summary>
	/// Return codes: 0 bought, 1 missing or already owned, 2 not enough money, 3 no free space. Any
	/// player index that matches neither the hero nor NPC1 is treated as NPC2.
	/// </summary>
	public int buyMovie(int bPlayer, int bMovie) {
		// RETURN CODE FOR THE MOVIE
		int retCode = 0;
		int thecost = 0;
		
		Player tempPlayer;
		if(bPlayer==Ma.HeroScript.pInt)tempPlayer = Ma.HeroScript;
		else if(bPlayer==Ma.NPC1Script.pInt)tempPlayer = Ma.NPC1Script;
		else tempPlayer = Ma.NPC2Script;

		if(Ma.DebugMode)Debug.Log("*** Player ["+bPlayer+"] wants to buy movie ["+bMovie+"]");
		
		if(Ma.Gc.Movies[bMovie] != null) {
			
			// CHECK IF THE MOVIE HAS A OWNER
			if(Ma.Gc.Movies[bMovie].mOwner==-1) {
				thecost = Ma.Gc.Movies[bMovie].mCost;
				// CHECK HOW MANY MOVIES HAVE ABLES TO BUY 
				if(Ma.Mo.GetPlayerMoviesNum(bPlayer,true)+Ma.Mo.GetPlayerMoviesNum(bPlayer,false) >= (Ma.Gc.MaxPlayerMovies+tempPlayer.GetAdjustMaxMovies())) {
					if(tempPlayer.isHuman)Ma.La.NoSizeMovies();
					if(Ma.DebugMode)Debug.Log("*Player ["+bPlayer+"] have all movies spaces filled");
					return 3;
				}
				
				if(Ma.DebugMode)Debug.Log("*Player ["+bPlayer+"] - money ["+tempPlayer.pMoney+"] - cost ["+thecost+"]");
				// CHECK IF THE PLAYER HAVE ENOUGH MONEY
				if(tempPlayer.modifyMoney(-thecost, false)) {
					tempPlayer.pMovies.Add(bMovie);
					Ma.Gc.Movies[bMovie].mOwner = bPlayer;
					if(Ma.DebugMode)Debug.Log("+ SUCCESS + Player ["+bPlayer+"] bought movie ["+bMovie+"]");
					
					if(tempPlayer==Ma.HeroScript) {
						// Only the hero gets a ledger entry (movement type 0) and a log message,
						// with the title cut to 16 characters.
						Ma.Gr.InsertMovement(bPlayer,Ma.Gt.tDay,0,thecost);
						// PRINT TEXT ON THE MESSAGEBOX
						string logtext = Ma.Gts.TheCombatlogTxt[2,Ma.Gc.Lang].Replace("%MOVIE%",Ma.CutTxt(Ma.Gc.Movies[bMovie].mName,16));
						logtext = logtext.Replace("%GOLD%",Ma.FormatGold(thecost));
						Ma.GL.SetText(logtext);
						
						// STEAM
						Ma.STEAM.StatMovieBuy();
					}
				}
				else {
					if(Ma.DebugMode)Debug.Log("- ERROR - Cant buy movie ["+bMovie+"] not enough money. Movie cost ["+thecost+"]");
					retCode = 2;
				}
			}
			else {
				if(Ma.DebugMode)Debug.Log("- ERROR - Cant buy movie ["+bMovie+"] actually owned by ["+Ma.Gc.Movies[bMovie].mOwner+"]");
				retCode = 1;
			}
		}
		else {
			if(Ma.DebugMode)Debug.Log("- ERROR - Cant buy movie ["+bMovie+"] does not exists");
			retCode = 1;
		}
		
		// IF THE CODE IS >0 RETURN BACK
		if(retCode>0)return retCode;
		
		// TELL THE LISTS SCRIPT TO REFRESH MONEY
		if(tempPlayer==Ma.HeroScript)Ma.La.RefreshMoney();

		// Reached only on success, after the hero's money display has been refreshed.
		return 0;
	}
	
	/// <summary>
	/// Credits the resale value (zero when piracyPenalty is set) and drops the id from the seller's
	/// list. It then clears the movie from the schedule through Ma.Au.cleanMovie, and ResetMovie
	/// puts it back on the market. A movie the player does not own is only logged, though the
	/// hero's money display is still refreshed.
	/// </summary>
	public void sellMovie(int bPlayer, int bMovie, bool piracyPenalty) {
		// FROM MARKETCHANNELS
		int thevalue = 0;
		
		Player tempPlayer;
		if(bPlayer==Ma.HeroScript.pInt)tempPlayer = Ma.HeroScript;
		else if(bPlayer==Ma.NPC1Script.pInt)tempPlayer = Ma.NPC1Script;
		else tempPlayer = Ma.NPC2Script;
		
		// This log reads the movie before the ownership check, so bMovie must index a non-null
		// slot.
		if(Ma.DebugMode)Debug.Log("*** Player ["+bPlayer+"] wants to sell movie ["+bMovie+"] byPlayer["+Ma.Gc.Movies[bMovie].mByplayer+"]");
		
		// CHECK IF THE PLAYER OWNS THE MOVIE
		if(hasMovie(bPlayer,bMovie)) {
			// FROM MARKETCHANNELS
			thevalue = calcResell(bMovie);
			// Piracy seizures reuse this path with no payout.
			if(piracyPenalty)thevalue = 0;
			if(Ma.DebugMode)Debug.Log("*Player ["+bPlayer+"] - money ["+tempPlayer.pMoney+"] - cost ["+thevalue+"]");
			tempPlayer.modifyMoney(thevalue, false);
			// REMOVE THE MOVIE FROM THE PLAYER LIST
			tempPlayer.pMovies.RemoveAt(tempPlayer.pMovies.IndexOf(bMovie));
			
			if(tempPlayer==Ma.HeroScript) {
				// Movement type 1 records a sale; the message text follows the same pattern as
				// buying.
				Ma.Gr.InsertMovement(bPlayer,Ma.Gt.tDay,1,thevalue);
				string logtext = Ma.Gts.TheCombatlogTxt[3,Ma.Gc.Lang].Replace("%MOVIE%",Ma.CutTxt(Ma.Gc.Movies[bMovie].mName,16));
				logtext = logtext.Replace("%GOLD%",Ma.FormatGold(thevalue));
				Ma.GL.SetText(logtext);
			}

			// MOVIE IS NO LONGER IN THE CHANNEL
			Ma.Au.cleanMovie(Ma.Gc.Movies[bMovie].mId);

			// RESET THE MOVIE TO DEFAULT STATE
			ResetMovie(Ma.Gc.Movies[bMovie].mId);
			
			
			// ResetMovie changes only the owner and episode counter, so the creator fields read
			// here and below still hold their values.
			if(Ma.DebugMode)Debug.Log("+ SUCCESS + Player ["+bPlayer+"] sold movie ["+bMovie+"] byPlayer["+Ma.Gc.Movies[bMovie].mByplayer+"]");
			
			if(tempPlayer==Ma.HeroScript) {
				// CHECK IF WE HAVE SOLD A MOVIE CREATED BY THE PLAYER, AND RECEIVE MONEY
				if(Ma.Gc.Movies[bMovie].mByplayer && Ma.Gc.Movies[bMovie].mByplayerId == bPlayer) {
					// Achievement 7 needs the hero to sell a movie the hero produced; achievement
					// 8 additionally needs a sale worth more than 100000.
					Ma.STEAM.UnlockAchievement(7);
					if(thevalue>100000)Ma.STEAM.UnlockAchievement(8);
				}
				
				// STEAM
				Ma.STEAM.StatMovieSell();
			}
		}
		else {
			if(Ma.DebugMode)Debug.Log("- ERROR - Cant sell movie ["+bMovie+"], doesnt belong to the player ["+bPlayer+"]");
		}
		
		if(tempPlayer==Ma.HeroScript)Ma.La.RefreshMoney();
	}
	
	/// <summary>
	/// Checks only the hero. A pirate movie on air is checked once, in the minute stored in
	/// mPirateCheck; the check is disarmed afterwards by setting mPirateCheck to 0, whatever the
	/// outcome.
	/// </summary>
	public void CheckPirate() {

		int playerId = Ma.HeroScript.pInt;
		// CHECK OUR PLAYER IF WE ARE CHECKED FOR PIRATING THE MOVIE
		if(Ma.Au.dayBlock[1,playerId,Ma.Gc.ActBlock].bMovie>-1) {
			int random, random2;
			// CHECK ONLY WHEN THE MOVIE IS PIRATE AND THE MINUTES ARE THE CORRECT
			Movie theMovie = Ma.Gc.Movies[Ma.Au.dayBlock[1,playerId,Ma.Gc.ActBlock].bMovie];

			// An mPirateCheck of 0 means no check is pending.
			if(theMovie.mPirate == 1 && theMovie.mPirateCheck>0 && theMovie.mPirateCheck == Ma.Gt.tMinutes) {

				// CHECK IF WE HAVE TO FAIL OR NOT ->> <<--
				random = Ma.HeroScript.GetRandom();
				if(random==10)random=0;

				random *= 10;

				random2 = Ma.HeroScript.GetRandom();
				if(random2==10)random2=0;

				// The player is caught when the number is at most PirateFail minus the
				// production-company bonus. With PirateFail 30 and a bonus of 10, rolls 0 to 20
				// are caught.
				random += random2;

				// CAUGHT IF THE RANDOM NUMBER IS NOT HIGHER THAN PIRATEFAIL
				if(random<=Ma.Gc.PirateFail - Ma.Wo.GetBonusPirateMovie(Ma.HeroScript.pInt)) {
					// Every block the movie spans, starting with the current one, is flagged as
					// failed and has its audience zeroed.
					for(int thebl = Ma.Gc.ActBlock;thebl<Ma.Gc.ActBlock+Ma.Gc.Movies[Ma.Au.dayBlock[1,playerId,Ma.Gc.ActBlock].bMovie].mBlocks;thebl++) {
						Ma.Au.dayBlock[1,playerId,thebl].bPirateFail = true;
						Ma.Au.dayBlock[1,playerId,thebl].bAudienceNum = 0;
						Ma.Au.dayBlock[1,playerId,thebl].bAudiencePer = 0;
					}

					// PUNISH THE PLAYER -- TAKE MONEY
					int punishMoney = Ma.Gc.PiratePenalty-Mathf.CeilToInt(Ma.Gc.PiratePenalty*0.01f*Ma.Wo.GetBonusPiratePenaltyReduction(Ma.HeroScript.pInt));
					
					// The penalty is PiratePenalty minus a rounded-up percentage reduction, so
					// 50000 with a 25 percent reduction costs 37500. When the reduction leaves
					// nothing to pay, this whole block is skipped and the movie stays with the
					// hero.
					if(punishMoney>0) {
						Ma.HeroScript.modifyMoney(-punishMoney,true);
						// PRINT TEXT ON THE MESSAGEBOX
						string logtext = Ma.Gts.TheCombatlogTxt[7,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(punishMoney));
						Ma.GL.SetText(logtext);
						
						// AND A MOVEMENT
						Ma.Gr.InsertMovement(Ma.HeroScript.pInt,Ma.Gt.tDay,17,punishMoney);
						
						Ma.Em.SendEmailPirate(theMovie.mName, punishMoney);
						
						// SELL THE MOVIE
						sellMovie(playerId,theMovie.mId, true);
						
						// RESET VISUALS OF THE CHANNEL SO THERE IS NO IMAGE
						Ma.TvPicture.ResetChannel(true);
						
						// PLAY POLICE SOUND
						Ma.Sounds.Police();
						
						// RESET THE MOVIE VALUES
						ResetMovie(theMovie.mId);
						
						// REFRESH PARRILLACH IF IT IS NEEDED
						if(Ma.Pa.gameObject.activeSelf) {
							// DAYACT IS THE PARRILLACH ROW WE HAVE TO REFRESH
							Ma.Pa.FillParrilla(Ma.Pa.dayAct,true);
						}
						
						// Achievement 36 is for being caught; achievement 35 below is for escaping
						// the check.
						Ma.STEAM.UnlockAchievement(36);
					}
				}
				else {
					Ma.STEAM.UnlockAchievement(35);
				}
				// DESACTIVATE THE CHECK
				theMovie.mPirateCheck = 0;
			}
		}
	}
	
	/// <summary>
	/// Returns the movie to the market and rewinds a series to episode 1. Freshness, cost and flags
	/// are left as they are.
	/// </summary>
	private void ResetMovie(int bMovie) {
		Movie theMovie = Ma.Gc.Movies[bMovie];
		// PUT THE MOVIE FREE FOR SALE AGAI
		theMovie.mOwner = -1;
		// RESET EPISODES
		if(theMovie.mEpisodes>0) {
			theMovie.mEpisodeAct = 1;
		}
	}
	
	/// <summary>
	/// The rating is the reporter's score for the event genre × the chosen option's bonus × the
	/// hour bonus, rounded up to one decimal and clamped to 0–10. Only blocks 5 to 9 use eHourBonus
	/// (entries 0 to 4); other blocks use 1. For example, 6 × 1.2 × 0.9 = 6.48, which becomes
	/// ceil(64.8)/10 = 6.5. The parameter hides the field of the same name.
	/// </summary>
	public void SetRatingEvent(int theId) {
		float result = 0f;
		float aux = 0f;
		float hour = 0f;
		float extra = 0f;
		
		// GET THE REPORTER CATEGORY FOR THE ASSIGNED GENRE
		
		result = Ma.Gc.Reporters[Ma.Gc.ActEvent.ReporterAssigned].wCat[Ma.Gc.ActEvent.eGenre];
		
		if(Ma.DebugMode)Debug.Log ("\nFOR THE EVENT WITH GENRE ["+Ma.Gc.ActEvent.eGenre+"] THE REPORTER ["+Ma.Gc.ActEvent.ReporterAssigned+"] HAVE A SCORE OF ["+result+"]");

		
		// GET THE POINTS FOR THE OPTION SELECTED
		aux = Ma.Gc.Events[Ma.Gc.ActEvent.eId].eOpBonus[Ma.Gc.ActEvent.OptionSelected];
		
		if(Ma.DebugMode)Debug.Log("THE OPTION SELECTED ["+Ma.Gc.ActEvent.OptionSelected+"] GIVES ["+(aux)+"] POINTS");
		
		// GET THE POINTS FOR THE CURRENT HOUR (IF THE EVENT IS OUT OF HOURS RANGE, USE MULTIPLIER 1)
		if(Ma.Gc.ActBlock<5 || Ma.Gc.ActBlock>9) {
			hour = 1f;
		}
		else {
			hour = Ma.Gc.Events[Ma.Gc.ActEvent.eId].eHourBonus[Ma.Gc.ActBlock-5];
		}
		
		if(Ma.DebugMode)Debug.Log("FOR THE BLOCK ["+Ma.Gc.ActBlock+"] THE POINTS ARE ["+hour+"]");
		
		// CALCULATE THE FINAL VALUE
		float theRating = result*aux*hour+extra;
		theRating = Mathf.Ceil(theRating*10f)*0.1f;
		
		if(Ma.DebugMode)Debug.Log("EVENT RATING ["+theRating+"]");
		
		// CHECK THAT THE RATING IS BETWEEN 0 and 10
		if(theRating>10f)theRating=10f;
		else if(theRating<0f)theRating=0f;
		
		Ma.Gc.Movies[theId].mRating = theRating;
	}
	
	/// <summary>
	/// Price = blocks term × rating term × pirate factor + year term + cult surcharge, then
	/// adjusted for series length. Worked example: a 2-block film from 1985 with rating 6 gives 2 ×
	/// (2.0 × 2200 × 6) + 1700 = 54500. A pirate copy halves the first term, and cult adds 2000.
	/// mYear must parse as an integer.
	/// </summary>
	public int CalcCost(Movie theMovie) {
		// Films count their blocks (1 to 3); series add 3, so a one-block series counts 4.
		int costBlock = theMovie.mBlocks + (theMovie.mType-1)*3;
		float ratingRound = theMovie.mRating / 3f;
		// USE A BASE VALUE IN ORDER TO CAUSE A MORE EPIC RATING DROP
		ratingRound = Mathf.Round(ratingRound*10)/10;
		float ratingPoints = ratingRound * 2200f * theMovie.mRating;
		
		// CHECK IF PIRATE
		float pirate = 1f-theMovie.mPirate*0.5f;
		
		// INTERVALS: actual year - 1900 * 20
		int priceYear = (int.Parse(theMovie.mYear)-1900)*20;

		int priceSpecial;
		if(theMovie.mCult == 1) {
			priceSpecial = 2000;
		}
		else {
			priceSpecial = 0;
		}
		
		// FINAL CALCULATION
		int startCost = Mathf.RoundToInt(costBlock*ratingPoints*pirate+priceYear+priceSpecial);
		
		// MODIFY COST IF TVSHOW
		if(theMovie.mType==2) {
			// TV MOVIE WITH SEASON
			if(theMovie.mEpisodes==5) { // MINISERIES
				// Five-episode series cost 75 percent, rounded up; fifteen-episode series cost 140
				// percent; ten-episode series stay unchanged.
				startCost = Mathf.CeilToInt(startCost*0.75f);
			}
			else if(theMovie.mEpisodes==15) { // WEEKLY TVSERIES
				startCost = Mathf.CeilToInt(startCost*1.4f);
			}
		}

		return startCost;
	}
	
	/// <summary>
	/// Resale keeps 75 percent of mCost minus another 0.5 percent per point of missing freshness,
	/// rounded down. For example, cost 54500 at freshness 80 of 100 gives 54500 − 54500 × 0.35 =
	/// 35425.
	/// </summary>
	public int calcResell(int bMovie) {
		Movie theMovie = Ma.Gc.Movies[bMovie];
		// THE RETURN VALUE BASED IN THE ORIGINAL VALUE
		int cost = theMovie.mCost;
		int value = (int)Mathf.Floor(cost - cost*(0.25f+0.005f*(Ma.Gc.MaxFreshness-theMovie.mFresh)));

		return value;
	}
	
	/// <summary>
	/// Uses the same two-digit roll as CheckPirate. The hero escapes only when the roll is strictly
	/// below the pirate bonus (truncated to an integer), so a bonus of 0 always means a fine. Type
	/// 0 fines 100000 and type 1 fines 250000, each reduced by the penalty-reduction percentage;
	/// any other type returns without a fine.
	/// </summary>
	public void AdultPenalty(int type, Movie theMovie) {
		int modifiedRandom = (int)Ma.Wo.GetBonusPirateMovie(Ma.HeroScript.pInt);
		int random;
		int random2;
		bool hasPenalty = true;

		// CHECK IF WE HAVE TO FAIL OR NOT ->> <<--
		random = Ma.HeroScript.GetRandom();
		if(random==10)random=0;
		
		random *= 10;
		
		random2 = Ma.HeroScript.GetRandom();
		if(random2==10)random2=0;
		
		random += random2;
		
		if(Ma.DebugMode)Debug.Log("CHECK PENALTY ->"+random+"<"+modifiedRandom);
		
		// ONLY WIN IF THE RANDOM NUMBER IS LOWER THAN PIRATEFAIL
		if(random<modifiedRandom)hasPenalty=false;
		
		if(hasPenalty) {
			int punishMoney;
			if(type==0) {
				punishMoney = 100000; // PEGI 16
			}
			else if(type==1) {
				punishMoney = 250000; // PEGI 18
			}
			else {
				return;
			}
			
			// REDUCE THE MONEY FROM THE PENALTY
			punishMoney-=Mathf.CeilToInt(0.01f*Ma.Wo.GetBonusPiratePenaltyReduction(Ma.HeroScript.pInt)*punishMoney);

			// TAKE MONEY
			if(punishMoney>0) {
				// Each type has its own log text; the money, ledger entry, email and sound below
				// are shared.
				if(type==0) {
					string logtext = Ma.Gts.TheCombatlogTxt[28,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(punishMoney));
					// PRINT TEXT ON THE MESSAGEBOX
					Ma.GL.SetText(logtext);
				}
				else if(type==1) {
					string logtext = Ma.Gts.TheCombatlogTxt[29,Ma.Gc.Lang].Replace("%GOLD%",Ma.FormatGold(punishMoney));
					// PRINT TEXT ON THE MESSAGEBOX
					Ma.GL.SetText(logtext);
				}
				
				Ma.HeroScript.modifyMoney(-punishMoney,true);

				// AND A MOVEMENT
				Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 17, punishMoney);
				
				// SEND AN EMAIL TO NOTIFY THE REQUEST
				Ma.Em.SendEmailAdult(type, theMovie.mName, punishMoney);
				
				// PLAY POLICE SOUND
				Ma.Sounds.Police();
			}
		}
	}
	
	/// <summary>
	/// Adds freshness to every catalogue movie and caps it at MaxFreshness. Films gain the
	/// freshPlayer amount and series the freshOthers amount, and movies the hero owns get the
	/// production-company bonus on top. Defaults are 4 and 8, or 8 and 14 at difficulty 0.
	/// </summary>
	public void updateFresh() {
		int i,c;
		int freshPlayer = 4;
		int freshOthers = 8;

		// CHECK IF IN THE CUSTOM OPTIONS THE GAME IS SET TO A DIFFERENT MOVIE FRESHNESS
		if(Ma.Gc.CustomMode) {
			// Custom options in order: option 27 gives 100 and 100, option 28 gives 16 and 25,
			// option 29 keeps the defaults (or 8 and 14 at difficulty 0), and none of them set
			// gives 2 and 4.
			if(Ma.Gc.CustomOptions[27] == 1) { // NO NEED TO KEEP MOVIES NEW
				freshPlayer = 100;
				freshOthers = 100;
			}
			else if(Ma.Gc.CustomOptions[28] == 1) { // MOVIES REFRESH VERY FAST
				freshPlayer = 16;
				freshOthers = 25;
			}
			else if(Ma.Gc.CustomOptions[29] == 1) { // MOVIES REFRESH NORMALLY
				if(Ma.Gc.GameDificulty==0) {
					freshPlayer = 8;
					freshOthers = 14;
				}
			}
			else {
				freshPlayer = 2;
				freshOthers = 4;
			}
		}
		else {
			if(Ma.Gc.GameDificulty==0) {
				freshPlayer = 8;
				freshOthers = 14;
			}
		}
		// ADD MODIFIERS FOR PRODUCTION COMPANY
		int finalFreshPlayer = freshPlayer + Mathf.CeilToInt((freshPlayer*0.01f*Ma.Wo.GetBonusFreshness(Ma.HeroScript.pInt)));
		int finalFreshOthers = freshOthers + Mathf.CeilToInt((freshOthers*0.01f*Ma.Wo.GetBonusFreshness(Ma.HeroScript.pInt)));
		
		// UPDATE MOVIE FRESNESS
		for(i=0,c=Ma.Gc.Movies.Count;i<c;i++) {
			Movie theMovie = Ma.Gc.Movies[i];
			if(theMovie != null) {
				if(theMovie.mType==1) {
					if(theMovie.mOwner==Ma.HeroScript.pInt)theMovie.mFresh+=finalFreshPlayer;
					else theMovie.mFresh+=freshPlayer;
				}
				else {
					if(theMovie.mOwner==Ma.HeroScript.pInt)theMovie.mFresh+=finalFreshOthers;
					else theMovie.mFresh+=freshOthers;
				}
				if(theMovie.mFresh>Ma.Gc.MaxFreshness)theMovie.mFresh=Ma.Gc.MaxFreshness;
			}
		}
	}
	
	/// <summary>
	/// Counts a player's movies, skipping event movies. isPirate true counts those with mSpecial 2
	/// or mPirate 1, and false counts the rest, so the two calls add up to all non-event holdings.
	/// </summary>
	public int GetPlayerMoviesNum(int playerId, bool isPirate) {
		int i;
		int total = 0;
		
		for(i=0;i<Ma.Gc.Players[playerId].pMovies.Count;i++) {
			Movie theMovie = Ma.Gc.Movies[Ma.Gc.Players[playerId].pMovies[i]];
			if(!theMovie.mEventMovie) {
				if(theMovie.mSpecial==2 || theMovie.mPirate==1) {
					if(isPirate)total++;
				}
				else if(!isPirate)total++;
			}
		}
		return total;
	}
	
	/// <summary>
	/// Returns the ids, in ascending order, of unowned non-event movies at full freshness that fit
	/// typeMovies. Type 0 gives regular market movies inside the rating bounds. Type 2 gives only
	/// mSpecial 2 movies, and only to humans. Type 1 gives pirate movies with no rating limit.
	/// </summary>
	public int[] getAvailableMovies(int typeMovies, Player playerScript) {
		int i;
		int c = Ma.Gc.Movies.Count;
		int internalIndex = 0;

		// THIS FUNCTION WILL FILL THE RETURN ARRAY WITH THE INDEXES OF THE MOVIES WITH NO OWNER
		int [] returnArray = new int[c];

		// GET THE RATING BOUNDS OF THE MOVIES BASED ON THE DIFFICULTY
		internalIndex = 0;
		
		// CHECK IF THE PLAYER HAS UPGRADES
		int movieStatus = 0;
		// The highest owned upgrade among 9 to 12 decides the status, from 1 to 4, and no upgrade
		// leaves it at 0.
		if(playerScript.pUpgrades[12]) {
			movieStatus = 4;
		}
		else if(playerScript.pUpgrades[11]) {
			movieStatus = 3;
		}
		else if(playerScript.pUpgrades[10]) {
			movieStatus = 2;
		}
		else if(playerScript.pUpgrades[9]) {
			movieStatus = 1;
		}

		// 0 -> EASY, 1-> NORMAL, 2-> HARD
		// CALCULATE PLAYER VALUES
		float playerMinimal = Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,movieStatus,0];
		float playerMaximum = Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,movieStatus,1];

		// CALCULATE COMP
		float compMinimal = Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,movieStatus,2];
		float compMaximum = Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty,movieStatus,3];

		if(Ma.DebugMode)Debug.Log("DIFFICULTY ->"+Ma.Gc.GameDificulty+" | movieStatus ->"+movieStatus);

		if(playerScript.isHuman) {
			if(Ma.DebugMode)Debug.Log("[PLAYER] Getting movies from 0 to "+c+" || BOUNDS -> "+playerMinimal +" -> "+ playerMaximum);
		}
		else {
			if(Ma.DebugMode)Debug.Log("[COMP] Getting movies from 0 to "+c+" || BOUNDS -> "+compMinimal +" -> "+ compMaximum);
		}
		
		for(i=0;i<c;i++) {
			Movie theMovie = Ma.Gc.Movies[i];
			if(theMovie != null) {
				bool bypass = false;
				// CHECK IF THE MOVIE IS FREE AND IF THE MOVIE RATING IS IN THE ACCEPTED BOUNDS
				if(theMovie.mOwner == -1 && theMovie.mFresh == Ma.Gc.MaxFreshness && !theMovie.mEventMovie) {
					if(typeMovies==0 || typeMovies==2) {
						if(playerScript.isHuman) {
							if(theMovie.mRating >= playerMinimal && theMovie.mRating <= playerMaximum) {
								bypass = true;
							}
						}
						else {
							if(theMovie.mRating >= compMinimal && theMovie.mRating <= compMaximum) {
								bypass = true;
							}
						}
						// INITIAL FILTER OUT OF MOVIES THAT THE PLAYER DONT WANT
						if(bypass) {
							// ELIMINATE SPECIAL MOVIES
							if(theMovie.mSpecial == 2) {
								// SPECIAL MOVIES ARE ONLY FOR HUMANS ASKING FOR THEM
								if(typeMovies==0 || !playerScript.isHuman)
									bypass = false;
							}
							// ONLY SPECIAL MOVIES WHEN THEY ARE ASKED FOR
							if(theMovie.mSpecial != 2 && typeMovies==2) {
								// Outside type 2, special movies are already dropped above, so
								// after this step type 2 keeps only special movies.
								bypass = false;
							}
							// ELIMINATE PIRATE MOVIES FOR PLAYERS
							if(theMovie.mPirate == 1) {
								// Pirate movies never enter types 0 or 2, even when they fall
								// within the rating bounds.
								bypass = false;
							}
						}
					}
					else if(typeMovies==1) {
						// The pirate list ignores the rating bounds and the special flag.
						if(theMovie.mPirate==1) {
							bypass = true;
						}
					}
				}
				if(bypass) {
					returnArray[internalIndex] = i;
					internalIndex++;
				}
			}
		}

		// NEW CODE TO CREATE A FIXED ARRAY WITH 0 -> TOTAL
		int[] returnArrayFixed = new int[internalIndex];
		// NOW FIX THE RETURN ARRAY WITH ONLY INTERNALINDEX OF THE MOVIES TO AVOID ISSUES
		for(i=0;i<internalIndex;i++) {
			// Copies the filled prefix into an array of exact length, so callers can use its
			// Length as the number of results.
			returnArrayFixed[i] = returnArray[i];
		}
		
		if(Ma.DebugMode)Debug.Log("END getavailablemovies with index ->"+internalIndex);
		return returnArrayFixed;
	}
	
	/// <summary>
	/// Five 20 percent bands, plus a band for full freshness. With MaxFreshness 100, freshness 55
	/// falls below 60 and gives "parrillaFreshness2", while 100 or more gives "parrillaFreshness5".
	/// </summary>
	public string getSpriteFreshness(int fresh) {
		int spritevalue;
		if(fresh<Ma.Gc.MaxFreshness*0.2f){
			spritevalue = 0;
		}
		else if(fresh<Ma.Gc.MaxFreshness*0.4f){
			spritevalue = 1;
		}
		else if(fresh<Ma.Gc.MaxFreshness*0.6f){
			spritevalue = 2;
		}
		else if(fresh<Ma.Gc.MaxFreshness*0.8f){
			spritevalue = 3;
		}
		else if(fresh<Ma.Gc.MaxFreshness){
			spritevalue = 4;
		}
		else {
			spritevalue = 5;
		}
		return "parrillaFreshness"+spritevalue;
	}
	
	/// <summary>
	/// Uses the same banding against an explicit maximum and returns ColFreshness entries 0 to 5.
	/// </summary>
	public Color32 getColorFreshness(float fresh, float maxValue) {
		if(fresh<maxValue*0.2f){
			return Ma.Gc.ColFreshness[0];
		}
		else if(fresh<maxValue*0.4f){
			return Ma.Gc.ColFreshness[1];
		}
		else if(fresh<maxValue*0.6f){
			return Ma.Gc.ColFreshness[2];
		}
		else if(fresh<maxValue*0.8f){
			return Ma.Gc.ColFreshness[3];
		}
		else if(fresh<maxValue){
			return Ma.Gc.ColFreshness[4];
		}
		return Ma.Gc.ColFreshness[5];
	}

	/// <summary>
	/// Parses the base resource into a node tree and walks it from the root; it relies on
	/// initMovies having cleared the list and reset theId.
	/// </summary>
	public void getMovies() {
		XMLReader xmlreader = new XMLReader();
		XMLNode rootNode = xmlreader.read(GameAsset.text);
		if(Ma.DebugMode)Debug.Log("[MOVIES] ** INSERTING MOVIES **");
		parseXML(rootNode,0);
		
		// LOAD ADDON MOVIES
		Ma.Mods.GenerateAddonMoviesXML();
	}

	/// <summary>
	/// Turns every quote-then-bracket into a self-closing tag ending, escapes an ampersand that has
	/// spaces on both sides, and drops all text up to and including the first comment terminator.
	/// For example, "&lt;!-- a --&gt;&lt;Movies&gt;" becomes "&lt;Movies&gt;".
	/// </summary>
	public string CleanXML(string xmlString) {
		// IDENTIFY ISSUES WITH THE XML
		xmlString = xmlString.Replace("\">","\"/>");
		xmlString = xmlString.Replace(" & "," &amp; ");

		// REMOVE COMMENTS
		if(xmlString.IndexOf("-->")>-1) {
			xmlString = xmlString.Substring(xmlString.IndexOf("-->")+3);
		}


		return xmlString;
	}

	/// <summary>
	/// Reads addonFolder/ModFileMovies when it exists. Each Movie element's children name a field
	/// and carry it in their "value" attribute. NormalizeMovies runs afterwards whether or not the
	/// file exists.
	/// </summary>
	public void getMoviesAddon(string addonFolder) {
		string moviePath = addonFolder+"/"+Ma.Mods.ModFileMovies;
		
		if(File.Exists(moviePath)){
			string xmlString = File.ReadAllText(moviePath);
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml fetches no external resources.
			xmlDoc.XmlResolver = null;

			// CLEAN THE XML
			xmlString = CleanXML(xmlString);

			xmlDoc.LoadXml(xmlString);
			XmlNodeList elemList = xmlDoc.GetElementsByTagName("Movie");
			string value = string.Empty;
			
			for (int i = 0; i < elemList.Count; i++){
				foreach(XmlNode attrib in elemList[i]) {
					// Each child element must carry a value attribute.
					value = attrib.Attributes["value"].Value;
					switch(attrib.Name)
					{
						case "Id":
							// A non-empty Id edits the existing movie with that id. An id past the
							// end of the list, or pointing at an empty slot, returns from the
							// method at once, which also skips NormalizeMovies. An empty Id
							// appends a new movie at the end.
							Mo = new Movie();
							if(value!=string.Empty) {
								theId = int.Parse(value);
								// CHECK IF THE ID IS BIGGER AND NOT EQUAL AND CONTINUE OR THE DATABASE IS CORRUPTED
								if(theId>=Ma.Gc.Movies.Count)return;
								if(Ma.Gc.Movies[theId]==null)return;
								// IF THE ITEM IT EXISTS, REPLACE IT
								Mo = Ma.Gc.Movies[theId];
							}
							else {
								theId = Ma.Gc.Movies.Count;
								Mo.mId = theId;
								Ma.Gc.Movies.Add(Mo);
							}
							Mo.mModifiedByAddon = true;
							break;
						case "Name":
							Mo.mName = Ma.FormatCleanString(value);
							break;
						case "Argument":
							// Argument and Storyline write the same fields, so whichever comes
							// later in the record wins.
							Mo.mArgument = Mo.mArgument_en = Ma.FormatCleanString(value);
							break;
						case "Storyline":
							Mo.mArgument = Mo.mArgument_en = Ma.FormatCleanString(value);
							break;
						case "Year":
							Mo.mYear = value;
							break;
						case "Genre":
							Mo.mGenre = int.Parse(value);
							break;
						case "Type":
							// Both type fields are set together, matching how NormalizeMovies
							// clamps them.
							Mo.mType = Mo.mProductionType = int.Parse(value);
							break;
						case "Episodes":
							Mo.mEpisodes = int.Parse(value);
							break;
						case "Rating":
							Mo.mRating = float.Parse(value);
							break;
						case "Blocks":
							Mo.mBlocks = int.Parse(value);
							break;
						case "Cult":
							Mo.mCult = int.Parse(value);
							break;
						case "Special":
							Mo.mSpecial = int.Parse(value);
							break;
						case "Pirate":
							Mo.mPirate = int.Parse(value);
							break;
						case "Speech":
							Mo.mSpeech = value;
							break;
						case "ImageTV":
							Mo.mImageTV = value;
							break;
						case "ImagePoster":
							Mo.mImagePoster = value;
							break;
					}
				}
			}
		}
		NormalizeMovies();
	}
	
	/// <summary>
	/// Clamps every non-null movie, not only addon ones, and recomputes every cost, which replaces
	/// the costs read from the base data. Genres outside 0–11 are replaced with a random genre.
	/// Every series is rewound to episode 1, and any episode count other than 5, 10 or 15 becomes
	/// 10.
	/// </summary>
	private void NormalizeMovies() {
		int i;
		Movie theMovie;
		for(i=0;i<Ma.Gc.Movies.Count;i++) {
			theMovie = Ma.Gc.Movies[i];
			if(theMovie!=null) {
				if(theMovie.mGenre<0||theMovie.mGenre>11)theMovie.mGenre = UnityEngine.Random.Range(0,12);
				if(theMovie.mType<1)theMovie.mProductionType = theMovie.mType=1;
				if(theMovie.mType>2)theMovie.mProductionType = theMovie.mType=2;
				if(theMovie.mType==2) {
					// IF NOT 10, 15 or 5, RENORMALIZE TO 10
					if(theMovie.mEpisodes!=5&&theMovie.mEpisodes!=10&&theMovie.mEpisodes!=15) {
						theMovie.mEpisodes=10;
					}
					// ALWAYS SET TO 1..
					theMovie.mEpisodeAct = 1;
				}
				else {
					theMovie.mEpisodes=0;
				}
				if(theMovie.mRating>10f)theMovie.mRating=10f;
				else if(theMovie.mRating<0)theMovie.mRating=0f;
				if(theMovie.mBlocks>3)theMovie.mBlocks=3;
				else if(theMovie.mBlocks<1)theMovie.mBlocks=1;
				if(theMovie.mCult<0)theMovie.mCult=0;
				else if(theMovie.mCult>1)theMovie.mCult=1;
				if(theMovie.mSpecial<0)theMovie.mSpecial=0;
				else if(theMovie.mSpecial>5)theMovie.mSpecial=5;
				if(theMovie.mPirate<0)theMovie.mPirate=0;
				else if(theMovie.mPirate>1)theMovie.mPirate=1;
				// The empty check runs first, so int.Parse is not reached for an empty year; any
				// other non-numeric year still fails to parse.
				if(theMovie.mYear==string.Empty || int.Parse(theMovie.mYear)<1900) {
					theMovie.mYear = System.DateTime.Now.Year.ToString();
				}
				
				int cost = CalcCost(theMovie);
				theMovie.mCost = cost;
			}
		}
		theMovie = null;
	}
	
	/// <summary>
	/// Loader for the node tree that uses the same field meanings as getMoviesAddon, walking the
	/// tree depth first. The tag name picks the field and each attribute value is applied, so a tag
	/// with two attributes runs its case twice. A bad id returns only from the current level of the
	/// walk.
	/// </summary>
	private void parseXMLAddon(XMLNode node, int indent) {
		indent++;
		int index;
		foreach (XMLNode childNode in node.children) {
			if (childNode.attributes.Count > 0) {
				foreach (KeyValuePair<string, string> attribute in childNode.attributes) {
					string nodeName = childNode.tagName;
					if(nodeName!=null) {
						// The name table is static, built on first use and shared by all
						// instances.
						if(ds == null)
						{
							ds = new Dictionary<string, int>(16)
							{
								{"Id", 0},
								{"Name", 1},
								{"Argument", 2},	
								{"Storyline", 3},	
								{"Year", 4},	
								{"Genre", 5},	
								{"Type", 6},	
								{"Episodes", 7},	
								{"Rating", 8},	
								{"Blocks", 9},	
								{"Cult", 10},	
								{"Special", 11},	
								{"Pirate", 12},	
								{"Speech", 13},	
								{"ImageTV", 14},	
								{"ImagePoster", 15},
							};
						}
						
						int num;
						if (ds.TryGetValue(nodeName, out num)) {
							switch(num) {
							case 0:
								Mo = new Movie();
								if(attribute.Value!=string.Empty) {
									index = int.Parse(attribute.Value);
									// CHECK IF THE ID IS BIGGER AND NOT EQUAL AND CONTINUE OR THE DATABASE IS CORRUPTED
									if(index>=Ma.Gc.Movies.Count)return;
									if(Ma.Gc.Movies[index]==null)return;
									// IF THE ITEM IT EXISTS, REPLACE IT
									Mo = Ma.Gc.Movies[index];
								}
								else {
									index = Ma.Gc.Movies.Count;
									Mo.mId = index;
									Ma.Gc.Movies.Add(Mo);
								}
								Mo.mModifiedByAddon = true;
								break;
							case 1:
								Mo.mName = Ma.FormatCleanString(attribute.Value);
								break;
							case 2:
								Mo.mArgument = Mo.mArgument_en = Ma.FormatCleanString(attribute.Value);
								break;
							case 3:
								Mo.mArgument = Mo.mArgument_en = Ma.FormatCleanString(attribute.Value);
								break;
							case 4:
								Mo.mYear = attribute.Value;
								break;
							case 5:
								Mo.mGenre = int.Parse(attribute.Value);
								break;
							case 6:
								Mo.mType = Mo.mProductionType = int.Parse(attribute.Value);
								break;
							case 7:
								Mo.mEpisodes = int.Parse(attribute.Value);
								break;
							case 8:
								Mo.mRating = float.Parse(attribute.Value);
								break;
							case 9:
								Mo.mBlocks = int.Parse(attribute.Value);
								break;
							case 10:
								Mo.mCult = int.Parse(attribute.Value);
								break;
							case 11:
								Mo.mSpecial = int.Parse(attribute.Value);
								break;
							case 12:
								Mo.mPirate = int.Parse(attribute.Value);
								break;
							case 13:
								Mo.mSpeech = attribute.Value;
								break;
							case 14:
								Mo.mImageTV = attribute.Value;
								break;
							case 15:
								Mo.mImagePoster = attribute.Value;
								break;
							}
						}
					}
				}
			}
			parseXMLAddon (childNode, indent);
		}
	}
	
	/// <summary>
	/// Base-data loader. Each record is a run of tags, each holding its value in an attribute. Id
	/// pads the list with nulls up to the id, and Speech_ru closes the record by pricing it, naming
	/// its images and placing it in the list. Records must therefore have strictly increasing ids
	/// and end with Speech_ru; a record without Speech_ru never reaches the list.
	/// </summary>
	private void parseXML(XMLNode node, int indent) {
		indent++;
		int rcosto;
		foreach (XMLNode childNode in node.children) {
			if (childNode.attributes.Count > 0) {
				foreach (KeyValuePair<string, string> attribute in childNode.attributes) {
					string nodeName = childNode.tagName;
					if(nodeName!=null) {
						if(dt == null)
						{
							dt = new Dictionary<string, int>(26)
							{
								{"Id", 0},
								{"Name", 1},
								{"Year", 2},	
								{"Argument", 3},	
								{"Genre", 4},	
								{"Type", 5},	
								{"Rating", 6},	
								{"Episodes", 7},	
								{"Cost", 8},	
								{"Blocks", 9},	
								{"Cult", 10},	
								{"Special", 11},	
								{"Pirate", 12},	
								{"Image", 13},
								{"Byplayer", 14},	
								{"Fakename", 15},
								{"Speech", 16},
								{"Name_es", 17},	
								{"Argument_es", 18},
								{"Speech_es", 19},
								{"Name_de", 20},	
								{"Argument_de", 21},
								{"Speech_de", 22},
								{"Name_ru", 23},	
								{"Argument_ru", 24},
								{"Speech_ru", 25},
							};
						}
						
						int num;
						if (dt.TryGetValue(nodeName, out num)) {
							switch(num){
							case 0:
								Mo = new Movie();
								Mo.mId = int.Parse(attribute.Value);
								// Trace: theId 0 and a first id of 3 add nulls at 0, 1 and 2,
								// leaving theId at 4. The later Insert at 3 then lands at the end
								// of the list, exactly in slot 3.
								while(theId<Mo.mId) {
									Ma.Gc.Movies.Add(null);
									theId++;
								}
								theId++;
								break;
							case 1:
								Mo.mName = Mo.mName_en = Ma.FormatCleanString(attribute.Value);
								break;
							case 2:
								Mo.mYear = attribute.Value;
								break;
							case 3:
								Mo.mArgument = Mo.mArgument_en = Ma.FormatCleanString(attribute.Value);
								break;
							case 4:
								Mo.mGenre = int.Parse(attribute.Value);
								break;
							case 5:
								Mo.mType = Mo.mProductionType = int.Parse(attribute.Value);
								break;
							case 6:
								Mo.mRating = float.Parse(attribute.Value);
								break;
							case 7:
								Mo.mEpisodes = int.Parse(attribute.Value);
								// Series start at episode 1.
								if(Mo.mEpisodes>0) {
									Mo.mEpisodeAct = 1;
								}
								break;
							case 8:
								Mo.mCost = int.Parse(attribute.Value);
								break;
							case 9:
								Mo.mBlocks = int.Parse(attribute.Value);
								// Blocks are clamped to 1–3 here already.
								if(Mo.mBlocks>3)Mo.mBlocks=3;
								else if(Mo.mBlocks<1)Mo.mBlocks=1;
								break;
							case 10:
								Mo.mCult = int.Parse(attribute.Value);
								break;
							case 11:
								Mo.mSpecial = int.Parse(attribute.Value);
								break;
							case 12:
								Mo.mPirate = int.Parse(attribute.Value);
								break;
							case 13:
								// An empty Image value leaves mImage unchanged.
								if(attribute.Value!=string.Empty)Mo.mImage = int.Parse(attribute.Value);
								break;
							case 14:
								// The mere presence of this tag clears the flag; its value is
								// ignored.
								Mo.mByplayer = false;
								break;
							case 15:
								// anulated
								break;
							case 16:
								Mo.mSpeech = Mo.mSpeech_en = attribute.Value;
								break;
							case 17:
								Mo.mName_es = Ma.FormatCleanString(attribute.Value);
								break;
							case 18:
								Mo.mArgument_es = Ma.FormatCleanString(attribute.Value);
								break;
							case 19:
								Mo.mSpeech_es = attribute.Value;
								break;
							case 20:
								// check for errors
								if(attribute.Value==string.Empty && Mo.mId < 4000) {
									Debug.Log(Mo.mId);
								}
								Mo.mName_de = Ma.FormatCleanString(attribute.Value);
								break;
							case 21:
								Mo.mArgument_de = Ma.FormatCleanString(attribute.Value);
								break;
							case 22:
								Mo.mSpeech_de = attribute.Value;
								break;
							case 23:
								Mo.mName_ru = Ma.FormatCleanString(attribute.Value);
								break;
							case 24:
								Mo.mArgument_ru = Ma.FormatCleanString(attribute.Value);
								break;
							case 25:
								Mo.mSpeech_ru = attribute.Value;
								// This replaces any Cost read earlier in the same record.
								rcosto = CalcCost(Mo);
								Mo.mCost = rcosto;
								SetImage(Mo);
								// The list length equals mId at this point, so the insert appends
								// the movie.
								Ma.Gc.Movies.Insert(Mo.mId,Mo);
								break;
							}
						}
					}
				}
			}
			parseXML (childNode, indent);
		}
	}

	/// <summary>
	/// Derives sprite names from the id, so id 42 uses "mv_42" and "mvp_42".
	/// </summary>
	private void SetImage(Movie theMovie) {
		theMovie.mImageTV = "mv_"+theMovie.mId;
		theMovie.mImagePoster = "mvp_"+theMovie.mId;
	}
	
	/// <summary>
	/// For ids 500 and above that no addon modified, copies the name, argument and speech for the
	/// current language: 0 English, 1 Spanish, 2 German, and English for every other value. The
	/// copy happens only when that language's name is non-empty, and ids below 500 are left alone.
	/// </summary>
	public void ReplaceMovies() {
		int i;
		for(i=500;i<Ma.Gc.Movies.Count;i++) {
			if(Ma.Gc.Movies[i]!=null) {
				if(!Ma.Gc.Movies[i].mModifiedByAddon) {
					if(Ma.Gc.Lang==0) {
						if(!string.IsNullOrEmpty(Ma.Gc.Movies[i].mName_en)) {
							Ma.Gc.Movies[i].mName = Ma.Gc.Movies[i].mName_en;
							Ma.Gc.Movies[i].mArgument = Ma.Gc.Movies[i].mArgument_en;
							Ma.Gc.Movies[i].mSpeech = Ma.Gc.Movies[i].mSpeech_en;
						}
					}
					else if(Ma.Gc.Lang==1) {
						if(!string.IsNullOrEmpty(Ma.Gc.Movies[i].mName_es)) {
							Ma.Gc.Movies[i].mName = Ma.Gc.Movies[i].mName_es;
							Ma.Gc.Movies[i].mArgument = Ma.Gc.Movies[i].mArgument_es;
							Ma.Gc.Movies[i].mSpeech = Ma.Gc.Movies[i].mSpeech_es;
						}
					}
					else if(Ma.Gc.Lang==2) {
						if(!string.IsNullOrEmpty(Ma.Gc.Movies[i].mName_de)) {
							Ma.Gc.Movies[i].mName = Ma.Gc.Movies[i].mName_de;
							Ma.Gc.Movies[i].mArgument = Ma.Gc.Movies[i].mArgument_de;
							Ma.Gc.Movies[i].mSpeech = Ma.Gc.Movies[i].mSpeech_de;
						}
					}
					else {
						if(!string.IsNullOrEmpty(Ma.Gc.Movies[i].mName_en)) {
							Ma.Gc.Movies[i].mName = Ma.Gc.Movies[i].mName_en;
							Ma.Gc.Movies[i].mArgument = Ma.Gc.Movies[i].mArgument_en;
							Ma.Gc.Movies[i].mSpeech = Ma.Gc.Movies[i].mSpeech_en;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Empty slots are skipped.
	/// </summary>
	public void IncreaseNumeral(int idMovie) {
		if(Ma.Gc.Movies[idMovie] != null) {
			Ma.Gc.Movies[idMovie].mNumeral++;
		}
	}
	
	/// <summary>
	/// Builds a rich-text label for special-category options -1 and 1 to 5; 0 and other negative
	/// values return an empty string. For example, option 1 with color and parentheses gives
	/// "&lt;color='#ff8844'&gt;(+16)&lt;/color&gt;". With cuttext, the localized options keep only
	/// their first character.
	/// </summary>
	public string GetSubCategoryColorString(int option, bool color, bool parenthesis, bool cuttext) {
		// COLORIZE THE CATEGORIES
		string opString = string.Empty;
		
		if(option>0 || option==-1) {
			
			if(color) {
				if(option == -1) opString = "<color='#5ee892'>";
				else if(option == 1) opString = "<color='#ff8844'>";
				else if(option == 2) opString = "<color='#f96066'>";
				else if(option == 3) opString = "<color='#f6a2ea'>";
				else if(option == 4) opString = "<color='#c896f0'>";
				else if(option == 5) opString = "<color='#b6ecf1'>";
			}
			
			if(parenthesis)opString += "(";

			if(cuttext) {
				if(option == -1) {
					// Substring(0,1) requires the localized text to be non-empty.
					opString += Ma.Gts.TheTxt[529, Ma.Gc.Lang].Substring(0,1);
				}
				else if(option == 1) {
					opString += "+16";
				}
				else if(option == 2) {
					opString += "XXX";
				}
				else if(option == 3) {
					opString += Ma.Gts.TheTxt[535, Ma.Gc.Lang].Substring(0,1);
				}
				else if(option == 4) {
					opString += Ma.Gts.TheTxt[536, Ma.Gc.Lang].Substring(0,1);
				}
				else if(option == 5) {
					opString += Ma.Gts.TheTxt[537, Ma.Gc.Lang].Substring(0,1);
				}
			}
			else {
				if(option == -1) {
					opString += Ma.Gts.TheTxt[529, Ma.Gc.Lang];
				}
				else if(option == 1) {
					opString += "+16";
				}
				else if(option == 2) {
					opString += "XXX";
				}
				else if(option == 3) {
					opString += Ma.Gts.TheTxt[535, Ma.Gc.Lang];
				}
				else if(option == 4) {
					opString += Ma.Gts.TheTxt[536, Ma.Gc.Lang];
				}
				else if(option == 5) {
					opString += Ma.Gts.TheTxt[537, Ma.Gc.Lang];
				}
			}
			
			if(parenthesis)opString += ")";

			if(color)opString+="</color>";
		}
		
		return opString;
	}
}
