// Stands in for the Steamworks.NET API (no Steam client here): callbacks, call results and the
// result structs SteamFunctions.cs handles. With no Steam client, no result ever arrives, so the
// handlers are kept but never called.

namespace Steamworks {

	public sealed class Callback<T> {
		public delegate void DispatchDelegate(T param);
		private DispatchDelegate m_Func;

		public static Callback<T> Create(DispatchDelegate func) {
			Callback<T> callback = new Callback<T>();
			callback.m_Func = func;
			return callback;
		}
	}

	public sealed class CallResult<T> {
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);
		private APIDispatchDelegate m_Func;
		private SteamAPICall_t m_hAPICall;

		public static CallResult<T> Create(APIDispatchDelegate func) {
			CallResult<T> callResult = new CallResult<T>();
			callResult.m_Func = func;
			return callResult;
		}

		// Remembers the call to wait for; no Steam client answers it.
		public void Set(SteamAPICall_t hAPICall) {
			m_hAPICall = hAPICall;
		}
	}

	public struct LeaderboardFindResult_t {
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t {
		public byte m_bScoreChanged;
	}

	public struct UserStatsReceived_t {
	}

	public struct UserStatsStored_t {
	}

	public struct UserStatsUnloaded_t {
	}

	public struct GlobalStatsReceived_t {
	}

	public struct SteamUGCQueryCompleted_t {
		public uint m_unNumResultsReturned;
	}

	public struct SteamUGCRequestUGCDetailsResult_t {
	}

	public struct SteamUGCDetails_t {
		public PublishedFileId_t m_nPublishedFileId;
		public string m_rgchTitle;
		public string m_rgchDescription;
		public ulong m_ulSteamIDOwner;
		public string m_rgchTags;
		public int m_nFileSize;
	}

	public struct CreateItemResult_t {
		public const int k_iCallback = 1;
		public EResult m_eResult;
		public PublishedFileId_t m_nPublishedFileId;
		public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
	}

	public struct SubmitItemUpdateResult_t {
		public const int k_iCallback = 2;
		public EResult m_eResult;
		public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
	}

	public struct DownloadItemResult_t {
		public const int k_iCallback = 3;
		public AppId_t m_unAppID;
		public PublishedFileId_t m_nPublishedFileId;
		public EResult m_eResult;
	}
}
