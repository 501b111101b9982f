// Stands in for the Steamworks.NET API (no Steam client here): the static interfaces SteamFunctions.cs
// calls. Every call fails plainly: false, empty or zero results, and call handles that never complete.

using System.Collections.Generic;

namespace Steamworks {

	public static class SteamUserStats {
		public static bool RequestCurrentStats() { return false; }
		public static bool StoreStats() { return false; }
		public static bool ResetAllStats(bool bAchievementsToo) { return false; }

		public static bool GetStat(string pchName, out int pData) { pData = 0; return false; }
		public static bool GetStat(string pchName, out float pData) { pData = 0f; return false; }
		public static bool SetStat(string pchName, int nData) { return false; }
		public static bool SetStat(string pchName, float fData) { return false; }

		public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = false; return false; }
		public static bool SetAchievement(string pchName) { return false; }

		/// <summary>
		/// Returns call handle 0, which Steamworks.NET names invalid; a running Steam client
		/// returns a live call instead.
		/// </summary>
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName) { return new SteamAPICall_t(); }
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount) { return new SteamAPICall_t(); }
	}

	public static class SteamUGC {
		public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType) { return new SteamAPICall_t(); }
		public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID) { return new UGCUpdateHandle_t(); }
		public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle) { return false; }
		public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription) { return false; }
		public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder) { return false; }
		public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile) { return false; }
		public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData) { return false; }
		public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags) { return false; }
		public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote) { return new SteamAPICall_t(); }

		public static EItemUpdateStatus GetItemUpdateProgress(UGCUpdateHandle_t handle, out ulong punBytesProcessed, out ulong punBytesTotal) {
			punBytesProcessed = 0;
			punBytesTotal = 0;
			return EItemUpdateStatus.k_EItemUpdateStatusInvalid;
		}

		public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage) { return new UGCQueryHandle_t(); }
		public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle) { return new SteamAPICall_t(); }
		public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails) { pDetails = new SteamUGCDetails_t(); return false; }
		public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle) { return false; }

		public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp) {
			punSizeOnDisk = 0;
			pchFolder = string.Empty;
			punTimeStamp = 0;
			return false;
		}

		public static bool DownloadItem(PublishedFileId_t nPublishedFileID, bool bHighPriority) { return false; }
	}

	public static class SteamUser {
		/// <summary>
		/// Gives the id 0 where Steam gives the signed-in user's id, so GetAccountID on it yields
		/// account 0.
		/// </summary>
		public static CSteamID GetSteamID() { return new CSteamID(); }
		public static bool GetUserDataFolder(out string pchBuffer, int cubBuffer) { pchBuffer = string.Empty; return false; }
	}

	public static class SteamUtils {
		/// <summary>
		/// Gives the invalid id 0 where Steam gives the running game's app id.
		/// </summary>
		public static AppId_t GetAppID() { return AppId_t.Invalid; }
	}

	public static class SteamFriends {
		// No overlay without a Steam client: the page is not shown.
		public static void ActivateGameOverlayToWebPage(string pchURL) {
		}
	}
}
