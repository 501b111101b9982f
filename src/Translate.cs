using UnityEngine;

/// <summary>
/// Fills its TextMesh with text id of the translation table in the current language, and again
/// whenever the language changes. Disable it to keep a text set from code.
/// </summary>
public class Translate : MonoBehaviour {

	public MainClass Ma;
	public int id = -1;
	private TextMesh textMesh;
	private int lang = -1;

	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}

	void Update () {
		if (id > -1 && lang != Ma.Gc.Lang) {
			lang = Ma.Gc.Lang;
			textMesh.text = Ma.Gts.TheTxt[id, lang];
		}
	}
}
