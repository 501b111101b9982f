// Stands in for the Steamworks.NET API (no Steam client here): the handle types, ids and enums that
// SteamFunctions.cs uses. Handles wrap a number and print it.

namespace Steamworks {

	public struct SteamAPICall_t {
		public ulong m_SteamAPICall;
		public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
		public override string ToString() { return m_SteamAPICall.ToString(); }
	}

	public struct SteamLeaderboard_t {
		public ulong m_SteamLeaderboard;
		public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
		public override string ToString() { return m_SteamLeaderboard.ToString(); }
	}

	public struct PublishedFileId_t {
		public ulong m_PublishedFileId;
		public PublishedFileId_t(ulong value) { m_PublishedFileId = value; }
		public override string ToString() { return m_PublishedFileId.ToString(); }
	}

	public struct UGCUpdateHandle_t {
		public ulong m_UGCUpdateHandle;
		public UGCUpdateHandle_t(ulong value) { m_UGCUpdateHandle = value; }
		public override string ToString() { return m_UGCUpdateHandle.ToString(); }
	}

	public struct UGCQueryHandle_t {
		public ulong m_UGCQueryHandle;
		public UGCQueryHandle_t(ulong value) { m_UGCQueryHandle = value; }
		public override string ToString() { return m_UGCQueryHandle.ToString(); }
	}

	public struct AppId_t {
		public static readonly AppId_t Invalid = new AppId_t(0);
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
		public override string ToString() { return m_AppId.ToString(); }
	}

	public struct AccountID_t {
		public uint m_AccountID;
		public AccountID_t(uint value) { m_AccountID = value; }
		public override string ToString() { return m_AccountID.ToString(); }
	}

	public struct CSteamID : System.IEquatable<CSteamID> {
		public ulong m_SteamID;
		public CSteamID(ulong value) { m_SteamID = value; }
		// The account id is the low 32 bits of the 64-bit Steam id.
		public AccountID_t GetAccountID() { return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul)); }
		public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
		public override bool Equals(object obj) { return obj is CSteamID && Equals((CSteamID)obj); }
		public override int GetHashCode() { return m_SteamID.GetHashCode(); }
		public static bool operator ==(CSteamID a, CSteamID b) { return a.m_SteamID == b.m_SteamID; }
		public static bool operator !=(CSteamID a, CSteamID b) { return a.m_SteamID != b.m_SteamID; }
		public override string ToString() { return m_SteamID.ToString(); }
	}

	public enum EResult {
		k_EResultNone = 0,
		k_EResultOK,
		k_EResultFail,
		/// <summary>
		/// From here the values run on as 3, 4 and 5, which are not the values Steamworks gives
		/// these names.
		/// </summary>
		k_EResultNotLoggedOn,
		k_EResultInsufficientPrivilege,
		k_EResultTimeout
	}

	public enum EItemUpdateStatus {
		k_EItemUpdateStatusInvalid = 0
	}

	public enum EWorkshopFileType {
		k_EWorkshopFileTypeFirst = 0
	}

	public enum EUserUGCList {
		k_EUserUGCList_Published = 0,
		/// <summary>
		/// Subscribed is 1 here, and so is Items_ReadyToUse below; Steamworks declares other
		/// members ahead of both, so their values there are higher.
		/// </summary>
		k_EUserUGCList_Subscribed
	}

	public enum EUGCMatchingUGCType {
		k_EUGCMatchingUGCType_Items = 0,
		k_EUGCMatchingUGCType_Items_ReadyToUse
	}

	public enum EUserUGCListSortOrder {
		k_EUserUGCListSortOrder_CreationOrderDesc = 0
	}

	public enum ELeaderboardUploadScoreMethod {
		k_ELeaderboardUploadScoreMethodNone = 0,
		k_ELeaderboardUploadScoreMethodKeepBest
	}
}
