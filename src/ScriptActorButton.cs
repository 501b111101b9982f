/*
 * List entry that shows one script from Ma.Gc.Scripts. Its behavior depends on the name of its
 * grandparent object, read once in Awake. Under ScreenActors or ScreenProduction, a click sends
 * the script id to that screen's DoScript. Under ScreenWorkerWorking, hover does not change the
 * background, and SetScript shows the delete controls.
 */
using UnityEngine;

public class ScriptActorButton : MonoBehaviour {
	public MainClass Ma;
	public int idScript;
	public bool botActive;
	string sParent;
	Transform delete,deleteText;
	SpriteRenderer bgSpr,cornerSpr,iconGenreSpr;
	TextMesh tName,tGenre;
	ItemMouseOver IMO;
	
	void Awake() {
		// Children with a Renderer are put on FloatLayout at order 35, with Bg at 32 behind them
		// and IconGenre and DeleteText at 36 in front.
		foreach (Transform child in transform) {
			if (child.GetComponent<Renderer>()!=null) {
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=35;	
				if (child.name =="Bg") {
					child.GetComponent<Renderer>().sortingOrder=32;	
					bgSpr = child.GetComponent<SpriteRenderer>();
				} else if (child.name =="Text") {
					tName = child.GetComponent<TextMesh>();
				} else if (child.name =="Genre") {
					tGenre = child.GetComponent<TextMesh>();
				} else if (child.name =="Corner") {
					cornerSpr = child.GetComponent<SpriteRenderer>();
				} else if (child.name =="IconGenre") {
					iconGenreSpr = child.GetComponent<SpriteRenderer>();
					child.GetComponent<Renderer>().sortingOrder=36;
				}
				else if (child.name =="Delete") {
					delete = child;
					delete.gameObject.SetActive(false);
				}
				else if (child.name =="DeleteText") {
					child.GetComponent<Renderer>().sortingOrder=36;
					deleteText = child;
					deleteText.gameObject.SetActive(false);
				}
			}
		}
		// The button has to sit two levels below the screen root, or this line throws.
		sParent = transform.parent.parent.transform.name;
		IMO = GetComponent<ItemMouseOver>();

	}

	void OnMouseEnter() {
		DoActive(true);
	}
	
	void OnMouseExit() {
		// After a selection botActive is set, so the highlight stays when the pointer leaves.
		if (botActive==false)
			DoActive(false);
	}
	
	void OnMouseUp() {
		SelectThisOne();
	}
	
	/// <summary>
	/// botActive is set even when the parent matches neither screen.
	/// </summary>
	public void SelectThisOne() {
		if (sParent == "ScreenActors") {
			Ma.S_Actors.DoScript(idScript);
		}else if (sParent == "ScreenProduction") {
			Ma.S_Production.DoScript(idScript);
		}

			
		botActive=true;
		IMO.doExit();

	}
	
	public void DoActive(bool stateBot) {
		if (sParent == "ScreenWorkerWorking") {
			return;
		}
		if (stateBot) {
			bgSpr.sprite=Ma.resourcesClass.GetScreenByName("botScriptOn");
		} else {
			bgSpr.sprite=Ma.resourcesClass.GetScreenByName("botScriptOff");
		}
	}
	
	public void SetScript(int theId) {
		Script myScript = Ma.Gc.Scripts[theId];
		this.transform.gameObject.SetActive(true);


		idScript = theId;

		tName.text = myScript.sName;
		// Names longer than 16 characters are cut; for example, a 20-character name becomes its
		// first 16 characters plus "...".
		if (tName.text.Length>16) {
			tName.text=tName.text.Substring(0,16)+"...";
		}

		tGenre.text = Ma.Gts.GetGenreTxt(myScript.sGenre);
		if (myScript.sPreSequel)
			tGenre.text +=" ("+Ma.Gts.TheTxt[569,Ma.Gc.Lang]+")";

		iconGenreSpr.sprite = Ma.resourcesClass.GetScreenByName("icoCat"+myScript.sGenre);
		
		cornerSpr.color = Ma.Scs.getQualityColor(myScript.sQuality);
		
		// The tooltip shows the name with the quality text below it in angle brackets.
		IMO.description = myScript.sName+"\n<"+Ma.Scs.getQualityText(myScript.sQuality, Ma.Gc.Lang)+">";

		if (sParent == "ScreenWorkerWorking") {
			delete.gameObject.SetActive(true);
			deleteText.gameObject.SetActive(true);
		}
	}

	public void Deactivate() {
		// -1 marks that the button no longer shows a script.
		idScript = -1;
		
		this.transform.gameObject.SetActive(false);
	}
		

}
