/*
 * Shows a modal panel for one script record and lets the player name it and save it, or discard
 * it. Awake finds the canvas and input fields, then matches the direct children by name and puts
 * their renderers on a shared sorting layer. Start sets the placeholder text and hides the panel.
 * SetText fills the panel from the record at a given index and keeps it in Scp for AcceptScript,
 * which either saves or discards that record and then switches to the worker screen. ShowScreen
 * and HideScreen switch pause, mask, modal flag and hero blocking together, with screenEnabled
 * guarding against repeated calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenScript : MonoBehaviour {
	public MainClass Ma;

	private TextMesh tTit, tAuthor, tBody, tQuality;
	private SpriteRenderer sQuality;
	private Transform dismissBot, acceptBot, onlyEnglish;
	private TextSize Ts;
	private int idScript;
	private Script Scp;
	private InputField inputTitle, inputBody;
	private Text inputPlaceholder;
	private InputFunctions inputFunctions;
	private InputFunctions inputFunctionsBody;
	public bool screenEnabled = true;
	CanvasScaler cs;

	void Awake () {
		cs = transform.Find ("Canvas").GetComponent<CanvasScaler> ();
		inputTitle = transform.Find ("Canvas/InputField").GetComponent<InputField> ();
		inputBody = transform.Find ("Canvas/InputBody").GetComponent<InputField> ();
		inputFunctions = inputTitle.GetComponent<InputFunctions> () as InputFunctions;
		inputFunctionsBody = inputBody.GetComponent<InputFunctions> () as InputFunctions;
		inputPlaceholder = transform.Find ("Canvas/InputField/Placeholder").GetComponent<Text> ();

		// Only direct children are visited. Children with a Renderer go to layer "ParrillaFilms",
		// order 42, and are matched by name. Children without one are checked only for DismissBot
		// and AcceptBot, whose "Text" child gets the same layer and order.
		foreach (Transform t in transform) {
			if (t.GetComponent<Renderer> () != null) {
				t.GetComponent<Renderer> ().sortingLayerName = "ParrillaFilms";
				t.GetComponent<Renderer> ().sortingOrder = 42;
				if (t.name == "Title") {
					tTit = t.GetComponent<TextMesh> ();
				} else if (t.name == "Author") {
					tAuthor = t.GetComponent<TextMesh> ();
				} else if (t.name == "Body") {
					tBody = t.GetComponent<TextMesh> ();
				} else if (t.name == "Quality") {
					tQuality = t.GetComponent<TextMesh> ();
				} else if (t.name == "QualityImg") {
					sQuality = t.GetComponent<SpriteRenderer> ();
					// Order 41 is one below the texts at 42, so the quality image draws behind
					// them.
					t.GetComponent<Renderer> ().sortingOrder = 41;
				} else if (t.name == "OnlyEnglish") {
					onlyEnglish = t;
				}
			} else {
				if (t.name == "DismissBot") {
					dismissBot = t;
					t.Find ("Text").GetComponent<Renderer> ().sortingLayerName = "ParrillaFilms";
					t.Find ("Text").GetComponent<Renderer> ().sortingOrder = 42;
				} else if (t.name == "AcceptBot") {
					acceptBot = t;
					t.Find ("Text").GetComponent<Renderer> ().sortingLayerName = "ParrillaFilms";
					t.Find ("Text").GetComponent<Renderer> ().sortingOrder = 42;
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		Ts = new TextSize (tBody);
		inputPlaceholder.text = Ma.Gts.TheTxt [83, Ma.Gc.Lang];
		if (Ma.Gc.IsTablet) {
			inputBody.interactable = false;
		}
		// screenEnabled starts true, so this call runs in full and leaves the panel hidden.
		// ShowScreen returns early unless the panel has been hidden first.
		HideScreen ();
	}

	public void CanvasResize () {
		float rt = 1;
		if (Ma.Gc.IsRetina) {
			rt = 2;
		}
		// The scale factor is 2 on retina and 1 otherwise.
		cs.scaleFactor = rt;
	}

	void initScreen () {
	}

	/// <summary>
	/// idScript must be a valid index into Ma.Gc.Scripts.
	/// </summary>
	public void SetText (int idScript) {
		Scp = Ma.Gc.Scripts [idScript];
		string rtTit = Ma.Gts.TheTxt [76, Ma.Gc.Lang];
		rtTit = rtTit.Replace ("%GENRE%", Ma.Gts.GetGenreTxt (Scp.sGenre));
		rtTit = rtTit.Replace ("%AUTHOR%", Ma.Gc.Players[Scp.sOwner].pName.ToUpper());
		tAuthor.text = rtTit;
		tQuality.text = "<" + Ma.Scs.getQualityText (Scp.sQuality, Ma.Gc.Lang) + ">";
		sQuality.color = Ma.Scs.getQualityColor (Scp.sQuality);

		tBody.text = string.Empty;
		inputBody.text = Scp.sBody.ToUpper ();
		Ts.FitToWidth (320f);

		// A numeral above 1, for example 2, fills the title input with the earlier movie's name
		// plus " 2" and leaves it editable. If that movie entry is null, the input is left empty.
		// A named script shows its fixed title and hides the input. Otherwise the input is empty
		// and editable.
		if (Scp.sNumeral > 1) {
			tTit.text = string.Empty;
			string s = string.Empty;
			if (Ma.Gc.Movies [Scp.sPreSequelMovieId] != null) {
				s = Ma.Gc.Movies[Scp.sPreSequelMovieId].mNameOriginal + " " + Scp.sNumeral;
			}
			inputTitle.text = s;
			inputTitle.gameObject.SetActive (true);
		} else if (Scp.sName != string.Empty) {
			tTit.text = Scp.sName; 
			inputTitle.gameObject.SetActive (false);
		} else {
			tTit.text = string.Empty; 
			inputTitle.text = string.Empty;
			inputTitle.gameObject.SetActive (true);
		}

		// A ready script shows neither button.
		if (Scp.sReady) {
			dismissBot.gameObject.SetActive (false);
			acceptBot.gameObject.SetActive (false);
		} else {
			dismissBot.gameObject.SetActive (true);
			acceptBot.gameObject.SetActive (true);
		}
		// Language index 0 or 1 hides the OnlyEnglish object, and any other index shows it.
		if (Ma.Gc.Lang == 0 || Ma.Gc.Lang == 1) {
			onlyEnglish.gameObject.SetActive (false);
		} else {
			onlyEnglish.gameObject.SetActive (true);
		}
	}

	public void RepositionInput () {
	}

	public void AcceptScript (bool save) {
		bool goBack = false;
		if (save) {
			// Saving is allowed only while the hero's script count is below the maximum. Otherwise
			// the panel stays open.
			if (Ma.HeroScript.pScripts.Count < Ma.Gc.MaxPlayerScripts) {
				string nt = inputTitle.text.Trim ();
				string bt = inputBody.text.Trim ();
				// After Trim, whitespace-only text counts as empty. When both fields are empty,
				// only the title field is flagged.
				if (nt != string.Empty && bt != string.Empty) {
					if (Ma.DebugMode) {
						Debug.Log ("[THESCRIPT] " + bt);
					}
					Ma.Scs.nameScript (nt, Scp.sId);
					Ma.Scs.bodyScript (bt, Scp.sId);
					Ma.Scs.saveScript (Scp.sId);
					Ma.Sounds.SoundScriptOk ();
					goBack = true;
				} else {
					if (nt == string.Empty) {
						inputFunctions.DoInputRed();
						Debug.Log ("NO NAME FOR SCRIPT!");
					} else {
						inputFunctionsBody.DoInputRed ();
						Debug.Log ("NO BODY FOR SCRIPT!");
					}
				}
			} else {
				Ma.La.NoSizeScripts ();
				Debug.Log ("MAX SCRIPTS REACHED!");
			}
		} else {
			// Discarding always returns to the worker screen, after marking the record ready,
			// ending the work and deleting the script.
			goBack = true;
			Ma.Gc.Scripts [Scp.sId].sReady = true;
			Ma.Wo.EndWorking (Scp.sWorkerId);
			Ma.Scs.deleteScript (Scp.sId);
			Ma.Sounds.SoundScriptKo ();
		}
		if (goBack) {
			Ma.S_Script.HideScreen ();
			Ma.S_WorkerWorking.ShowScreen (Scp.sWorkerId);
		}
	}

	public void ShowScreen () {
		// Showing an already enabled panel does nothing.
		if (screenEnabled) return;
		Ma.HeroScript.pBlocked = true;
		Ma.HeroAnimator.SetInteger ("Direction", 0);
		Ma.IsModalScreen = true;
		gameObject.SetActive (true);
		screenEnabled = true;
		Ma.ShowMask ();
		Ma.SetPause (true, true, false);
	}

	public void HideScreen () {
		if (!screenEnabled) return;
		// Hiding first destroys every object tagged "WorkerCloned".
		RemoveWorker ();
		screenEnabled = false;
		Ma.HideMask ();
		Ma.IsModalScreen = false;
		gameObject.SetActive (false);
		// HeroScript may be null here.
		if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) {
			Ma.HeroScript.pBlocked = false;
		}
		Ma.SetPause (false, false, false);
	}

	public void RemoveWorker () {
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("WorkerCloned");
		if (gos.Length > 0) {
			foreach (GameObject go in gos) {
				Destroy (go);
			}
		}
	}
}
