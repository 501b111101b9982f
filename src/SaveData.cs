/*
 * Holds one whole savegame as plain public fields and has no logic of its own. Game-wide lists,
 * arrays and flags come first, then three blocks that declare the same field set for players 0, 1
 * and 2 and their IA, told apart only by the p0/p1/p2 and ia0/ia1/ia2 prefixes, then the grid,
 * audience, ledger and log.
 */
using System.Collections.Generic;

/// <summary>
/// One savegame, written and read whole with BinaryFormatter by GameControl.Save/Load. Each field
/// mirrors the game field it is copied from (Gc, the three players and their IA, the grid, audience,
/// ledger and log); names and types must stay as they are for saves to load.
/// </summary>
[System.Serializable]
public class SaveData {

	// Header and clock
	public string Version;
	public int tDay, tHours, tMinutes;
	public float tTimeInt;
	public int floorElevator;
	/// <summary>
	/// Each Mod here carries mEnabled and mPriority, and Mods.Workshop_LoadMods keeps both for any
	/// mod it finds again under the same mFile.
	/// </summary>
	public List<Mod> InstalledMods;

	// GeneralConfig
	public List<Movie> movies;
	/// <summary>
	/// Every type reached from these fields, such as Movie, Ad, Mod, Email, Antena and Block, must
	/// be marked Serializable, or BinaryFormatter throws when the save is written.
	/// </summary>
	public List<Ad> ads;
	public List<Marketing> marketings;
	public List<Worker> workers;
	public List<Reporter> reporters;
	public List<Script> scripts;
	public List<Actor> actors;
	public List<ProductionEvent> productionEvents;
	public List<Quest> quests;
	public List<Event> events;
	public List<Upgrade> upgrades;
	public List<Award> awards;
	public List<Fidelity> fidelitys;
	public List<int> fictionalMovies;
	public List<Event> eventsSorted;
	public Event actEvent;
	public int[] audienceRandomize;
	/// <summary>
	/// BinaryFormatter writes a rectangular array with all of its dimensions, so a loaded array has
	/// the same shape as the saved one.
	/// </summary>
	public int[,] aVgGc;
	public int[,] fVgGc;
	public int[] weather;
	public bool[] tips;
	public bool[] tutorialDone;
	public int tutorialActive;
	public int[,,,] dayPlayerAudience;
	public int[,,] dayPlayerAudienceIncrements;
	public int[,,] dayGameAudience;
	public int[] availableWorkers;
	public int[] availableActors;
	public int maxFame;
	public int maxAudience;
	public int gameDificulty;
	public int actBlock;
	public int[] newsOrder;
	public int[] newsOrderMax;
	public bool slothUsed;
	public bool customMode;
	public int[] customOptions;
	public bool endlessMode;
	public bool hackedMoney;
	public Antena[,] antenaMap;

	// Player 0 and its IA
	public int p0pInt, p0pChannelGenre, p0pChannelAudience, p0pMoney, p0pFame, p0pQuestActive, p0pStatus, p0pStatusUnlocked, p0pNegativeNights, p0pRandom10Order, p0pFloor, p0pLoanStatus, p0pLoanType, p0pLoanExpireDay, p0pLoanExpireHour, p0pLoanExpireMinutes, p0pLoanMoney, p0pLoanInterest, p0pLoanUnblockDay, p0bestAudience, p0bestMovie, p0bestQuestMoney, p0bestAdMoney, p0bestProducedMovie, p0bansLeft;
	public string p0pName, p0pChannelName;
	public bool p0isHuman, p0pBlocked, p0pIdle;
	public List<int> p0pMovies, p0pAds, p0pFidelitys, p0pMarketings, p0pWorkers, p0pScripts, p0pQuests, p0pInventory, p0pMoviesAir;
	public List<Email> p0pEmails, p0pEmailsUnsent;
	public bool[] p0Upgrades, p0pupgradeWarning;
	public int[] p0fanAudience, p0pRandom10, p0bestMovieAward, p0producedMovieGenre, p0antenaFame;
	/// <summary>
	/// The position is kept as three plain floats because BinaryFormatter only writes types marked
	/// Serializable, and UnityEngine's Vector3 is not one of them.
	/// </summary>
	public float p0bestProducedRating, p0pPosX, p0pPosY, p0pPosZ;
	public bool ia0haveOrder, ia0iaBlocked;
	public float ia0tTimeInt, ia0tTimeMax, ia0lastCheckLevel, ia0lastCheckTimes, ia0destFloor;
	public int ia0internalClock, ia0iaMinutes, ia0destineNPC;
	public int[,] ia0parrillaPlan;
	public int[] ia0arrFluff;

