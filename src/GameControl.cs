/*
 * Saves and restores a whole game session, plus a separate settings file, with BinaryFormatter
 * under Application.persistentDataPath. Save copies world state, then three players and their IA
 * components, field by field into a SaveData object. It writes that object either to the one
 * manual slot or to a per-day autosave, and keeps the five newest autosaves. Load reverses that
 * copy: it tries the manual slot as plain data, then as a DES-decrypted stream, then each autosave
 * newest first, and uses Ma.IsSavingLoadingGame as the shared "nothing read yet" flag before
 * applying state. Every read installs SaveDataBinder, which refuses types outside a fixed set,
 * while SavePrefs and LoadPrefs handle the settings file and LoadPrefs writes defaults when none
 * exists.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

public class GameControl : MonoBehaviour{

    /// <summary>
    /// Set in Awake to this instance; if several instances awake, the last one to run Awake is the
    /// one kept here.
    /// </summary>
    public static GameControl control;

    public MainClass Ma;

    /// <summary>
    /// Holds the most recent SaveData read by Load; Load fills it first and then copies it out into
    /// live objects, and it stays set between calls.
    /// </summary>
    private SaveData saveData;
    /// <summary>
    /// Manual save slot, kept inside FolderSaveGame. Its name starts with "saveGame-0", so the
    /// "saveGame-auto*.etv" pattern used for autosaves never matches it.
    /// </summary>
    private string fileName = "saveGame-0" + ".etv";
	/// <summary>
	/// Settings file, stored directly in persistentDataPath rather than in the save folder, so
	/// RemoveAll and RemoveSave leave it in place.
	/// </summary>
	private string fileNamePrefs = "cfgData" + "." + "etv";
	/// <summary>
	/// DES needs an 8-byte key and an 8-byte IV. These two arrays feed the decryptors in Load and
	/// Decrypt, and changing either one makes files written with the old pair unreadable through
	/// the encrypted path.
	/// </summary>
	private byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
	private byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };
	/// <summary>
	/// Shared provider used only by the encrypted fallback in Load; Decrypt creates its own
	/// provider instead.
	/// </summary>
	private DESCryptoServiceProvider des = new DESCryptoServiceProvider();

    void Awake()
    {
        control = this;
    }

	/// <summary>
	/// Reads the settings file and then the manual save through SaveDataBinder and logs the Version
	/// of each; nothing is deleted. A read failure is logged, that stream is closed, and the method
	/// moves on to the next file.
	/// </summary>
	public void RemoveNoVersion(){
		FileStream file;
		BinaryFormatter bf = new BinaryFormatter ();
		// With the binder installed, any refused type in either file throws during Deserialize and
		// ends in the matching catch.
		bf.Binder = new SaveDataBinder();

		if (File.Exists(Application.persistentDataPath + "/" + fileNamePrefs))
		{
			file = File.Open(Application.persistentDataPath + "/" + fileNamePrefs, FileMode.Open);
			try
			{
				SavePrefs savePrefs = (SavePrefs)bf.Deserialize(file);
				Debug.Log(savePrefs.Version);
				file.Close();
			}
			catch (Exception e)
			{
				Debug.LogError("-->" + e + "Exception caught in encoding");
				file.Close();
			}
		}

        if (File.Exists(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName))
        {
			file = File.Open(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName, FileMode.Open);
            try
            {
                SaveData savePrefs = (SaveData)bf.Deserialize(file);
                Debug.Log(savePrefs.Version);
                file.Close();
            }
            catch (Exception e)
            {
                Debug.LogError("-->" + e + "Exception caught in encoding");
                file.Close();
            }
        }
	}

    /// <summary>
    /// Returns true when the manual slot exists or, failing that, when at least one file matches
    /// the autosave pattern; these are the same two sources Load can read from.
    /// </summary>
    public bool ExistsSave()
    {
        if (File.Exists(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName))
        {
            return true;
        }
        else
        {
            // DirectoryInfo.GetFiles throws if the folder is missing, so this branch needs
            // FolderSaveGame to exist whenever the manual file is absent.
            FileInfo[] autosaves = GetAutosaves(new DirectoryInfo(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame));
            if (autosaves.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Autosaves are deleted first, then the manual slot; the settings file is kept.
    /// </summary>
    public void RemoveAll()
    {
        RemoveAutoSave();
        RemoveSave();
    }
    public void RemoveSave()
    {
		if (File.Exists(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName))
		{
			File.Delete(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName);
		}
    }
    /// <summary>
    /// Deletes every file matching the autosave pattern, whatever its day number. The newest-first
    /// order from GetAutosaves has no effect here.
    /// </summary>
    public void RemoveAutoSave()
    {
        FileInfo[] autosaves = GetAutosaves(new DirectoryInfo(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame));
        for (int i = 0; i < autosaves.Length; i++)
        {
            File.Delete(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + autosaves[i].Name);
        }
    }

    /// <summary>
    /// With the settings file gone, the next LoadPrefs finds no file and writes defaults.
    /// </summary>
    public void RemovePrefs(){
		if (File.Exists(Application.persistentDataPath + "/" + fileNamePrefs)){
			File.Delete(Application.persistentDataPath + "/" + fileNamePrefs);
		}
	}

	/// <summary>
	/// Does nothing unless Ma.IsPlaying is set. autosave selects the per-day autosave file over the
	/// manual slot, and restart schedules Ma.RestartGame after the file is closed. The output is
	/// plain BinaryFormatter data with no encryption, which is what the first read attempt in Load
	/// expects.
	/// </summary>
	public void Save(bool restart,bool autosave)
	{
        if (!Ma.IsPlaying)
        {
            return;
        }
        Debug.Log("[GAMECONTROL] +++ SAVE GAME +++");
		BinaryFormatter bf = new BinaryFormatter();
        FileStream file;
        if (autosave)
        {
            // There is one autosave per game day, so saving twice on day 12 overwrites
            // "saveGame-autoDay12.etv" rather than adding a file.
            file = File.Create(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + "saveGame-autoDay" + Ma.Gt.tDay + ".etv");
            // The list is sorted newest first, and the file just created has the latest write
            // time, so deleting from index 5 onward keeps five files including this one. For
            // example, with seven autosaves, indices 5 and 6 (the two oldest) are removed.
            FileInfo[] autosaves = GetAutosaves(new DirectoryInfo(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame));
            for (int i = 5; i < autosaves.Length; i++)
            {
                autosaves[i].Delete();
            }
        }
        else
        {
            file = File.Create(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName);
        }

        // A new SaveData is built on each call; any field not assigned below keeps the value
        // SaveData gives it on construction.
        SaveData data = new SaveData();
        // Version is stored for RemoveNoVersion to log; Load never compares it.
        data.Version = Ma.Version;
		data.tDay = Ma.Gt.tDay;
		data.tHours = Ma.Gt.tHours;
		data.tMinutes = Ma.Gt.tMinutes;
		data.tTimeInt = Ma.Gt.tTimeInt;

        // After a load, Load stores the save's mod list in InstalledModsFromSavegame, so every
        // later save writes that list back instead of the currently installed mods.
        if (Ma.Gc.InstalledModsFromSavegame == null)
        {
            data.InstalledMods = Ma.Gc.InstalledMods;
        }
        else
        {
            data.InstalledMods = Ma.Gc.InstalledModsFromSavegame;
        }

		data.movies = Ma.Gc.Movies;
        data.ads = Ma.Gc.Ads;
        data.marketings = Ma.Gc.Marketings;
        data.workers = Ma.Gc.Workers;
        data.reporters = Ma.Gc.Reporters;
        data.scripts = Ma.Gc.Scripts;
        data.actors = Ma.Gc.Actors;
        data.productionEvents = Ma.Gc.ProductionEvents;
        data.quests = Ma.Gc.Quests;
        data.events = Ma.Gc.Events;
        data.upgrades = Ma.Gc.Upgrades;
        data.awards = Ma.Gc.Awards;
        data.fidelitys = Ma.Gc.Fidelitys;
        data.fictionalMovies = Ma.Gc.FictionalMovies;

        data.audienceRandomize = Ma.Gc.AudienceRandomize;
		data.aVgGc = Ma.Gc.AVgGc;
		data.fVgGc = Ma.Gc.FVgGc;

		data.eventsSorted = Ma.Gc.EventsSorted;
		data.actEvent = Ma.Gc.ActEvent;
        data.weather = Ma.Gc.Weather;

		data.tips = Ma.Gc.Tips;
		data.tutorialDone = Ma.Gc.TutorialDone;
		data.tutorialActive = Ma.Gc.TutorialActive;

		data.dayPlayerAudience = Ma.Gc.DayPlayerAudience;
		data.dayPlayerAudienceIncrements = Ma.Gc.DayPlayerAudienceIncrements;
		data.dayGameAudience = Ma.Gc.DayGameAudience;


		data.availableWorkers = Ma.Gc.AvailableWorkers;
		data.availableActors = Ma.Gc.AvailableActors;
		
		data.maxFame = Ma.Gc.MaxFame;
		data.maxAudience = Ma.Gc.MaxAudience;

        data.gameDificulty = Ma.Gc.GameDificulty;
		data.actBlock = Ma.Gc.ActBlock;
		data.newsOrder = Ma.Gc.NewsOrder;
		data.newsOrderMax = Ma.Gc.NewsOrderMax;
        data.slothUsed = Ma.Gc.SlothUsed;
        data.customMode = Ma.Gc.CustomMode;
        data.customOptions = Ma.Gc.CustomOptions;
        data.endlessMode = Ma.Gc.EndlessMode;
        data.hackedMoney = Ma.Gc.HackedMoney;
        data.antenaMap = Ma.Gc.AntenaMap;


		// The same block repeats for Players[0], [1] and [2] with p0/p1/p2 and ia0/ia1/ia2
		// prefixes. Players must hold at least three entries, each with an IA component. A field
		// added to one block has to be added to all three, and to the matching blocks in Load.
		Player player;
		IA gc;
		//player 0
		player = Ma.Gc.Players[0];
		data.p0pInt = player.pInt;
		data.p0pName = player.pName;
		data.p0pChannelName = player.pChannelName;
		data.p0pChannelGenre = player.pChannelGenre;
		data.p0pChannelAudience = player.pChannelAudience;
		data.p0pMoney = player.pMoney;
		data.p0pFame = player.pFame;
		data.p0pQuestActive = player.pQuestActive;
		data.p0isHuman = player.isHuman;
		data.p0pBlocked = player.pBlocked;
        data.p0pStatus = player.pStatus;
		data.p0pStatusUnlocked = player.pStatusUnlocked;
		data.p0pNegativeNights = player.pNegativeNights;
		data.p0pMovies = player.pMovies;
		data.p0pAds = player.pAds;
		data.p0pFidelitys = player.pFidelitys;
		data.p0pMarketings = player.pMarketings;
		data.p0pWorkers = player.pWorkers;
        data.p0pScripts = player.pScripts;
		data.p0pEmails = player.pEmails;
		data.p0pEmailsUnsent = player.pEmailsUnsent;
        data.p0pQuests = player.pQuests;
        data.p0pInventory = player.pInventory;
        data.p0pMoviesAir = player.pMoviesAir;
        data.p0Upgrades = player.pUpgrades;
        data.p0pupgradeWarning = player.upgradeWarning;
        data.p0fanAudience = player.fanAudience;
		data.p0pRandom10 = player.pRandom10;
		data.p0pRandom10Order = player.pRandom10Order;
        // A floor of -2 is stored as -1, and the live player is changed as well, not only the
        // saved copy.
        if (player.pFloor == -2)
        {
            player.pFloor = -1;
        }
        data.p0pFloor = player.pFloor;
		data.p0pIdle = player.pIdle;
		data.p0pLoanStatus = player.pLoanStatus;
		data.p0pLoanType = player.pLoanType;
		data.p0pLoanExpireDay = player.pLoanExpireDay;
		data.p0pLoanExpireHour = player.pLoanExpireHour;
        data.p0pLoanExpireMinutes = player.pLoanExpireMinutes;
		data.p0pLoanMoney = player.pLoanMoney;
		data.p0pLoanInterest = player.pLoanInterest;
        data.p0pLoanUnblockDay = player.pLoanUnblockDay;
        data.p0bestAudience = player.bestAudience;
        data.p0bestMovie = player.bestMovie;
        data.p0bestQuestMoney = player.bestQuestMoney;
        data.p0bestAdMoney = player.bestAdMoney;
        data.p0bestProducedMovie = player.bestProducedMovie;
        data.p0bestProducedRating = player.bestProducedRating;
        data.p0bestMovieAward = player.bestMovieAward;
        data.p0producedMovieGenre = player.producedMovieGenre;
        data.p0antenaFame = player.pAntenaFame;
        data.p0bansLeft = player.bansLeft;

		data.p0pPosX = player.transform.position.x;
		// Height is rebuilt from the floor instead of read from the transform, so the saved Y sits
		// on that floor's baseline. For example, floor 2 with a floorHeight of 4 gives -65.5 + 8 =
		// -57.5. X and Z are saved as they are.
		data.p0pPosY = -65.5f + (player.pFloor * Ma.floorHeight);
		data.p0pPosZ = player.transform.position.z;
		// gc here is the player's IA component, not Ma.Gc.
		gc = player.GetComponent<IA>();
		data.ia0haveOrder = gc.haveOrder;
		data.ia0tTimeInt = gc.tTimeInt;
		data.ia0tTimeMax = gc.tTimeMax;
		data.ia0internalClock = gc.internalClock;
		data.ia0parrillaPlan = gc.parrillaPlan;
		data.ia0arrFluff = gc.arrFluff;
		data.ia0lastCheckLevel = gc.lastCheckLevel;
		data.ia0lastCheckTimes = gc.lastCheckTimes;
		data.ia0iaBlocked = gc.iaBlocked;
        data.ia0iaMinutes = gc.iaMinutes;
        data.ia0destineNPC = gc.destineNPC;
        data.ia0destFloor = gc.destFloor;

		//player 1
		player = Ma.Gc.Players[1];
		data.p1pInt = player.pInt;
		data.p1pName = player.pName;
		data.p1pChannelName = player.pChannelName;
		data.p1pChannelGenre = player.pChannelGenre;
		data.p1pChannelAudience = player.pChannelAudience;
		data.p1pMoney = player.pMoney;
		data.p1pFame = player.pFame;
		data.p1pQuestActive = player.pQuestActive;
		data.p1isHuman = player.isHuman;
		data.p1pBlocked = player.pBlocked;
        data.p1pStatus = player.pStatus;
        data.p1pStatusUnlocked = player.pStatusUnlocked;
		data.p1pNegativeNights = player.pNegativeNights;
		data.p1pMovies = player.pMovies;
		data.p1pAds = player.pAds;
		data.p1pFidelitys = player.pFidelitys;
		data.p1pMarketings = player.pMarketings;
		data.p1pWorkers = player.pWorkers;
        data.p1pScripts = player.pScripts;
		data.p1pEmails = player.pEmails;
		data.p1pEmailsUnsent = player.pEmailsUnsent;
        data.p1pQuests = player.pQuests;
        data.p1pInventory = player.pInventory;
        data.p1pMoviesAir = player.pMoviesAir;
        data.p1Upgrades = player.pUpgrades;
        data.p1pupgradeWarning = player.upgradeWarning;
        data.p1fanAudience = player.fanAudience;
		data.p1pRandom10 = player.pRandom10;
		data.p1pRandom10Order = player.pRandom10Order;
        if (player.pFloor == -2)
        {
            player.pFloor = -1;
        }
		data.p1pFloor = player.pFloor;
		data.p1pIdle = player.pIdle;
		data.p1pLoanStatus = player.pLoanStatus;
		data.p1pLoanType = player.pLoanType;
		data.p1pLoanExpireDay = player.pLoanExpireDay;
		data.p1pLoanExpireHour = player.pLoanExpireHour;
        data.p1pLoanExpireMinutes = player.pLoanExpireMinutes;
		data.p1pLoanMoney = player.pLoanMoney;
		data.p1pLoanInterest = player.pLoanInterest;
        data.p1pLoanUnblockDay = player.pLoanUnblockDay;
        data.p1bestAudience = player.bestAudience;
        data.p1bestMovie = player.bestMovie;
        data.p1bestQuestMoney = player.bestQuestMoney;
        data.p1bestAdMoney = player.bestAdMoney;
        data.p1bestProducedMovie = player.bestProducedMovie;
        data.p1bestProducedRating = player.bestProducedRating;
        data.p1bestMovieAward = player.bestMovieAward;
        data.p1producedMovieGenre = player.producedMovieGenre;
        data.p1antenaFame = player.pAntenaFame;
        data.p1bansLeft = player.bansLeft;

		data.p1pPosX = player.transform.position.x;
		data.p1pPosY = -65.5f + (player.pFloor * Ma.floorHeight);
		data.p1pPosZ = player.transform.position.z;
		gc = player.GetComponent<IA>();
		data.ia1haveOrder = gc.haveOrder;
		data.ia1tTimeInt = gc.tTimeInt;
		data.ia1tTimeMax = gc.tTimeMax;
		data.ia1internalClock = gc.internalClock;
		data.ia1parrillaPlan = gc.parrillaPlan;
		data.ia1arrFluff = gc.arrFluff;
		data.ia1lastCheckLevel = gc.lastCheckLevel;
        data.ia1lastCheckTimes = gc.lastCheckTimes;
		data.ia1iaBlocked = gc.iaBlocked;
        data.ia1iaMinutes = gc.iaMinutes;
        data.ia1destineNPC = gc.destineNPC;
        data.ia1destFloor = gc.destFloor;

		//player 2
		player = Ma.Gc.Players[2];
		data.p2pInt = player.pInt;
		data.p2pName = player.pName;
		data.p2pChannelName = player.pChannelName;
		data.p2pChannelGenre = player.pChannelGenre;
		data.p2pChannelAudience = player.pChannelAudience;
		data.p2pMoney = player.pMoney;
		data.p2pFame = player.pFame;
		data.p2pQuestActive = player.pQuestActive;
		data.p2isHuman = player.isHuman;
		data.p2pBlocked = player.pBlocked;
        data.p2pStatus = player.pStatus;
        data.p2pStatusUnlocked = player.pStatusUnlocked;
		data.p2pNegativeNights = player.pNegativeNights;
		data.p2pMovies = player.pMovies;
		data.p2pAds = player.pAds;
		data.p2pFidelitys = player.pFidelitys;
		data.p2pMarketings = player.pMarketings;
		data.p2pWorkers = player.pWorkers;
        data.p2pScripts = player.pScripts;
		data.p2pEmails = player.pEmails;
		data.p2pEmailsUnsent = player.pEmailsUnsent;
        data.p2pQuests = player.pQuests;
        data.p2pInventory = player.pInventory;
        data.p2pMoviesAir = player.pMoviesAir;
        data.p2Upgrades = player.pUpgrades;
        data.p2pupgradeWarning = player.upgradeWarning;
        data.p2fanAudience = player.fanAudience;
		data.p2pRandom10 = player.pRandom10;
		data.p2pRandom10Order = player.pRandom10Order;
        if (player.pFloor == -2)
        {
            player.pFloor = -1;
        }
		data.p2pFloor = player.pFloor;
		data.p2pIdle = player.pIdle;
		data.p2pLoanStatus = player.pLoanStatus;
		data.p2pLoanType = player.pLoanType;
		data.p2pLoanExpireDay = player.pLoanExpireDay;
		data.p2pLoanExpireHour = player.pLoanExpireHour;
        data.p2pLoanExpireMinutes = player.pLoanExpireMinutes;
		data.p2pLoanMoney = player.pLoanMoney;
		data.p2pLoanInterest = player.pLoanInterest;
        data.p2pLoanUnblockDay = player.pLoanUnblockDay;
        data.p2bestAudience = player.bestAudience;
        data.p2bestMovie = player.bestMovie;
        data.p2bestQuestMoney = player.bestQuestMoney;
        data.p2bestAdMoney = player.bestAdMoney;
        data.p2bestProducedMovie = player.bestProducedMovie;
        data.p2bestProducedRating = player.bestProducedRating;
        data.p2bestMovieAward = player.bestMovieAward;
        data.p2producedMovieGenre = player.producedMovieGenre;
        data.p2antenaFame = player.pAntenaFame;
        data.p2bansLeft = player.bansLeft;

		data.p2pPosX = player.transform.position.x;
		data.p2pPosY = -65.5f + (player.pFloor * Ma.floorHeight);
		data.p2pPosZ = player.transform.position.z;
		gc = player.GetComponent<IA>();
		data.ia2haveOrder = gc.haveOrder;
		data.ia2tTimeInt = gc.tTimeInt;
		data.ia2tTimeMax = gc.tTimeMax;
		data.ia2internalClock = gc.internalClock;
		data.ia2parrillaPlan = gc.parrillaPlan;
		data.ia2arrFluff = gc.arrFluff;
		data.ia2lastCheckLevel = gc.lastCheckLevel;
        data.ia2lastCheckTimes = gc.lastCheckTimes;
		data.ia2iaBlocked = gc.iaBlocked;
        data.ia2iaMinutes = gc.iaMinutes;
        data.ia2destineNPC = gc.destineNPC;
        data.ia2destFloor = gc.destFloor;

		data.adNumeral = Ma.Pa.adNumeral;
		data.marketingNumeral = Ma.Pa.marketingNumeral;
		data.arrMovies = Ma.S_Movies.arrMovies;
        data.arrPirateMovies = Ma.S_Movies.arrPirateMovies;
        data.arrXXXMovies = Ma.S_Movies.arrXXXMovies;
        data.arrAds = Ma.S_Ads.arrAds;
		data.arrFidelitys = Ma.S_News.arrFidelitys;

		data.AUdayAudience0 = Ma.Au.dayAudience0;
		data.AUdayAudience1 = Ma.Au.dayAudience1;
		data.AUdayAudience2 = Ma.Au.dayAudience2;
		data.AUdayAudienceAux = Ma.Au.dayAudienceAux;
		data.AUdayBlock = Ma.Au.dayBlock;
		data.channelAudienceBonus = Ma.Au.channelAudienceBonus;


		data.theList = Ma.GL.theList;
		data.listCount = Ma.GL.listCount;
		data.textIndex = Ma.GL.textIndex;

        // These writes go into the DirectorScript array that SaveData itself provides, so that
        // array must already have at least three slots. Load passes the same array to
        // RedoProductions.
        data.DirectorScript[0] = Ma.DirectorPictureArray[0].idScript;
        data.DirectorScript[1] = Ma.DirectorPictureArray[1].idScript;
        data.DirectorScript[2] = Ma.DirectorPictureArray[2].idScript;

		data.moneyMovement = Ma.Gr.moneyMovement;

		data.floorElevator = Ma.El.floorElevator;

		// Only reads pass through SaveDataBinder, so Serialize accepts any serializable type. A
		// new SaveData field whose type fails IsAllowed would still be written, but Load would
		// then reject every file that holds a value of it.
		bf.Serialize(file, data);
		file.Close();
		// timeScale is forced to 1 because WaitForSeconds counts scaled time; at a scale of 0 the
		// restart coroutine would never resume.
		if (restart) {
            Debug.Log("[GAMECONTROL] ++ SET RESTART ++");
			Time.timeScale = 1.0f;
			Coroutine miR = StartCoroutine (TimeoutRestart ());
		}
			
	}

	/// <summary>
	/// Waits one scaled second after the save file has been closed, then calls Ma.RestartGame.
	/// </summary>
	IEnumerator TimeoutRestart(){
		yield return new WaitForSeconds (1f);
        Debug.Log("[GAMECONTROL] ++ DO RESTART ++");
        Ma.RestartGame();
	}

	/// <summary>
	/// Base64-decodes the text, decrypts it with DES using the key and iv fields, and reads the
	/// plaintext back through StreamReader. Null or empty input throws ArgumentNullException before
	/// any decoding. Text that is not valid Base64 makes Convert.FromBase64String throw
	/// FormatException.
	/// </summary>
	public string Decrypt(string cryptedString)
	{
		if (string.IsNullOrEmpty(cryptedString))
		{
			throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
		}

		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));

        CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read);
		StreamReader reader = new StreamReader(cryptoStream);
		return reader.ReadToEnd();
	}

	/// <summary>
	/// Limits which types BinaryFormatter may create while reading saves and settings. Every
	/// Deserialize call in this class installs a new instance of it first.
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Resolves the type name and assembly name that the stream supplies. A name that does
			// not resolve, or a type that fails IsAllowed, throws SerializationException, which
			// each caller's catch treats as an unreadable file.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
			{
				throw new SerializationException("Type not allowed in save data: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// The check is recursive: arrays are judged by their element type, and generic types by
		/// every type argument plus their definition. List&lt;int&gt; passes because int is
		/// primitive and List&lt;&gt; lives in System.Collections.Generic. A List of a type from
		/// another assembly that matches none of these rules fails.
		/// </summary>
		private static bool IsAllowed(Type type)
		{
			if (type.IsArray) return IsAllowed(type.GetElementType());
			if (type.IsGenericType)
			{
				foreach (Type arg in type.GetGenericArguments())
				{
					if (!IsAllowed(arg)) return false;
				}
				type = type.GetGenericTypeDefinition();
				// Nullable<T> is accepted here only because T has already passed the argument
				// check above.
				if (type == typeof(Nullable<>)) return true;
			}
			// Any type declared in the same assembly as SaveData is accepted, including SaveData
			// and SavePrefs themselves.
			if (type.Assembly == typeof(SaveData).Assembly) return true;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan)) return true;
			// Any remaining type passes only if it belongs to System.Collections.Generic; all
			// other types, including other System types, are refused.
			return type.Namespace == "System.Collections.Generic";
		}
	}

	/// <summary>
	/// Passing the arguments to DateTime.Compare in reverse sorts newest first, so a file written
	/// at 10:00 comes before one written at 09:00.
	/// </summary>
	public class LastWriteTimeDescComparer : IComparer<FileInfo>
	{
		public int Compare(FileInfo x, FileInfo y)
		{
			FileInfo xInfo = (FileInfo)x;
			FileInfo yInfo = (FileInfo)y;

			return DateTime.Compare(yInfo.LastWriteTime, xInfo.LastWriteTime);
		}
	}

	/// <summary>
	/// Returns the newest LastWriteTime among autosave files. It returns DateTime.MinValue when the
	/// folder is null, does not exist, or holds no matching file.
	/// </summary>
	static DateTime GetLatestWriteTimeFromFileInDirectory(DirectoryInfo directoryInfo)
	{
		if (directoryInfo == null || !directoryInfo.Exists)
			return DateTime.MinValue;

		FileInfo[] files = directoryInfo.GetFiles("saveGame-auto" + "*" + ".etv");
		DateTime lastUpdate = DateTime.MinValue;

		foreach (FileInfo file in files)
		{
			if (file.LastWriteTime > lastUpdate)
				lastUpdate = file.LastWriteTime;
		}
		return lastUpdate;
	}

    /// <summary>
    /// Lists files matching "saveGame-auto*.etv" newest first, so index 0 is the latest autosave:
    /// Load tries it first and the pruning in Save keeps it. GetFiles throws if the folder does not
    /// exist.
    /// </summary>
    FileInfo[] GetAutosaves(DirectoryInfo directoryInfo)
    {
        FileInfo[] files = directoryInfo.GetFiles("saveGame-auto" + "*" + ".etv");
        Array.Sort(files, new LastWriteTimeDescComparer());
        return files;
    }


    /// <summary>
    /// Expects Ma.IsSavingLoadingGame to be true on entry. Each successful Deserialize clears it,
    /// and the failure branches test whether it is still set to decide that nothing could be read.
    /// The apply block further down runs only once it is false.
    /// </summary>
    public void Load()
	{
        FileInfo[] autosaves;
        int i;
        FileStream file;
        CryptoStream cryptoStream;
        BinaryFormatter bf;

        // Listed up front because two branches walk the same newest-first list: the fallback for
        // an unreadable manual slot and the branch for a missing one.
        autosaves = GetAutosaves(new DirectoryInfo(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame));

        // The manual slot takes priority; autosaves are tried only when it is missing or cannot be
        // read either way.
        if (File.Exists(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName))
        {

            // NORMAL LOAD
            if (Ma.DebugMode)
            {
                Debug.Log("[GAMECONTROL] +++ LOAD GAME +++");
            }

            file = File.Open(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName, FileMode.Open);
            bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            try
            {
                // The first attempt reads the manual slot as unencrypted BinaryFormatter data,
                // which is the format Save writes.
                saveData = (SaveData)bf.Deserialize(file);
                Ma.IsSavingLoadingGame = false;
                file.Close();

            }
            catch (Exception)
            {
                // The stream is closed and reopened so that the second attempt starts again from
                // the first byte of the file.
                file.Close();

                //CRYPT
                file = File.Open(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + fileName, FileMode.Open);


                // The second attempt treats the file as DES-encrypted with the key and iv fields.
                // Disposing the CryptoStream at the end of the using block also closes the file
                // under it.
                using (cryptoStream = new CryptoStream(file, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    try
                    {
                        saveData = (SaveData)bf.Deserialize(cryptoStream);
                        Ma.IsSavingLoadingGame = false;
                    }
                    catch (Exception ex3)
                    {
                        // The third attempt walks the autosaves newest first and stops at the
                        // first one that deserializes. Each one that fails is closed and skipped
                        // without logging.
                        for (i = 0; i < autosaves.Length; i++)
                        {
                            file = File.Open(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + autosaves[i].Name, FileMode.Open);
                            Debug.Log("[GAMECONTROL] AUTOSAVES-> " + autosaves[i].Name);
                            bf = new BinaryFormatter();
                            bf.Binder = new SaveDataBinder();
                            try
                            {
                                saveData = (SaveData)bf.Deserialize(file);
                                Ma.IsSavingLoadingGame = false;
                                file.Close();
                                break;
                            }
                            catch (Exception)
                            {
                            }
                            file.Close();
                        }

                        // If the flag is still set, the encrypted read and every autosave failed.
                        // The exception from the second attempt is logged and the corrupted-file
                        // screen is shown. The method then returns before any state is applied or
                        // RedoListsIfNull runs.
                        if (Ma.IsSavingLoadingGame)
                        {
                            UnityEngine.Debug.LogException(ex3);
                            Debug.LogError(ex3);
                            Ma.menu.DoCorruptedFile();
                            Ma.IsSavingLoadingGame = false;
                            return;
                        }
                    }
                }
            }

        }
        else if (autosaves.Length > 0)
        {
            // CORRUPT LOAD
            for (i = 0; i < autosaves.Length; i++)
            {
                file = File.Open(Application.persistentDataPath + "/" + Ma.Gc.FolderSaveGame + "/" + autosaves[i].Name, FileMode.Open);
                Debug.Log("[GAMECONTROL] AUTOSAVES-> " + autosaves[i].Name);
                bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                try
                {
                    saveData = (SaveData)bf.Deserialize(file);
                    Ma.IsSavingLoadingGame = false;
                    file.Close();
                    break;
                }
                catch (Exception)
                {
                }
                file.Close();
            }

            // Reached when there is no manual slot and no autosave could be read. As in the branch
            // above, the method returns before any state is applied.
            if (Ma.IsSavingLoadingGame)
            {
                Ma.menu.DoCorruptedFile();
                Ma.IsSavingLoadingGame = false;
                return;
            }
        }




        
        if (!Ma.IsSavingLoadingGame)
        {

            Ma.gameFinished = false;

            // SET MODS
            if (saveData.InstalledMods != null)
            {
                Ma.Gc.InstalledModsFromSavegame = saveData.InstalledMods;
            }

            // INIT
            if (!Ma.GameInitiated)
            {
                Ma.InitGame(false);
            }
            else
            {
                Ma.SetSpeed(1);
            }

            if (Ma.DebugMode)
            {
                Debug.Log("[GAMECONTROL] ++ LOAD GAME VARS ++");
            }
            Ma.Gc.Movies = saveData.movies;
            Ma.Gc.Ads = saveData.ads;
            Ma.Gc.Marketings = saveData.marketings;
            Ma.Gc.Workers = saveData.workers;
            Ma.Gc.Reporters = saveData.reporters;
            Ma.Gc.Scripts = saveData.scripts;
            Ma.Gc.Actors = saveData.actors;
            Ma.Gc.ProductionEvents = saveData.productionEvents;
            Ma.Gc.Quests = saveData.quests;
            Ma.Gc.Events = saveData.events;
            Ma.Gc.Upgrades = saveData.upgrades;
            Ma.Gc.Awards = saveData.awards;
            Ma.Gc.Fidelitys = saveData.fidelitys;
            Ma.Gc.FictionalMovies = saveData.fictionalMovies;

            // For a save without audienceRandomize, a replacement array of MaxAudiences entries is
            // built, each set to AudienceRandomizeBase. For example, with MaxAudiences 3 that
            // gives three copies of the base value.
            if (saveData.audienceRandomize == null)
            {
                saveData.audienceRandomize = new int[Ma.Gc.MaxAudiences];
                for (i = 0; i < Ma.Gc.MaxAudiences; i++)
                {
                    saveData.audienceRandomize[i] = Ma.Gc.AudienceRandomizeBase;
                }
            }

            Ma.Gc.AudienceRandomize = saveData.audienceRandomize;

            // A null aVgGc or fVgGc in the file keeps the current values rather than clearing
            // them.
            if (saveData.aVgGc != null)
            {
                Ma.Gc.AVgGc = saveData.aVgGc;
            }

            if (saveData.fVgGc != null)
            {
                Ma.Gc.FVgGc = saveData.fVgGc;
            }
            
			Ma.Gc.EventsSorted = saveData.eventsSorted;
			Ma.Gc.ActEvent = saveData.actEvent;
            Ma.Gc.Weather = saveData.weather;

			Ma.Gc.Tips = saveData.tips;
			Ma.Gc.TutorialDone = saveData.tutorialDone;
			Ma.Gc.TutorialActive = saveData.tutorialActive;

			Ma.Gc.DayPlayerAudience = saveData.dayPlayerAudience;
			Ma.Gc.DayPlayerAudienceIncrements = saveData.dayPlayerAudienceIncrements;
			Ma.Gc.DayGameAudience = saveData.dayGameAudience;
	
			Ma.Gc.AvailableWorkers = saveData.availableWorkers;
			Ma.Gc.AvailableActors = saveData.availableActors;

			Ma.Gc.MaxFame = saveData.maxFame;
			Ma.Gc.MaxAudience = saveData.maxAudience;

			Ma.Gc.GameDificulty = saveData.gameDificulty;

			Ma.Gc.ActBlock = saveData.actBlock;
			Ma.Gc.NewsOrder = saveData.newsOrder;
			Ma.Gc.NewsOrderMax = saveData.newsOrderMax;
            Ma.Gc.SlothUsed = saveData.slothUsed;
            Ma.Gc.CustomMode = saveData.customMode;

            // Saved custom options are copied in first, but a save that is not in custom mode
            // resets them right after, so only custom-mode saves keep them.
            if (saveData.customOptions != null)
            {
                Ma.Gc.CustomOptions = saveData.customOptions;
            }

            if (!Ma.Gc.CustomMode)
            {
                Ma.Gc.ResetCustomOptions();
            }

            Ma.Gc.EndlessMode = saveData.endlessMode;
            Ma.Gc.HackedMoney = saveData.hackedMoney;
            Ma.Gc.AntenaMap = saveData.antenaMap;

		Player player;
		IA gc;
		// ResetInitialPositions runs before the player fields are written, so anything it sets on
		// those fields is overwritten by the saved values below.
		Ma.ResetInitialPositions();
		
		//player 0
		player = Ma.Gc.Players[0];
		player.pInt = saveData.p0pInt;
		player.pName = saveData.p0pName;
		player.pChannelName = saveData.p0pChannelName;
		player.pChannelGenre = saveData.p0pChannelGenre;
		player.pChannelAudience = saveData.p0pChannelAudience;
		player.pMoney = saveData.p0pMoney;
		player.pFame = saveData.p0pFame;
		player.pQuestActive = saveData.p0pQuestActive;
		player.isHuman = saveData.p0isHuman;
		player.pBlocked = saveData.p0pBlocked;
		player.pStatus = saveData.p0pStatus;
		player.pStatusUnlocked = saveData.p0pStatusUnlocked;
		player.pNegativeNights = saveData.p0pNegativeNights;
		player.pMovies = saveData.p0pMovies;
		player.pAds = saveData.p0pAds;
		player.pFidelitys = saveData.p0pFidelitys;
		player.pMarketings = saveData.p0pMarketings;
		player.pWorkers = saveData.p0pWorkers;
        player.pScripts = saveData.p0pScripts;
		player.pEmails = saveData.p0pEmails;
		player.pEmailsUnsent = saveData.p0pEmailsUnsent;
        player.pQuests = saveData.p0pQuests;
		player.pInventory = saveData.p0pInventory;
		player.pMoviesAir = saveData.p0pMoviesAir;
		player.pUpgrades = saveData.p0Upgrades;
		player.upgradeWarning = saveData.p0pupgradeWarning;
		player.fanAudience = saveData.p0fanAudience;
		player.pRandom10 = saveData.p0pRandom10;
		player.pRandom10Order = saveData.p0pRandom10Order;
		player.pFloor = saveData.p0pFloor;
		player.pIdle = saveData.p0pIdle;
		player.pLoanStatus = saveData.p0pLoanStatus;
		player.pLoanType = saveData.p0pLoanType;
		player.pLoanExpireDay = saveData.p0pLoanExpireDay;
		player.pLoanExpireHour = saveData.p0pLoanExpireHour;
        player.pLoanExpireMinutes = saveData.p0pLoanExpireMinutes;
		player.pLoanMoney = saveData.p0pLoanMoney;
        player.pLoanInterest = saveData.p0pLoanInterest;
        player.pLoanUnblockDay = saveData.p0pLoanUnblockDay;
        player.bestAudience = saveData.p0bestAudience;
        player.bestMovie = saveData.p0bestMovie;
        player.bestQuestMoney = saveData.p0bestQuestMoney;
        player.bestAdMoney = saveData.p0bestAdMoney;
        player.bestProducedMovie = saveData.p0bestProducedMovie;
        player.bestProducedRating = saveData.p0bestProducedRating;
        player.bestMovieAward = saveData.p0bestMovieAward;
        player.producedMovieGenre = saveData.p0producedMovieGenre;

        // If the save has no antenaFame, the player's current value is kept; the same check
        // repeats for players 1 and 2.
        if (saveData.p0antenaFame != null)
        {
            player.pAntenaFame = saveData.p0antenaFame;
        }

        player.bansLeft = saveData.p0bansLeft;

		gc = player.GetComponent<IA>();
		gc.haveOrder = saveData.ia0haveOrder;
		gc.tTimeInt = saveData.ia0tTimeInt;
		gc.tTimeMax = saveData.ia0tTimeMax;
		gc.internalClock = saveData.ia0internalClock;
		gc.parrillaPlan = saveData.ia0parrillaPlan;
		gc.arrFluff = saveData.ia0arrFluff;
		gc.lastCheckLevel = saveData.ia0lastCheckLevel;
        gc.lastCheckTimes = saveData.ia0lastCheckTimes;
		gc.iaBlocked = saveData.ia0iaBlocked;
        gc.iaMinutes = saveData.ia0iaMinutes;


		//player 1
		player = Ma.Gc.Players[1];
		player.pInt = saveData.p1pInt;
		player.pName = saveData.p1pName;
		player.pChannelName = saveData.p1pChannelName;
		player.pChannelGenre = saveData.p1pChannelGenre;
		player.pChannelAudience = saveData.p1pChannelAudience;
		player.pMoney = saveData.p1pMoney;
		player.pFame = saveData.p1pFame;
		player.pQuestActive = saveData.p1pQuestActive;
		player.isHuman = saveData.p1isHuman;
		player.pBlocked = saveData.p1pBlocked;
		player.pStatus = saveData.p1pStatus;
		player.pStatusUnlocked = saveData.p1pStatusUnlocked;
		player.pNegativeNights = saveData.p1pNegativeNights;
		player.pMovies = saveData.p1pMovies;
		player.pAds = saveData.p1pAds;
		player.pFidelitys = saveData.p1pFidelitys;
		player.pMarketings = saveData.p1pMarketings;
		player.pWorkers = saveData.p1pWorkers;
        player.pScripts = saveData.p1pScripts;
		player.pEmails = saveData.p1pEmails;
		player.pEmailsUnsent = saveData.p1pEmailsUnsent;
        player.pQuests = saveData.p1pQuests;
		player.pInventory = saveData.p1pInventory;
		player.pMoviesAir = saveData.p1pMoviesAir;
		player.pUpgrades = saveData.p1Upgrades;
		player.upgradeWarning = saveData.p1pupgradeWarning;
		player.fanAudience = saveData.p1fanAudience;
		player.pRandom10 = saveData.p1pRandom10;
		player.pRandom10Order = saveData.p1pRandom10Order;
		player.pFloor = saveData.p1pFloor;
		player.pIdle = saveData.p1pIdle;
		player.pLoanStatus = saveData.p1pLoanStatus;
		player.pLoanType = saveData.p1pLoanType;
		player.pLoanExpireDay = saveData.p1pLoanExpireDay;
		player.pLoanExpireHour = saveData.p1pLoanExpireHour;
        player.pLoanExpireMinutes = saveData.p1pLoanExpireMinutes;
		player.pLoanMoney = saveData.p1pLoanMoney;
        player.pLoanInterest = saveData.p1pLoanInterest;
        player.pLoanUnblockDay = saveData.p1pLoanUnblockDay;
        player.bestAudience = saveData.p1bestAudience;
        player.bestMovie = saveData.p1bestMovie;
        player.bestQuestMoney = saveData.p1bestQuestMoney;
        player.bestAdMoney = saveData.p1bestAdMoney;
        player.bestProducedMovie = saveData.p1bestProducedMovie;
        player.bestProducedRating = saveData.p1bestProducedRating;
        player.bestMovieAward = saveData.p1bestMovieAward;
        player.producedMovieGenre = saveData.p1producedMovieGenre;

        if (saveData.p1antenaFame != null)
        {
            player.pAntenaFame = saveData.p1antenaFame;
        }

        player.bansLeft = saveData.p1bansLeft;

		gc = player.GetComponent<IA>();
		gc.haveOrder = saveData.ia1haveOrder;
		gc.tTimeInt = saveData.ia1tTimeInt;
		gc.tTimeMax = saveData.ia1tTimeMax;
		gc.internalClock = saveData.ia1internalClock;
		gc.parrillaPlan = saveData.ia1parrillaPlan;
		gc.arrFluff = saveData.ia1arrFluff;
		gc.lastCheckLevel = saveData.ia1lastCheckLevel;
        gc.lastCheckTimes = saveData.ia1lastCheckTimes;
		gc.iaBlocked = saveData.ia1iaBlocked;
        gc.iaMinutes = saveData.ia1iaMinutes;


		//player 2
		player = Ma.Gc.Players[2];
		player.pInt = saveData.p2pInt;
		player.pName = saveData.p2pName;
		player.pChannelName = saveData.p2pChannelName;
		player.pChannelGenre = saveData.p2pChannelGenre;
		player.pChannelAudience = saveData.p2pChannelAudience;
		player.pMoney = saveData.p2pMoney;
		player.pFame = saveData.p2pFame;
		player.pQuestActive = saveData.p2pQuestActive;
		player.isHuman = saveData.p2isHuman;
		player.pBlocked = saveData.p2pBlocked;
		player.pStatus = saveData.p2pStatus;
		player.pStatusUnlocked = saveData.p2pStatusUnlocked;
		player.pNegativeNights = saveData.p2pNegativeNights;
		player.pMovies = saveData.p2pMovies;
		player.pAds = saveData.p2pAds;
		player.pFidelitys = saveData.p2pFidelitys;
		player.pMarketings = saveData.p2pMarketings;
		player.pWorkers = saveData.p2pWorkers;
        player.pScripts = saveData.p2pScripts;
		player.pEmails = saveData.p2pEmails;
		player.pEmailsUnsent = saveData.p2pEmailsUnsent;
        player.pQuests = saveData.p2pQuests;
		player.pInventory = saveData.p2pInventory;
		player.pMoviesAir = saveData.p2pMoviesAir;
		player.pUpgrades = saveData.p2Upgrades;
		player.upgradeWarning = saveData.p2pupgradeWarning;
		player.fanAudience = saveData.p2fanAudience;
		player.pRandom10 = saveData.p2pRandom10;
		player.pRandom10Order = saveData.p2pRandom10Order;
		player.pFloor = saveData.p2pFloor;
		player.pIdle = saveData.p2pIdle;
		player.pLoanStatus = saveData.p2pLoanStatus;
		player.pLoanType = saveData.p2pLoanType;
		player.pLoanExpireDay = saveData.p2pLoanExpireDay;
		player.pLoanExpireHour = saveData.p2pLoanExpireHour;
        player.pLoanExpireMinutes = saveData.p2pLoanExpireMinutes;
		player.pLoanMoney = saveData.p2pLoanMoney;
        player.pLoanInterest = saveData.p2pLoanInterest;
        player.pLoanUnblockDay = saveData.p2pLoanUnblockDay;
        player.bestAudience = saveData.p2bestAudience;
        player.bestMovie = saveData.p2bestMovie;
        player.bestQuestMoney = saveData.p2bestQuestMoney;
        player.bestAdMoney = saveData.p2bestAdMoney;
        player.bestProducedMovie = saveData.p2bestProducedMovie;
        player.bestProducedRating = saveData.p2bestProducedRating;
        player.bestMovieAward = saveData.p2bestMovieAward;
        player.producedMovieGenre = saveData.p2producedMovieGenre;

        if (saveData.p2antenaFame != null)
        {
            player.pAntenaFame = saveData.p2antenaFame;
        }

        player.bansLeft = saveData.p2bansLeft;

		gc = player.GetComponent<IA>();
		gc.haveOrder = saveData.ia2haveOrder;
		gc.tTimeInt = saveData.ia2tTimeInt;
		gc.tTimeMax = saveData.ia2tTimeMax;
		gc.internalClock = saveData.ia2internalClock;
		gc.parrillaPlan = saveData.ia2parrillaPlan;
		gc.arrFluff = saveData.ia2arrFluff;
		gc.lastCheckLevel = saveData.ia2lastCheckLevel;
        gc.lastCheckTimes = saveData.ia2lastCheckTimes;
		gc.iaBlocked = saveData.ia2iaBlocked;
        gc.iaMinutes = saveData.ia2iaMinutes;
		
		// The first player flagged as human becomes the hero. If neither player 0 nor player 1 is
		// human, player 2 is chosen without checking its own flag.
		if (saveData.p0isHuman)
		{
			Ma.SetHero(0,false);
		}
		else if (saveData.p1isHuman)
		{
			Ma.SetHero(1,false);
		}
		else
		{
			Ma.SetHero(2,false);
		}
		// Position is set first, then the IA component and the animator are reset. destineNPC and
		// destFloor are written only after ResetPlayer, so the saved values remain even if that
		// call changes these fields; players 1 and 2 follow the same order.
		Ma.Gc.Players[0].transform.position = new Vector3(saveData.p0pPosX,saveData.p0pPosY,saveData.p0pPosZ);
		Ma.Gc.Players[0].GetComponent<IA>().ResetPlayer();
		Ma.Gc.Players[0].ResetAnimator();
        Ma.Gc.Players[0].GetComponent<IA>().destineNPC = saveData.ia0destineNPC;
        Ma.Gc.Players[0].GetComponent<IA>().destFloor = saveData.ia0destFloor;

		
		Ma.Gc.Players[1].transform.position = new Vector3(saveData.p1pPosX,saveData.p1pPosY,saveData.p1pPosZ);
		Ma.Gc.Players[1].GetComponent<IA>().ResetPlayer();
		Ma.Gc.Players[1].ResetAnimator();
        Ma.Gc.Players[1].GetComponent<IA>().destineNPC = saveData.ia1destineNPC;
        Ma.Gc.Players[1].GetComponent<IA>().destFloor = saveData.ia1destFloor;


		Ma.Gc.Players[2].transform.position = new Vector3(saveData.p2pPosX,saveData.p2pPosY,saveData.p2pPosZ);
		Ma.Gc.Players[2].GetComponent<IA>().ResetPlayer();
		Ma.Gc.Players[2].ResetAnimator();
        Ma.Gc.Players[2].GetComponent<IA>().destineNPC = saveData.ia2destineNPC;
        Ma.Gc.Players[2].GetComponent<IA>().destFloor = saveData.ia2destFloor;
		
		Ma.Pa.adNumeral = saveData.adNumeral;
		Ma.Pa.marketingNumeral = saveData.marketingNumeral;
		Ma.S_Movies.arrMovies = saveData.arrMovies;
        Ma.S_Movies.arrPirateMovies = saveData.arrPirateMovies;
        Ma.S_Movies.arrXXXMovies = saveData.arrXXXMovies;
        Ma.S_Ads.arrAds = saveData.arrAds;
		Ma.S_News.arrFidelitys = saveData.arrFidelitys;

		Ma.Au.dayAudience0 = saveData.AUdayAudience0;
		Ma.Au.dayAudience1 = saveData.AUdayAudience1;
		Ma.Au.dayAudience2 = saveData.AUdayAudience2;
		Ma.Au.dayAudienceAux = saveData.AUdayAudienceAux;
		Ma.Au.dayBlock = saveData.AUdayBlock;
		Ma.Au.channelAudienceBonus = saveData.channelAudienceBonus;

		Ma.Gr.moneyMovement = saveData.moneyMovement;
		// The clock is restored after the players and before the refresh calls below.
		Ma.Gt.tDay = saveData.tDay;
		Ma.Gt.tHours = saveData.tHours;
		Ma.Gt.tMinutes = saveData.tMinutes;
		Ma.Gt.tTimeInt = saveData.tTimeInt;


		Ma.MaxFameAdjustment ();
		Ma.HideBocadillos ();
		Ma.Up.CheckUpgrades ();
		Ma.Wo.ReposWorkers ();
        // DirectorScript is the three-slot array that Save filled from DirectorPictureArray.
        Ma.Scs.RedoProductions(saveData.DirectorScript);
		Ma.lights.UpdateLights (Ma.GetActHour());
        Ma.Bg.UpdateBackground(Ma.GetActHour());
		Ma.La.RefreshUI ();
		Ma.Gt.FormatTime ();
		Ma.Telephone.RefeshEmail ();
		// The phone is shown again only if it was open; the emails are hidden in either case.
		if (Ma.Telephone.opened) {
			Ma.Telephone.ShowPhone ();
		}
		Ma.Telephone.HideEmails ();
		Ma.IsDayScreen=true;
		Ma.menu.HideMenu ();
        if (Ma.DebugMode)
        {
            Debug.Log("ELEVATOR->" + saveData.floorElevator);
        }
        Ma.El.ReposCamera();
        Ma.El.ReposElevator(saveData.floorElevator);
		// An ActBlock outside the range -1 to TotBlocks-1 sets the clock to THoursMax:00 and
		// advances to the next day. For example, with TotBlocks 8, an ActBlock of 8 or -2 triggers
		// NextDay, while any value from -1 through 7 only shows the load mask.
		if (Ma.Gc.ActBlock >= Ma.Gc.TotBlocks || Ma.Gc.ActBlock < -1) {
			Ma.Gt.tMinutes = 0;
			Ma.Gt.tHours = Ma.Gc.THoursMax;
			Ma.NextDay ();
		} else {
			Ma.ShowMaskLoad ();
		}
		// The Replace calls run in both cases, after any NextDay.
		Ma.Mo.ReplaceMovies ();
		Ma.Ads.ReplaceAds ();
		Ma.PEs.ReplaceEvents ();
		Ma.Em.ReplaceEmails ();
		Ma.FIs.ReplaceNews ();
		Ma.Au.showTvData ();
        }
        // The flag is cleared on every path that reaches this point, and RedoListsIfNull also runs
        // when the apply block above was skipped.
        Ma.IsSavingLoadingGame = false;
		Ma.RedoListsIfNull ();
	}

	/// <summary>
	/// When parameters is true, the current settings and player/channel names are written. When
	/// false, defaults are written: language 0, every toggle on, both volumes at 100, blank names
	/// and a 0 by 0 Android screen. The file is plain BinaryFormatter data and replaces any
	/// existing settings file.
	/// </summary>
	public void SavePrefs(bool parameters)
	{
        if (Ma.DebugMode)
        {
            Debug.Log("[GAMECONTROL] ++ SAVE PLAYER PREFS ++");
        }
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/" + fileNamePrefs);

        SavePrefs data = new SavePrefs();
        data.Version = Ma.Version;

		if (parameters) {
            data.ConfigLang = Ma.Gc.Lang;
			data.ConfigTutorial = Ma.ConfigTutorial;
            data.ConfigLights = Ma.ConfigLights;
            data.ConfigSound = Ma.ConfigSound;
            data.ConfigSoundBSO = Ma.ConfigSoundBSO;
            data.ConfigSoundEffects = Ma.ConfigSoundEffects;
            data.ConfigSmiles = Ma.ConfigSmiles;
            data.ConfigVolumeSound = Ma.ConfigVolumeSound;
            data.ConfigVolumeEffects = Ma.ConfigVolumeEffects;
            data.P0Name = Ma.namesP[0, 0];
			data.P0CName = Ma.namesP[0, 1];
			data.P1Name = Ma.namesP[1, 0];
			data.P1CName = Ma.namesP[1, 1];
			data.P2Name = Ma.namesP[2, 0];
			data.P2CName = Ma.namesP[2, 1];

            data.AndroidScreenWidth = Ma.Gc.AndroidScreenWidth;
            data.AndroidScreenHeight = Ma.Gc.AndroidScreenHeight;

		} else {
            // LoadPrefs skips blank names, so with these defaults whatever namesP already holds
            // stays in use.
            data.ConfigLang = 0;
            data.ConfigTutorial = true;
			data.ConfigLights = true;
			data.ConfigSound = true;
            data.ConfigSoundBSO = true;
            data.ConfigSoundEffects = true;
            data.ConfigSmiles = true;
			data.ConfigVolumeSound = 100;
            data.ConfigVolumeEffects = 100;

			data.P0Name = string.Empty;
			data.P0CName = string.Empty;
			data.P1Name = string.Empty;
			data.P1CName = string.Empty;
			data.P2Name = string.Empty;
            data.P2CName = string.Empty;

            data.AndroidScreenWidth = 0;
            data.AndroidScreenHeight = 0;
		}

        // The mod list is written in both cases, so resetting to defaults keeps the installed
        // mods.
        data.InstalledMods = Ma.Gc.InstalledMods;
        bf.Serialize(file, data);
		file.Close();

	}

	/// <summary>
	/// Applies the settings file to live state when it exists. When it does not, the method only
	/// writes a default file through SavePrefs(false), and the current in-memory settings are left
	/// unchanged.
	/// </summary>
	public void LoadPrefs()
	{

		if (File.Exists(Application.persistentDataPath + "/" + fileNamePrefs))
		{
            if (Ma.DebugMode)
            {
                Debug.Log("[GAMECONTROL] ++ LOAD PLAYER PREFS ++");
            }
            SavePrefs savePrefs;
			BinaryFormatter bf = new BinaryFormatter();
			// Reads go through SaveDataBinder here too, so a settings file that holds a refused
			// type ends up in the catch.
			bf.Binder = new SaveDataBinder();
			FileStream file = File.Open(Application.persistentDataPath + "/" + fileNamePrefs, FileMode.Open);
			try {
				savePrefs = (SavePrefs)bf.Deserialize (file);
				Ma.Gc.Lang = savePrefs.ConfigLang;
				Ma.ConfigTutorial = savePrefs.ConfigTutorial;
                Ma.ConfigLights = savePrefs.ConfigLights;
                Ma.ConfigSound = savePrefs.ConfigSound;
                Ma.ConfigSoundBSO = savePrefs.ConfigSoundBSO;
                Ma.ConfigSoundEffects = savePrefs.ConfigSoundEffects;
                Ma.ConfigSmiles = savePrefs.ConfigSmiles;
                Ma.ConfigVolumeSound = savePrefs.ConfigVolumeSound;
                Ma.ConfigVolumeEffects = savePrefs.ConfigVolumeEffects;
                // A blank or whitespace-only name keeps the current entry in namesP. A null name
                // makes Trim throw, which sends the whole read to the catch below.
                if (savePrefs.P0Name.Trim() != string.Empty)
                {
                    Ma.namesP[0, 0] = savePrefs.P0Name;
                }
				if (savePrefs.P1Name.Trim() != string.Empty)
                {
                    Ma.namesP[1, 0] = savePrefs.P1Name;
                }
				if (savePrefs.P2Name.Trim() != string.Empty)
                {
                    Ma.namesP[2, 0] = savePrefs.P2Name;
                }
                if (savePrefs.P0CName.Trim() != string.Empty)
                {
                    Ma.namesP[0, 1] = savePrefs.P0CName;
                }
                if (savePrefs.P1CName.Trim() != string.Empty)
                {
                    Ma.namesP[1, 1] = savePrefs.P1CName;
                }
                if (savePrefs.P2CName.Trim() != string.Empty)
                {
                    Ma.namesP[2, 1] = savePrefs.P2CName;
                }

                if (savePrefs.InstalledMods != null)
                {
                    Ma.Gc.InstalledMods = savePrefs.InstalledMods;
                }

                // The stored screen size is applied only on Android; on other platforms it is
                // ignored.
                if (Ma.Gc.IsAndroid)
                {
                    Ma.Gc.AndroidScreenWidth = savePrefs.AndroidScreenWidth;
                    Ma.Gc.AndroidScreenHeight = savePrefs.AndroidScreenHeight;
                }

				file.Close();
			}
			catch (Exception e)
			{
                // Any failure, including a type refused by SaveDataBinder, deletes the settings
                // file so that the next call writes defaults. Settings copied before the failing
                // step stay applied.
                Debug.LogError("-->" + e + "Exception caught in encoding");
				file.Close();
                RemovePrefs();
				return;
			}
		}
		else
		{
			SavePrefs(false);
		}
	}

}
