/*
 * Text menu entry that acts as a clickable option, a warning line or plain text. InitOption or
 * InitManual set the text and action and fit the BoxCollider2D to the rendered text. Hover
 * recolours the entry, may add a '>' prefix and plays a menu sound. Mouse exit restores the entry,
 * and releasing the mouse sends the action to the menu's DoAction.
 */
using UnityEngine;

public class MenuOption : MonoBehaviour {

	public MainClass Ma;

	private TextMesh TM;
	private BoxCollider2D BC;
	private string theText;
	public string action;
	public bool arrows=true;
	private Menu menu;
	private Vector2 overSize;
	private Vector2 overCenter;
	private Vector2 outSize;
	private Vector2 outCenter;
	private Renderer theRenderer;
	private Transform flechaD;
	private Transform flechaI;
	private MenuFlechaOption flechaDScript;
	private MenuFlechaOption flechaIScript;
	private Color32 TMw = new Color32(255,144,233,255);
	private Color32 TMc = new Color32(248,183,28,255);
	private Color TMcOver = new Color(1f,1f,1f,1f);

	private bool isWarning;
	private bool offsetRepos = true;

	void Awake () {
		// The menu is first taken from the root object; InitManual later replaces it with Ma.menu.
		menu = transform.root.gameObject.GetComponent<Menu>();
		theRenderer = transform.GetComponent<Renderer>();
		TM = GetComponent<TextMesh>();
		BC = GetComponent<BoxCollider2D>();
		foreach (Transform child in transform){
			if(child.name=="flechaDer"){
				flechaD = child;
				flechaDScript = child.GetComponent<MenuFlechaOption>();
				flechaDScript.Ma = Ma;
			}else if(child.name=="flechaIzq"){
				flechaI = child;
				flechaIScript = child.GetComponent<MenuFlechaOption>();
				flechaIScript.Ma = Ma;
			}
		}
	}
	
	private void HideArrows(){
		// Hiding tolerates missing arrow children, but ShowArrows expects both to exist.
		if(flechaD==null || flechaI ==null){return;}
		flechaD.gameObject.SetActive(false);
		flechaI.gameObject.SetActive(false);
	}

	private void ShowArrows(){
		flechaD.gameObject.SetActive(true);
		flechaI.gameObject.SetActive(true);
	}
	
	public void InitManual(string botText, string botAction){
		InitOption(botText, botAction, false, false);
		if(TM.alignment==TextAlignment.Center){
			// Centred text gets its collider shifted down by half its height. Right-aligned text
			// is centred on both axes and gets a pinned offset.
			BC.offset = outCenter = new Vector2(0,-BC.size.y*0.5f);
		}else if(TM.alignment==TextAlignment.Right){
			CenterOffset();
		}
		menu = Ma.menu;
	}

	public void CenterOffset(){		
		BC.offset = outCenter = new Vector2(-BC.size.x*0.5f,-BC.size.y*0.5f);
		// Clearing offsetRepos stops hover and exit from overwriting this offset.
		offsetRepos = false;
	}

	public void InitWarning(string text){
		isWarning = true;
		// A zero-size collider and isWarning make hover and exit leave this line untouched.
		BC.size = BC.offset = Vector2.zero;
		gameObject.SetActive(true);
		TM.color = TMw;
		TM.text = "<size=200>"+text+"</size>";
		arrows = false;
		HideArrows();
	}
	
	public void InitPlain(string text){
		isWarning = true;
		BC.size = BC.offset = Vector2.zero;
		gameObject.SetActive(true);
		TM.color = Ma.Gc.Cwhite;
		TM.text = "<size=200>"+text+"</size>";
		arrows = false;
		HideArrows();
	}
	public void InitOption (string botText, string botAction, bool showArrows, bool rollOver){
		isWarning = false;
		// An empty text hides the whole entry instead of laying it out.
		if(botText!=string.Empty){
			gameObject.SetActive(true);
			TM.color = TMc;
			theText = TM.text = botText;
			action = botAction;
			if(rollOver){arrows = true;}else{arrows = false;}
			// Bounds are read while the plain text is shown, so the collider fits the text without
			// the prefix. For example, text 180 wide gives size (180, h) and offset (90, -15).
			Vector2 textBounds = new Vector2(theRenderer.bounds.size.x,theRenderer.bounds.size.y);
			BC.size = outSize = textBounds;
			BC.offset = outCenter = new Vector2(textBounds.x*0.5f,-15f);
			if(arrows){TM.text = ">"+theText;}
			overSize = textBounds;
			overCenter = new Vector2(textBounds.x*0.5f,-15f);
			TM.text = theText;
			// With side arrows the '>' prefix is turned off, and both arrows carry this entry's
			// action.
			if(showArrows){
				arrows = false;
				ShowArrows();
				flechaDScript.action = botAction;
				flechaIScript.action = botAction;
				flechaDScript.setRightArrow(overSize);
			}else{
				HideArrows();
			}
			
		}else{
			gameObject.SetActive(false);
		}
	}
	
	private void OnMouseEnter(){
		if(isWarning){return;}
		// Entries without text or action give no hover feedback.
		if(TM.text==string.Empty || action == string.Empty){return;}
		if(Ma.IsFocunOn){
			Ma.Sounds.SoundMenu();
		}
		if(arrows){TM.text = ">"+theText;}
		// Only left-aligned entries switch to the hover collider.
		if(TM.alignment==TextAlignment.Left){
			BC.size = overSize;
			if(offsetRepos){BC.offset = overCenter;}
		}
		TM.color = TMcOver;
	}
	
	private void OnMouseExit(){
		CleanOp();
	}
	
	private void OnMouseUp(){
		menu.DoAction(action);
	}
	
	private void CleanOp(){
		if(isWarning){return;}
		TM.text = theText;
		// The resting collider is restored for every alignment except centre.
		if(TM.alignment!=TextAlignment.Center){
			BC.size = outSize;
			if(offsetRepos){BC.offset = outCenter;}
		}
		TM.color = TMc;
	}
}
