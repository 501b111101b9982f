/// <summary>
/// Indices into GeneralTexts.TheTalks (NPCTalks_N in the translation files).
/// </summary>
public enum TALKSTXT {
	MOVIESITEMS = 11
}
