// Stands in for the Steamworks.NET API (the SteamManager helper): no Steam client runs on this machine,
// so Steam never initializes.

public static class SteamManager {
	public static bool Initialized {
		get { return false; }
	}
}
