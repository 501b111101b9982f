/// <summary>
/// Names for the difficulty values held in GeneralConfig.GameDificulty (0 is the easiest).
/// </summary>
public class GameMaster {
	public enum GameDificulty {
		Amateur = 0
	}
}