	// Player 1 and its IA
	public int p1pInt, p1pChannelGenre, p1pChannelAudience, p1pMoney, p1pFame, p1pQuestActive, p1pStatus, p1pStatusUnlocked, p1pNegativeNights, p1pRandom10Order, p1pFloor, p1pLoanStatus, p1pLoanType, p1pLoanExpireDay, p1pLoanExpireHour, p1pLoanExpireMinutes, p1pLoanMoney, p1pLoanInterest, p1pLoanUnblockDay, p1bestAudience, p1bestMovie, p1bestQuestMoney, p1bestAdMoney, p1bestProducedMovie, p1bansLeft;
	public string p1pName, p1pChannelName;
	public bool p1isHuman, p1pBlocked, p1pIdle;
	public List<int> p1pMovies, p1pAds, p1pFidelitys, p1pMarketings, p1pWorkers, p1pScripts, p1pQuests, p1pInventory, p1pMoviesAir;
	public List<Email> p1pEmails, p1pEmailsUnsent;
	public bool[] p1Upgrades, p1pupgradeWarning;
	public int[] p1fanAudience, p1pRandom10, p1bestMovieAward, p1producedMovieGenre, p1antenaFame;
	public float p1bestProducedRating, p1pPosX, p1pPosY, p1pPosZ;
	public bool ia1haveOrder, ia1iaBlocked;
	public float ia1tTimeInt, ia1tTimeMax, ia1lastCheckLevel, ia1lastCheckTimes, ia1destFloor;
	public int ia1internalClock, ia1iaMinutes, ia1destineNPC;
	public int[,] ia1parrillaPlan;
	public int[] ia1arrFluff;

	// Player 2 and its IA
	public int p2pInt, p2pChannelGenre, p2pChannelAudience, p2pMoney, p2pFame, p2pQuestActive, p2pStatus, p2pStatusUnlocked, p2pNegativeNights, p2pRandom10Order, p2pFloor, p2pLoanStatus, p2pLoanType, p2pLoanExpireDay, p2pLoanExpireHour, p2pLoanExpireMinutes, p2pLoanMoney, p2pLoanInterest, p2pLoanUnblockDay, p2bestAudience, p2bestMovie, p2bestQuestMoney, p2bestAdMoney, p2bestProducedMovie, p2bansLeft;
	public string p2pName, p2pChannelName;
	public bool p2isHuman, p2pBlocked, p2pIdle;
	public List<int> p2pMovies, p2pAds, p2pFidelitys, p2pMarketings, p2pWorkers, p2pScripts, p2pQuests, p2pInventory, p2pMoviesAir;
	public List<Email> p2pEmails, p2pEmailsUnsent;
	public bool[] p2Upgrades, p2pupgradeWarning;
	public int[] p2fanAudience, p2pRandom10, p2bestMovieAward, p2producedMovieGenre, p2antenaFame;
	public float p2bestProducedRating, p2pPosX, p2pPosY, p2pPosZ;
	public bool ia2haveOrder, ia2iaBlocked;
	public float ia2tTimeInt, ia2tTimeMax, ia2lastCheckLevel, ia2lastCheckTimes, ia2destFloor;
	public int ia2internalClock, ia2iaMinutes, ia2destineNPC;
	public int[,] ia2parrillaPlan;
	public int[] ia2arrFluff;

	// Grid, offers, audience, ledger, log, productions
	public int[] adNumeral, marketingNumeral;
	public int[] arrMovies, arrPirateMovies, arrXXXMovies, arrAds, arrFidelitys;
	public int[,] AUdayAudience0, AUdayAudience1, AUdayAudience2, AUdayAudienceAux;
	public Block[,,] AUdayBlock;
	public float[,] channelAudienceBonus;
	public int[,,] moneyMovement;
	public List<string> theList;
	public int listCount, textIndex;
	/// <summary>
	/// BinaryFormatter does not run field initializers on load, so the three-element array only
	/// applies to a SaveData built with new. On load, the stored array replaces it. A field added
	/// later is missing from older saves, and BinaryFormatter rejects those saves on load unless
	/// that field carries OptionalField.
	/// </summary>
	public int[] DirectorScript = new int[3];
}
