/*
 * Connects the game to Steamworks for three jobs: Workshop mod upload and listing, user stats with
 * achievements, and three leaderboards. Start registers the Steam callbacks and call results,
 * starts the asynchronous leaderboard lookups and requests current stats. Results arrive later
 * through the On* handlers, which fill the board handles, the mod lists and the st_ counters. The
 * stat writers do nothing until the stats-received callback has run InitStats and set gotStats.
 * Mod listing is chained: GetMods asks for subscribed items, and its handler builds modList and
 * then calls GetModsOwner, whose handler builds the matching owner lists that the edit path of
 * UploadMod reads by index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Steamworks;
public class SteamFunctions : MonoBehaviour {

	//reference steam
	public MainClass Ma;
	
	//leadboards
	protected CallResult<LeaderboardFindResult_t> m_LeaderboardFindResult;
    /// <summary>
    /// Each board has its own find and upload call result, so the three lookups started in Start
    /// can be in flight together, and each reply reaches the handler that stores its own handle.
    /// </summary>
    protected CallResult<LeaderboardFindResult_t> m_ProduceboardFindResult;
    protected CallResult<LeaderboardFindResult_t> m_AudienceboardFindResult;
    protected CallResult<LeaderboardScoreUploaded_t> m_LeaderboardScoreUploaded;
    protected CallResult<LeaderboardScoreUploaded_t> m_ProduceboardScoreUploaded;
    protected CallResult<LeaderboardScoreUploaded_t> m_AudienceboardScoreUploaded;
	/// <summary>
	/// Board handles stay at their default value until the matching find handler records a found
	/// board, so an upload sent before that point goes out with the default handle.
	/// </summary>
	private SteamLeaderboard_t scoreboard;
    private SteamLeaderboard_t produceboard;
    private SteamLeaderboard_t audienceboard;
	
	// stats and achievements
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserStatsUnloaded_t> m_UserStatsUnloaded;
    private CallResult<UserStatsReceived_t> UserStatsReceived;
    private CallResult<GlobalStatsReceived_t> GlobalStatsReceived;
	/// <summary>
	/// Becomes true only inside InitStats. Every Stat* writer checks it, so progress recorded
	/// before Steam has delivered the user's stats is dropped and can't overwrite the server values
	/// with local zeros.
	/// </summary>
	private bool gotStats = false;
	/// <summary>
	/// Local copies of the Steam stats. InitStats loads them, and the Stat* methods increment them
	/// and then push the new value back with SetStat.
	/// </summary>
	public int st_movies_buy = 0;
	public int st_movies_sell = 0;
    public int st_movies_produced_movie = 0;
    public int st_movies_produced_movie_0 = 0;
    public int st_movies_produced_movie_1 = 0;
    public int st_movies_produced_movie_2 = 0;
    public int st_movies_produced_movie_3 = 0;
    public int st_movies_produced_movie_4 = 0;
    public int st_movies_produced_movie_5 = 0;
    public int st_movies_produced_movie_6 = 0;
    public int st_movies_produced_movie_7 = 0;
    public int st_movies_produced_movie_8 = 0;
    public int st_movies_produced_movie_9 = 0;
    public int st_movies_produced_movie_10 = 0;
    public int st_movies_produced_movie_11 = 0;
    public int st_movies_produced_tvshow = 0;
    public int st_movies_produced_tvshow_0 = 0;
    public int st_movies_produced_tvshow_1 = 0;
    public int st_movies_produced_tvshow_2 = 0;
    public int st_movies_produced_tvshow_3 = 0;
    public int st_movies_produced_tvshow_4 = 0;
    public int st_movies_produced_tvshow_5 = 0;
    public int st_movies_produced_tvshow_6 = 0;
    public int st_movies_produced_tvshow_7 = 0;
    public int st_movies_produced_tvshow_8 = 0;
    public int st_movies_produced_tvshow_9 = 0;
    public int st_movies_produced_tvshow_10 = 0;
    public int st_movies_produced_tvshow_11 = 0;
	public int st_days_played = 0;
	public int st_audience_best = 0;
	public int st_audience_average = 0;
	public float st_movies_produced_best = 0f;
    public int st_awards_won = 0;
    public int st_awards_best_movie = 0;
	public int st_days_best_audience = 0;
	/// <summary>
	/// Achievement API names are this prefix plus the number passed in, so UnlockAchievement(7)
	/// uses "ETV_ACHV_7".
	/// </summary>
	private string achvTxt = "ETV_ACHV_";
	/// <summary>
	/// Per-session cache with one slot per achievement number, set to 1 once an unlock has been
	/// handled. It is allocated with 50 slots in Start, so achievement numbers must stay within
	/// 0..49.
	/// </summary>
	private int[] isUnlocked;
	
	//mods
	protected PublishedFileId_t m_PublishedFileId;
    /// <summary>
    /// A single update handle is shared by ItemUploadEdit and GetItemUpdateProgress, so only one
    /// upload or edit can be tracked at a time.
    /// </summary>
    private UGCUpdateHandle_t m_UGCUpdateHandle;
    /// <summary>
    /// Separate query handles for the subscribed and the owned lists, because the two queries
    /// overlap in time: GetModsOwner is sent from the handler of the first query.
    /// </summary>
    private UGCQueryHandle_t m_UGCQueryHandle;
    private UGCQueryHandle_t m_UGCQueryHandleOwner;
    /// <summary>
    /// Each call result routes one asynchronous Steam reply to one handler. A later Set on the same
    /// object replaces the pending call it is waiting for.
    /// </summary>
    protected CallResult<CreateItemResult_t> OnCreateItemResultCallResult;
    protected CallResult<SteamUGCQueryCompleted_t> OnSteamUGCQueryCompletedCallResult;
    protected CallResult<SteamUGCQueryCompleted_t> OnSteamUGCQueryCompletedOwnerCallResult;
    protected CallResult<SteamUGCRequestUGCDetailsResult_t> OnSteamUGCRequestUGCDetailsResultCallResult;
    protected CallResult<SubmitItemUpdateResult_t> OnSubmitItemUpdateResultCallResult;
    protected Callback<DownloadItemResult_t> m_DownloadItemResult;
    /// <summary>
    /// Base address for the Steam overlay page of a new item. The published file id is appended to
    /// it when the legal agreement still has to be accepted.
    /// </summary>
    protected string SteamCommunityURL = "steam://url/CommunityFilePage/";
	
	/// <summary>
	/// Upload inputs filled by the menu before UploadMod is called. ItemUploadEdit copies them onto
	/// the update handle.
	/// </summary>
	public string modUploadTitle;
    public string modUploadDescription;
    public string modUploadFolder;
    public string modUploadImage;
    public string modUploadMeta;
    /// <summary>
    /// Each flag adds one fixed tag name when it equals exactly 1; any other value leaves that tag
    /// out.
    /// </summary>
    public int tag0, tag1, tag2, tag3, tag4;
	
	/// <summary>
	/// Owned mods and their published ids are appended together, so index i in both lists describes
	/// the same item, and the menu dropdown index selects from modListOwnerId.
	/// </summary>
	public List<Mod> modListOwner;
	public List<PublishedFileId_t> modListOwnerId;
	public List<Mod> modList;
	public string steamModPath = string.Empty;
	public string localModPath = string.Empty;
    /// <summary>
    /// Sprites keyed by image url, with a second smaller sprite under url + "_s". DownloadModImg
    /// fills it.
    /// </summary>
    public Dictionary<string, Sprite> modSprite;
	/// <summary>
	/// Remembers whether the last UploadMod call edited an existing item or created a new one.
	/// </summary>
	private bool isEdit = false;
	
	//website
	private string urlWorkshop = "http://steamcommunity.com/app/YOUR_APP_ID/workshop/";
    /// <summary>
    /// The numeric published file id is appended to this base to build each mod's Workshop page
    /// address.
    /// </summary>
    private string urlWorkshopMod = "http://steamcommunity.com/sharedfiles/filedetails/?id=";
    private string urlModForum = "http://steamcommunity.com/app/YOUR_APP_ID/discussions/4/";
    private string urlWorkshopAgreement = "http://steamcommunity.com/sharedfiles/workshoplegalagreement";

	//init steam
    void Start() {
		
        // When Steam isn't initialized, none of the handlers, the achievement cache or the sprite
        // dictionary are created, so those fields stay null.
        if (SteamManager.Initialized) {
			
			//mods
			m_DownloadItemResult = Callback<DownloadItemResult_t>.Create(OnDownloadItemResult);
            OnCreateItemResultCallResult = CallResult<CreateItemResult_t>.Create(OnCreateItemResult);//creacion item
            OnSubmitItemUpdateResultCallResult = CallResult<SubmitItemUpdateResult_t>.Create(OnSubmitItemUpdateResult);//actualizacion item
            OnSteamUGCQueryCompletedCallResult = CallResult<SteamUGCQueryCompleted_t>.Create(OnSteamUGCQueryCompleted);//lista mods
            OnSteamUGCQueryCompletedOwnerCallResult = CallResult<SteamUGCQueryCompleted_t>.Create(OnSteamUGCQueryCompletedOwner);//lista mods
			
			//leaderboards
			m_LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
            m_LeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
            // FindLeaderboard only starts a lookup. The handle is stored later by
            // OnLeaderboardFindResult once Steam replies.
            SteamAPICall_t findLeaderboard = SteamUserStats.FindLeaderboard("Scoreboard");
            m_LeaderboardFindResult.Set(findLeaderboard);

            // second
            m_ProduceboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult2);
            m_ProduceboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded2);
            SteamAPICall_t findLeaderboard2 = SteamUserStats.FindLeaderboard("BestMovieProduced");
            m_ProduceboardFindResult.Set(findLeaderboard2);

            // third
            m_AudienceboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult3);
            m_AudienceboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded3);
            SteamAPICall_t findLeaderboard3 = SteamUserStats.FindLeaderboard("BestAudienceAchieved");
            m_AudienceboardFindResult.Set(findLeaderboard3);
			
			//stats and achievements
			m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
			m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
			m_UserStatsUnloaded = Callback<UserStatsUnloaded_t>.Create(OnUserStatsUnloaded);
			UserStatsReceived = CallResult<UserStatsReceived_t>.Create(OnUserStatsReceived);
			GlobalStatsReceived = CallResult<GlobalStatsReceived_t>.Create(OnGlobalStatsReceived);
			
			// 50 slots, all cleared to 0, meaning no achievement has been handled this session.
			isUnlocked = new int[50];
			for(int i=0; i<50; i++){
				isUnlocked[i] = 0;
			}
			
			// Requesting stats here leads to the UserStatsReceived callback, which runs InitStats
			// and enables the stat writers.
			InitSteamStats();
			modSprite = new Dictionary<string, Sprite>();
        }
    }
	
	/// <summary>
	/// Starts or restarts loading the user's stats. ResetStats also calls it so the local counters
	/// reload after a reset.
	/// </summary>
	public void InitSteamStats(){
		if (Ma.Gc.IsTablet)
			return;
		SteamUserStats.RequestCurrentStats();
	}

	//open links to workshop
    public void WebGotoLegal(){
        // Uses the Steam overlay when Steam is running and the system browser otherwise. The three
        // link methods below follow the same choice.
        if(SteamManager.Initialized)
            SteamFriends.ActivateGameOverlayToWebPage(urlWorkshopAgreement);
        else
            Application.OpenURL(urlWorkshopAgreement);
    }

    public void WebGotoWorkshop()
    {
        if (SteamManager.Initialized)
            SteamFriends.ActivateGameOverlayToWebPage(urlWorkshop);
        else
			Application.OpenURL(urlWorkshop);
    }

    public void WebGotoWorkshopForums()
    {
        if (SteamManager.Initialized)
            SteamFriends.ActivateGameOverlayToWebPage(urlModForum);
        else
            Application.OpenURL(urlModForum);
    }

    /// <summary>
    /// Opens whatever address the caller passes, such as the mUrl built for each mod.
    /// </summary>
    public void WebGotoWorkshopMod(string url)
    {
        if (SteamManager.Initialized)
            SteamFriends.ActivateGameOverlayToWebPage(url);
        else
            Application.OpenURL(url);
    }

    //upload mod
    public void UploadMod(bool isEditParam) {
		// Creating an item is asynchronous and its content is set only after the item exists,
		// while editing goes straight to the update step with an id that is already known.
		if (Ma.Gc.IsTablet)
			return;
		isEdit = isEditParam;
		if (!isEdit)
		{
	        // The new item's id arrives in OnCreateItemResult, which then continues with
	        // ItemUploadEdit.
	        SteamAPICall_t handle = SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeFirst);
	        OnCreateItemResultCallResult.Set(handle);
			Debug.Log("UPLOADING");
		}else{
			// Reads the owned id at the dropdown position, so GetModsOwner must have filled
			// modListOwnerId, and the dropdown must list items in the same order.
			this.ItemUploadEdit(SteamUtils.GetAppID(), modListOwnerId[Ma.menu.dropdownSelectedValue]);
			Debug.Log("EDITING");
		}
    }

    /// <summary>
    /// Maps a failed creation to a menu status code: not logged on gives 2, insufficient privilege
    /// gives 3 and timeout gives 4. The legal-agreement branch is reached only when none of these
    /// three errors occurred, so an OK result that still needs the agreement opens the overlay,
    /// sets status 5 and also goes on to upload.
    /// </summary>
    private void OnCreateItemResult(CreateItemResult_t pCallback, bool bIOFailure) {
		Debug.Log("[" + CreateItemResult_t.k_iCallback + " - CreateItemResult_t] - " + pCallback.m_eResult + " -- " + pCallback.m_nPublishedFileId + " -- " + pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement);
        // Stored before the result is checked, so on failure it holds whatever id Steam returned
        // with the error.
        m_PublishedFileId = pCallback.m_nPublishedFileId;
		
		if(pCallback.m_eResult == EResult.k_EResultNotLoggedOn)
			Ma.menu.ModifyUploadStatus(2, 0);
		else if(pCallback.m_eResult == EResult.k_EResultInsufficientPrivilege)
			Ma.menu.ModifyUploadStatus(3, 0);
		else if(pCallback.m_eResult == EResult.k_EResultTimeout)
			Ma.menu.ModifyUploadStatus(4, 0);
		else if(pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement) {
            // Opens the new item's page in the overlay, where the user can accept the agreement.
            SteamFriends.ActivateGameOverlayToWebPage(SteamCommunityURL + m_PublishedFileId);
			Ma.menu.ModifyUploadStatus(5, 0);
		}
		
		// Only a successful creation goes on to set content and submit.
		if(pCallback.m_eResult == EResult.k_EResultOK)
			this.ItemUploadEdit(SteamUtils.GetAppID(), m_PublishedFileId);
    }
	
	/// <summary>
	/// Starts one update, applies title, description, content folder, preview image, metadata and
	/// tags to it, and then submits. Steam keeps the values set on the handle until
	/// SubmitItemUpdate, so every setter must run before the submit call.
	/// </summary>
	private void ItemUploadEdit(AppId_t appId, PublishedFileId_t pubId){
			
		if (Ma.Gc.IsTablet)
			return;
		
		// Overwrites the shared handle that GetItemUpdateProgress polls.
		m_UGCUpdateHandle = SteamUGC.StartItemUpdate(appId, pubId);
				
		// The boolean results of the setters are kept but not checked. A failed setter doesn't
		// stop the submit.
		bool title = SteamUGC.SetItemTitle(m_UGCUpdateHandle, modUploadTitle);
		bool description = SteamUGC.SetItemDescription(m_UGCUpdateHandle, modUploadDescription);
		bool content = SteamUGC.SetItemContent(m_UGCUpdateHandle, modUploadFolder);
		bool preview = SteamUGC.SetItemPreview(m_UGCUpdateHandle, modUploadImage);
        bool meta = SteamUGC.SetItemMetadata(m_UGCUpdateHandle, modUploadMeta); 
		
		// Builds the tag list from the five flags. For example, tag0 = 1 and tag3 = 1 give
		// {"Movies", "News"}.
		List<string> tags = new List<string>();
		if(tag0 == 1)
            tags.Add("Movies");
		if(tag1 == 1)
            tags.Add("Advertisement");
		if(tag2 == 1)
            tags.Add("Actors");
		if(tag3 == 1)
            tags.Add("News");
		if(tag4 == 1)
            tags.Add("Configuration");
		
		// Tags are set only when at least one flag is on, so an update with no flags leaves the
		// tags as they were.
		if(tags.Count > 0) {
			bool setTags = SteamUGC.SetItemTags(m_UGCUpdateHandle, tags);
		}

		// An empty change note is sent with the update.
		SteamAPICall_t handle = SteamUGC.SubmitItemUpdate(m_UGCUpdateHandle, string.Empty);
		OnSubmitItemUpdateResultCallResult.Set(handle);
	}
	
	/// <summary>
	/// Reports 100 percent for any reply, including failure codes or bIOFailure. The result is only
	/// written to the log.
	/// </summary>
	private void OnSubmitItemUpdateResult(SubmitItemUpdateResult_t pCallback, bool bIOFailure) {
		Debug.Log("[" + SubmitItemUpdateResult_t.k_iCallback + " - SubmitItemUpdateResult_t] - " + pCallback.m_eResult + " -- " + pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement);
        Ma.menu.ModifyUploadStatus(1, 100);
    }
	
	/// <summary>
	/// Polls the shared update handle and turns the byte counts into a whole percent for the menu.
	/// Polling continues only while bytes remain. When BytesTotal is 0, the check BytesProcessed
	/// &lt; BytesTotal is false, so the division never runs.
	/// </summary>
	private void GetItemUpdateProgress() {
		if (Ma.Gc.IsTablet)
			return;

		ulong BytesProcessed;
		ulong BytesTotal;
		EItemUpdateStatus itemStatus = SteamUGC.GetItemUpdateProgress(m_UGCUpdateHandle, out BytesProcessed, out BytesTotal);

		Debug.Log("GetItemUpdateProgress(m_UGCUpdateHandle, out BytesProcessed, out BytesTotal) : " + itemStatus + " -- " + BytesProcessed + " -- " + BytesTotal);
		if(BytesProcessed < BytesTotal){
            // Rounds the percent down, so 512 of 2048 bytes gives floor(25.0) = 25, and 2047 of
            // 2048 gives 99.
            Ma.menu.ModifyUploadStatus(1, Mathf.FloorToInt((float)BytesProcessed / BytesTotal * 100));
            StartCoroutine(TimeOutProgress());
		}
	}
	
	/// <summary>
	/// Works with GetItemUpdateProgress: the coroutine polls first and then waits 0.1 ×
	/// Time.fixedDeltaTime seconds, which is 0.002 s with Unity's default fixed step of 0.02 s.
	/// Each poll that finds bytes remaining starts another one.
	/// </summary>
	IEnumerator TimeOutProgress(){
		GetItemUpdateProgress();
        yield return new WaitForSeconds(0.1f * Time.fixedDeltaTime);
	}
	
	/// <summary>
	/// Only logs the app id, item id and result of each finished item download. modList isn't
	/// refreshed here.
	/// </summary>
	private void OnDownloadItemResult(DownloadItemResult_t pCallback) {
		Debug.Log("[" + DownloadItemResult_t.k_iCallback + " - DownloadItemResult_t] - " + pCallback.m_unAppID + " -- " + pCallback.m_nPublishedFileId + " -- " + pCallback.m_eResult);
    }
	
	/// <summary>
	/// Returns false on tablets even when Steam is running.
	/// </summary>
	public bool SteamInitialized(){
		
		if (Ma.Gc.IsTablet)
			return false;
		
		if (SteamManager.Initialized) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Returns the Steam per-user data folder, or an empty string on tablets.
	/// </summary>
	public string GetLocalDirectory(){
		
		if (Ma.Gc.IsTablet)
			return string.Empty;
		
		string myValue = string.Empty;
        // The folder text is limited to 1024 characters, and the success flag isn't checked, so
        // the caller receives whatever string Steam wrote.
        bool myReturn = SteamUser.GetUserDataFolder(out myValue, 1024);
        return myValue;
	}
	
	/// <summary>
	/// First step of the listing chain. The reply goes to OnSteamUGCQueryCompleted, which then
	/// starts GetModsOwner.
	/// </summary>
	public void GetMods(){
		if (Ma.Gc.IsTablet)
			return;
		
		if (SteamManager.Initialized) {
			Debug.Log("[STEAM] GetMods()");
            // Asks for the current user's subscribed items that are ready to use, newest first,
            // for this app, page 1.
            m_UGCQueryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items_ReadyToUse, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t handle = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(handle);
		}
	}

    /// <summary>
    /// Lists items the current user published for this app, page 1. This is not limited to
    /// ready-to-use items, so the user can still edit one that isn't installed.
    /// </summary>
    public void GetModsOwner()
    {
        if (Ma.Gc.IsTablet)
            return;
        if (SteamManager.Initialized)
        {
            m_UGCQueryHandleOwner = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Published, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t handle = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandleOwner);
            OnSteamUGCQueryCompletedOwnerCallResult.Set(handle);
        }
    }
	
	/// <summary>
	/// Rebuilds both owner lists from scratch on each reply and then tells the menu to refresh its
	/// edit view. With zero results, the lists are left empty but the menu is still updated.
	/// </summary>
	private void OnSteamUGCQueryCompletedOwner(SteamUGCQueryCompleted_t pCallback, bool bIOFailure)
    {
        Debug.Log("[MODS OWNED -> " + pCallback.m_unNumResultsReturned + "]");
		
		// Fresh lists are created so entries from an earlier query are not left behind.
		modListOwner = new List<Mod>();
		modListOwnerId = new List<PublishedFileId_t>();
		SteamUGCDetails_t details;
		
		if(pCallback.m_unNumResultsReturned > 0){
			for(uint i=0; i<pCallback.m_unNumResultsReturned; i++){
				// Results are read by index 0..m_unNumResultsReturned-1 from the owner query
				// handle. The success flag isn't checked, so details hold whatever Steam returned
				// for that index.
				bool queryUGC = SteamUGC.GetQueryUGCResult(m_UGCQueryHandleOwner, i, out details);
				Mod item = new Mod();
				
				Debug.Log("[MOD] " + details.m_nPublishedFileId + " - " + details.m_rgchTitle);
				
				item.mName = details.m_rgchTitle;
				item.mDescription = details.m_rgchDescription;
				item.mAuthorId = details.m_ulSteamIDOwner;
				item.mUrl = urlWorkshopMod + details.m_nPublishedFileId;
                // Tags are lowercased before splitting, so "Movies,News" becomes ["movies",
                // "news"]. The installed list below keeps the original case.
                details.m_rgchTags = details.m_rgchTags.ToLower();
				if(details.m_rgchTags != string.Empty)
					item.mTags = details.m_rgchTags.Split(',');
				
				modListOwner.Add(item);
				modListOwnerId.Add(details.m_nPublishedFileId);
			}
			// The query handle is released only inside the non-empty branch.
			bool releaseState = SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandleOwner);
		}
		
		// Runs on every reply so the menu reflects the newest owner lists.
		Ma.menu.SetEditMods();
    }

    /// <summary>
    /// Builds modList from subscribed items that Steam reports as installed, starts a download for
    /// any item that is only partly on disk, releases the query and then chains to GetModsOwner.
    /// </summary>
    private void OnSteamUGCQueryCompleted(SteamUGCQueryCompleted_t pCallback, bool bIOFailure) {
		// Replaced on every reply, so items that are no longer subscribed drop out.
		modList = new List<Mod>();
		Debug.Log("[MODS INSTALLED -> "+pCallback.m_unNumResultsReturned+"]");
		
		SteamUGCDetails_t details;
		if(pCallback.m_unNumResultsReturned > 0){
			for(uint i=0; i<pCallback.m_unNumResultsReturned; i++){
				bool queryUGC = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out details);

				Debug.Log("[MOD] " + details.m_nPublishedFileId + " - " + details.m_rgchTitle);
				
				ulong sizeOnDisk;
                UInt32 timeStamp;
                string folder;
                // Fills the local install folder, size on disk and timestamp. The folder text is
                // limited to 10000 characters. Items that are not installed are skipped entirely.
                bool installedMod = SteamUGC.GetItemInstallInfo(details.m_nPublishedFileId, out sizeOnDisk, out folder, 10000, out timeStamp);
				if(installedMod){
					Mod item = new Mod();
					item.mName = details.m_rgchTitle;
					item.mDescription = details.m_rgchDescription;
					item.mAuthorId = details.m_ulSteamIDOwner;
					item.mUrl = urlWorkshopMod + details.m_nPublishedFileId;
					if (details.m_rgchTags != string.Empty)
						item.mTags = details.m_rgchTags.Split(',');
					// A size on disk smaller than the published file size means the copy is
					// incomplete. For example, 300 of 1000 bytes marks the item as downloading and
					// asks Steam to fetch it with high priority.
					if(sizeOnDisk < (ulong) details.m_nFileSize){
						item.mDownloading = true;
						bool downloaded = SteamUGC.DownloadItem(details.m_nPublishedFileId, true);
					}
					item.mFile = folder;
					modList.Add(item);
				}
			}
		}
		
		bool release = SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
		// Mods are reloaded only when the menu asked for a refresh. The flag is cleared first so
		// the reload happens once per request.
		if(Ma.menu.refreshingMods)
        {
            Ma.menu.refreshingMods = false;
			Ma.Mods.Workshop_LoadMods();
		}
		// Starts the second query only after the first has been handled, which keeps the two lists
		// from being built at the same time.
		GetModsOwner();
    }
	
	/// <summary>
	/// Downloads one image and stores two sprites from it: a large one under the url and a small
	/// one under url + "_s". The 120 and 40 sizes passed to TextureScale.Bilinear are the only
	/// difference between them.
	/// </summary>
	IEnumerator DownloadModImg(string url){

		// The 1×1 textures are placeholders that LoadImageIntoTexture replaces with the downloaded
		// image's size.
		Texture2D texture = new Texture2D(1,1);
        Texture2D textureS = new Texture2D(1, 1);
		WWW www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);
        TextureScale.Bilinear(texture, 120, 120);
		// The pivot is centred and pixelsPerUnit is 1, so sprite units equal texture pixels.
		Sprite image = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(0.5f,0.5f), 1);
		string textureName = url;
		// Dictionary.Add throws if the key already exists, so each url can be downloaded only once
		// per session.
		modSprite.Add(textureName, image);

        // The same download is decoded a second time into its own texture so the small sprite
        // doesn't share pixels with the large one.
        www.LoadImageIntoTexture(textureS);
        TextureScale.Bilinear(textureS, 40, 40);
        Sprite imageS = Sprite.Create(textureS, new Rect(0, 0, textureS.width, textureS.height), new Vector2(0.5f, 0.5f), 1);
        string textureNameS = url + "_s";
        modSprite.Add(textureNameS, imageS);
    }
	
	//stats / leaderboards / achievements
	private void InitStats(){
		
		// On tablets this returns before gotStats is set, so every Stat* writer stays inert there.
		if (Ma.Gc.IsTablet)
			return;
		
		// Set before the reads, which enables the writers even if a read below fails.
		gotStats = true;
		// Each API stat name maps to the field with the "st_" prefix. A stat Steam can't find
		// leaves the field at the value GetStat writes.
		SteamUserStats.GetStat("movies_buy", out st_movies_buy);
		SteamUserStats.GetStat("movies_sell", out st_movies_sell);
        SteamUserStats.GetStat("movies_produced_movie", out st_movies_produced_movie);
        SteamUserStats.GetStat("movies_produced_movie_0", out st_movies_produced_movie_0);
        SteamUserStats.GetStat("movies_produced_movie_1", out st_movies_produced_movie_1);
        SteamUserStats.GetStat("movies_produced_movie_2", out st_movies_produced_movie_2);
        SteamUserStats.GetStat("movies_produced_movie_3", out st_movies_produced_movie_3);
        SteamUserStats.GetStat("movies_produced_movie_4", out st_movies_produced_movie_4);
        SteamUserStats.GetStat("movies_produced_movie_5", out st_movies_produced_movie_5);
        SteamUserStats.GetStat("movies_produced_movie_6", out st_movies_produced_movie_6);
        SteamUserStats.GetStat("movies_produced_movie_7", out st_movies_produced_movie_7);
        SteamUserStats.GetStat("movies_produced_movie_8", out st_movies_produced_movie_8);
        SteamUserStats.GetStat("movies_produced_movie_9", out st_movies_produced_movie_9);
        SteamUserStats.GetStat("movies_produced_movie_10", out st_movies_produced_movie_10);
        SteamUserStats.GetStat("movies_produced_movie_11", out st_movies_produced_movie_11);
        SteamUserStats.GetStat("movies_produced_tvshow", out st_movies_produced_tvshow);
        SteamUserStats.GetStat("movies_produced_tvshow_0", out st_movies_produced_tvshow_0);
        SteamUserStats.GetStat("movies_produced_tvshow_1", out st_movies_produced_tvshow_1);
        SteamUserStats.GetStat("movies_produced_tvshow_2", out st_movies_produced_tvshow_2);
        SteamUserStats.GetStat("movies_produced_tvshow_3", out st_movies_produced_tvshow_3);
        SteamUserStats.GetStat("movies_produced_tvshow_4", out st_movies_produced_tvshow_4);
        SteamUserStats.GetStat("movies_produced_tvshow_5", out st_movies_produced_tvshow_5);
        SteamUserStats.GetStat("movies_produced_tvshow_6", out st_movies_produced_tvshow_6);
        SteamUserStats.GetStat("movies_produced_tvshow_7", out st_movies_produced_tvshow_7);
        SteamUserStats.GetStat("movies_produced_tvshow_8", out st_movies_produced_tvshow_8);
        SteamUserStats.GetStat("movies_produced_tvshow_9", out st_movies_produced_tvshow_9);
        SteamUserStats.GetStat("movies_produced_tvshow_10", out st_movies_produced_tvshow_10);
        SteamUserStats.GetStat("movies_produced_tvshow_11", out st_movies_produced_tvshow_11);
		SteamUserStats.GetStat("days_played", out st_days_played);
		SteamUserStats.GetStat("days_best_audience", out st_days_best_audience);
		SteamUserStats.GetStat("audience_best", out st_audience_best);
		SteamUserStats.GetStat("audience_average", out st_audience_average);
        SteamUserStats.GetStat("movies_produced_best", out st_movies_produced_best);
        SteamUserStats.GetStat("awards_won", out st_awards_won);
        SteamUserStats.GetStat("awards_best_movie", out st_awards_best_movie);
	}
	
	/// <summary>
	/// Clears the user's stats on Steam and then reloads them. The false argument keeps
	/// achievements.
	/// </summary>
	public void ResetStats() {
		
		if (Ma.Gc.IsTablet)
			return;
		
        if (SteamManager.Initialized)
        {
            SteamUserStats.ResetAllStats(false);
			// The two "best" fields are zeroed locally because their writers only push values
			// higher than the current one, and a stale high value would block new records until
			// the reload finishes.
			st_movies_produced_best = 0f;
			st_audience_best = 0;
			// Requests fresh stats, and the received callback reruns InitStats to refill every
			// counter.
			InitSteamStats();
        }
    }
	
    /// <summary>
    /// Commits every SetStat and SetAchievement made so far to Steam. It is called after each
    /// change so progress is saved right away.
    /// </summary>
    private void StoreStats() {
		if (Ma.Gc.IsTablet)
			return;
		SteamUserStats.StoreStats();
    }
	
	/// <summary>
	/// Returns the local counter, which stays 0 until stats have loaded.
	/// </summary>
	public int GetMovieBuy() {
		
		if (Ma.Gc.IsTablet)
			return 0;
		
		return st_movies_buy;
	}
	
	/// <summary>
	/// Each counter writer follows the same pattern: increment the local copy, write it with
	/// SetStat and store. Nothing happens before stats have loaded.
	/// </summary>
	public void StatMovieBuy() {
        if(gotStats) {
			st_movies_buy++;
            SteamUserStats.SetStat("movies_buy", st_movies_buy);
			StoreStats();
        }
    }

    /// <summary>
    /// Adds num rather than 1, so StatAwardsWon(3) on a stored 10 writes 13. A negative num lowers
    /// the stat.
    /// </summary>
    public void StatAwardsWon(int num)
    {
        if (gotStats)
        {
            st_awards_won = st_awards_won + num;
            SteamUserStats.SetStat("awards_won", st_awards_won);
            StoreStats();
        }
    }

    public void StatAwardsBestMovie()
    {
        if (gotStats)
        {
            st_awards_best_movie++;
            SteamUserStats.SetStat("awards_best_movie", st_awards_best_movie);
            StoreStats();
        }
    }

    /// <summary>
    /// Records a new best only when the rating is strictly higher. With a stored 7.5, a rating of
    /// 7.5 changes nothing and 8.0 is written and stored.
    /// </summary>
    public void StatMoviesProducedBest(float rating)
    {
        if (gotStats)
        {
            if(rating > st_movies_produced_best)
            {
                st_movies_produced_best = rating;
                SteamUserStats.SetStat("movies_produced_best", st_movies_produced_best);
                StoreStats();
            }
        }
    }
	
	public void StatDaysPlayed() {
        if(gotStats) {
			st_days_played++;
            SteamUserStats.SetStat("days_played", st_days_played);
			StoreStats();
        }
    }
	
	public void StatDaysBestAudience() {
        if(gotStats) {
			st_days_best_audience++;
            SteamUserStats.SetStat("days_best_audience", st_days_best_audience);
			StoreStats();
        }
    }
	
	/// <summary>
	/// Same strictly-higher rule as StatMoviesProducedBest: a num of 1200 against a best of 1500 is
	/// ignored.
	/// </summary>
	public void StatAudienceBest(int num) {
        if(gotStats) {
			if(num > st_audience_best){
				st_audience_best = num;
				SteamUserStats.SetStat("audience_best", st_audience_best);
				StoreStats();
			}
        }
    }

	/// <summary>
	/// No body, so calls change nothing and st_audience_average only changes through InitStats.
	/// </summary>
	public void StatAudienceAverage(int num){
	}
	
	public void StatMovieSell() {
        if(gotStats) {
			st_movies_sell++;
            SteamUserStats.SetStat("movies_sell", st_movies_sell);
			StoreStats();
        }
    }
	
	/// <summary>
	/// Always increments the total movie count, and increments the per-genre count only for genre 0
	/// through 11. A genre of 12 or -1 raises only the total. Both changes go out with a single
	/// StoreStats.
	/// </summary>
	public void StatProducedMovie(int genre) {
        UnityEngine.Debug.Log("STAT PRODUCED MOVIE ->" + genre);
        if (gotStats)
        {
			st_movies_produced_movie++;
            SteamUserStats.SetStat("movies_produced_movie", st_movies_produced_movie);
            if(genre == 0)
            {
                st_movies_produced_movie_0++;
                SteamUserStats.SetStat("movies_produced_movie_0", st_movies_produced_movie_0);
            }
            else if(genre == 1)
            {
                st_movies_produced_movie_1++;
                SteamUserStats.SetStat("movies_produced_movie_1", st_movies_produced_movie_1);
            }
            else if (genre == 2)
            {
                st_movies_produced_movie_2++;
                SteamUserStats.SetStat("movies_produced_movie_2", st_movies_produced_movie_2);
            }
            else if (genre == 3)
            {
                st_movies_produced_movie_3++;
                SteamUserStats.SetStat("movies_produced_movie_3", st_movies_produced_movie_3);
            }
            else if (genre == 4)
            {
                st_movies_produced_movie_4++;
                SteamUserStats.SetStat("movies_produced_movie_4", st_movies_produced_movie_4);
            }
            else if (genre == 5)
            {
                st_movies_produced_movie_5++;
                SteamUserStats.SetStat("movies_produced_movie_5", st_movies_produced_movie_5);
            }
            else if (genre == 6)
            {
                st_movies_produced_movie_6++;
                SteamUserStats.SetStat("movies_produced_movie_6", st_movies_produced_movie_6);
            }
            else if (genre == 7)
            {
                st_movies_produced_movie_7++;
                SteamUserStats.SetStat("movies_produced_movie_7", st_movies_produced_movie_7);
            }
            else if (genre == 8)
            {
                st_movies_produced_movie_8++;
                SteamUserStats.SetStat("movies_produced_movie_8", st_movies_produced_movie_8);
            }
            else if (genre == 9)
            {
                st_movies_produced_movie_9++;
                SteamUserStats.SetStat("movies_produced_movie_9", st_movies_produced_movie_9);
            }
            else if (genre == 10)
            {
                st_movies_produced_movie_10++;
                SteamUserStats.SetStat("movies_produced_movie_10", st_movies_produced_movie_10);
            }
            else if (genre == 11)
            {
                st_movies_produced_movie_11++;
                SteamUserStats.SetStat("movies_produced_movie_11", st_movies_produced_movie_11);
            }
			StoreStats();
        }
    }
	
	/// <summary>
	/// Same scheme as StatProducedMovie for TV shows: the total always rises and a genre outside
	/// 0..11 touches no per-genre counter.
	/// </summary>
	public void StatProducedTvshow(int genre) {
        if(gotStats) {
			st_movies_produced_tvshow++;
            SteamUserStats.SetStat("movies_produced_tvshow", st_movies_produced_tvshow);
			if(genre == 0)
            {
                st_movies_produced_tvshow_0++;
                SteamUserStats.SetStat("movies_produced_tvshow_0", st_movies_produced_tvshow_0);
            }
            else if(genre == 1)
            {
                st_movies_produced_tvshow_1++;
                SteamUserStats.SetStat("movies_produced_tvshow_1", st_movies_produced_tvshow_1);
            }
            else if(genre == 2)
            {
                st_movies_produced_tvshow_2++;
                SteamUserStats.SetStat("movies_produced_tvshow_2", st_movies_produced_tvshow_2);
            }
            else if(genre == 3)
            {
                st_movies_produced_tvshow_3++;
                SteamUserStats.SetStat("movies_produced_tvshow_3", st_movies_produced_tvshow_3);
            }
            else if (genre == 4)
            {
                st_movies_produced_tvshow_4++;
                SteamUserStats.SetStat("movies_produced_tvshow_4", st_movies_produced_tvshow_4);
            }
            else if (genre == 5)
            {
                st_movies_produced_tvshow_5++;
                SteamUserStats.SetStat("movies_produced_tvshow_5", st_movies_produced_tvshow_5);
            }
            else if (genre == 6)
            {
                st_movies_produced_tvshow_6++;
                SteamUserStats.SetStat("movies_produced_tvshow_6", st_movies_produced_tvshow_6);
            }
            else if (genre == 7)
            {
                st_movies_produced_tvshow_7++;
                SteamUserStats.SetStat("movies_produced_tvshow_7", st_movies_produced_tvshow_7);
            }
            else if (genre == 8)
            {
                st_movies_produced_tvshow_8++;
                SteamUserStats.SetStat("movies_produced_tvshow_8", st_movies_produced_tvshow_8);
            }
            else if (genre == 9)
            {
                st_movies_produced_tvshow_9++;
                SteamUserStats.SetStat("movies_produced_tvshow_9", st_movies_produced_tvshow_9);
            }
            else if (genre == 10)
            {
                st_movies_produced_tvshow_10++;
                SteamUserStats.SetStat("movies_produced_tvshow_10", st_movies_produced_tvshow_10);
            }
            else if (genre == 11)
            {
                st_movies_produced_tvshow_11++;
                SteamUserStats.SetStat("movies_produced_tvshow_11", st_movies_produced_tvshow_11);
            }

            StoreStats();
        }
    }
	
	//leaderboards
	public CSteamID GetSteamId() {
        // Not guarded by the tablet or initialized checks, so it calls Steam directly.
        return SteamUser.GetSteamID();
    }
	
	/// <summary>
	/// Returns true only when Steam is running and the current user's id equals one of two fixed
	/// ids.
	/// </summary>
	public bool isDeveloper(){
		if (Ma.Gc.IsTablet)
			return false;
		
		if (SteamManager.Initialized) {
			CSteamID appSteamID = GetSteamId();
			if( appSteamID == new CSteamID(76561198229850604) || appSteamID == new CSteamID(76561198018931074) ){
				return true;
			}
		}
		return false;
	}

	//leaderboards
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure) {
        // Any IO failure, or a reply saying the board doesn't exist, leaves scoreboard at its
        // default. The other two find handlers follow the same rule for their own boards.
        if(pCallback.m_bLeaderboardFound == 0 || bIOFailure) {
            Debug.Log("There was an error retrieving the Leaderboard.");
        } else {
            scoreboard = pCallback.m_hSteamLeaderboard;
        }
    }

    private void OnLeaderboardFindResult2(LeaderboardFindResult_t pCallback, bool bIOFailure) {
        if(pCallback.m_bLeaderboardFound == 0 || bIOFailure) {
            Debug.Log("There was an error retrieving the Leaderboard.");
        } else {
            produceboard = pCallback.m_hSteamLeaderboard;
        }
    }

    private void OnLeaderboardFindResult3(LeaderboardFindResult_t pCallback, bool bIOFailure) {
        if(pCallback.m_bLeaderboardFound == 0 || bIOFailure) {
            Debug.Log("There was an error retrieving the Leaderboard.");
        } else {
            audienceboard = pCallback.m_hSteamLeaderboard;
        }
    }
	
	/// <summary>
	/// Only logs. With the keep-best method an upload that doesn't beat the stored score reports no
	/// change and is logged as an error here.
	/// </summary>
	private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure) {
        if(pCallback.m_bScoreChanged == 0 || bIOFailure) {
            Debug.Log("There was an error uploading the Score");
        } else {
            Debug.Log("The score have been set");
        }
    }

    private void OnLeaderboardScoreUploaded2(LeaderboardScoreUploaded_t pCallback, bool bIOFailure) {
        if(pCallback.m_bScoreChanged == 0 || bIOFailure) {
            Debug.Log("There was an error uploading the produced movie");
        } else {
            Debug.Log("The produced movie have been set");
        }

    }

    private void OnLeaderboardScoreUploaded3(LeaderboardScoreUploaded_t pCallback, bool bIOFailure) {
        if(pCallback.m_bScoreChanged == 0 || bIOFailure) {
            Debug.Log("There was an error uploading the max audience");
        } else {
            Debug.Log("The max audience have been set");
        }

    }
	
	public void UploadScore(int score) {
		
		// The three upload methods share this shape and differ only in the board handle and the
		// call result they use.
		if (Ma.Gc.IsTablet)
			return;
		
		if (SteamManager.Initialized) {
			// No extra detail values are sent: the count argument is 0, so the one-slot array
			// isn't read.
			int[] score_uploaded = new int[1];
			// Steam keeps the higher of the new and stored scores, so uploading 80 over a stored
			// 100 leaves 100.
			ELeaderboardUploadScoreMethod method = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
			SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(scoreboard, method, score, score_uploaded, 0);
			m_LeaderboardScoreUploaded.Set(handle);
		}
	}

    public void UploadProduced(int score) {
		if (Ma.Gc.IsTablet)
			return;
        if (SteamManager.Initialized) {
            int[] score_uploaded = new int[1];
            ELeaderboardUploadScoreMethod method = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
            SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(produceboard, method, score, score_uploaded, 0);
            m_ProduceboardScoreUploaded.Set(handle);
        }
    }

    public void UploadAudience(int score) {
		if (Ma.Gc.IsTablet)
			return;
        if (SteamManager.Initialized) {
            int[] score_uploaded = new int[1];
            ELeaderboardUploadScoreMethod method = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
            SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(audienceboard, method, score, score_uploaded, 0);
            m_AudienceboardScoreUploaded.Set(handle);
        }
    }
	
	/// <summary>
	/// Unlocks an achievement once per session. After the first call for a number, later calls
	/// return early through the cache without asking Steam. The number must be within 0..49 to
	/// index the cache.
	/// </summary>
	public void UnlockAchievement(int number) {
		
		if (Ma.Gc.IsTablet)
			return;
		
		if (SteamManager.Initialized) {
			// Builds the API name, for example 12 gives "ETV_ACHV_12".
			string _achvNumber = achvTxt + number;
			if (isUnlocked != null && isUnlocked[number] == 1) {
				return;
			}

            bool hasAchv;
			// Asks Steam whether the achievement is already earned, so SetAchievement and
			// StoreStats run only for a new unlock.
			SteamUserStats.GetAchievement(_achvNumber, out hasAchv);
			if(!hasAchv){
				SteamUserStats.SetAchievement(_achvNumber);
				StoreStats();
			}
			
			// Marked even when Steam already had the achievement, so later calls skip the Steam
			// query.
			if (isUnlocked != null) {
				isUnlocked[number] = 1;
			}
		}
	}
	
	/// <summary>
	/// Asks Steam directly without the session cache, returning false on tablets or when Steam
	/// isn't running.
	/// </summary>
	public bool HaveAchievementDirect(int number){
		
		if (Ma.Gc.IsTablet)
			return false;
		
		if (SteamManager.Initialized) {
			string _achvNumber = achvTxt + number;
            bool hasAchv;
			SteamUserStats.GetAchievement(_achvNumber, out hasAchv);
			if (hasAchv) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The stats-received event handler. Running InitStats here is what loads the counters and
	/// enables every Stat* writer.
	/// </summary>
	private void OnUserStatsReceived(UserStatsReceived_t pCallback) {
		InitStats();
	}
	
	/// <summary>
	/// Overload for the call-result form of the same event. It has no body, so only the callback
	/// above loads the stats.
	/// </summary>
	private void OnUserStatsReceived(UserStatsReceived_t pCallback, bool bIOFailure) {

	}

	/// <summary>
	/// No body: the stats-stored, stats-unloaded and global-stats replies are received but cause no
	/// change.
	/// </summary>
	private void OnUserStatsStored(UserStatsStored_t pCallback) {
	}
	
	private void OnUserStatsUnloaded(UserStatsUnloaded_t pCallback) {
	}

	private void OnGlobalStatsReceived(GlobalStatsReceived_t pCallback, bool bIOFailure) {

	}
}
