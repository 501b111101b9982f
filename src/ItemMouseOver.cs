/*
 * Adds hover feedback to an object: a changed cursor, a tooltip, an overlay object and a tint. It
 * responds only while the game is not playing, or when owner is -1 or matches the current hero.
 * Awake finds the "_Main" object and picks the sprite to tint. Start reads the cursor textures
 * and, if translator is set, the translated description. Leaving the object undoes each effect.
 */
using UnityEngine;

public class ItemMouseOver : MonoBehaviour {
	
	public string description;
	public int owner = -1;
	public int translator = -1;
	public GameObject overlay;
	public bool blockMovement;
	public bool iconChange = true;
	
	private MainClass Ma;
	private bool isEnabled;
	
	private RaycastHit2D hitm;
	private Texture2D cursorTexture;
	private Texture2D cursorTextureRight;
	private CursorMode cursorMode;
	public bool isRight;
	public bool overlayColor;
	SpriteRenderer BG;
	SpriteRenderer SP;
	Color32 Co;
	bool valid;
	
	void Awake () {
		
		Ma = GameObject.Find ("_Main").GetComponent<MainClass>();

		SP = GetComponent<SpriteRenderer>();
		if (overlayColor == true && SP != null) {
			Co = SP.color;
		}
		// When the object has no sprite of its own, a child named "Bg" supplies the sprite to tint
		// and the colour to restore.
		if (overlayColor == true && transform.GetComponent<SpriteRenderer>() == null) {
			foreach (Transform child in transform) {
				if (child.name == "Bg") {
					SP = child.GetComponent<SpriteRenderer>();
					Co = SP.color;
				}
			}
		}
		// Turns tinting off when no sprite was found, so later colour writes never touch a missing
		// renderer.
		if (overlayColor == true && SP == null) overlayColor = false;
		
	}
	
	void Start () {
		cursorTexture = Ma.tip.cursorTexture;
		cursorTextureRight = Ma.tip.cursorTextureRight;
		cursorMode = CursorMode.Auto;
		if (translator > -1) {
			description = Ma.Gts.TheTxt[translator, Ma.Gc.Lang];
		}
	}
	
	void OnMouseOver () {
		
		valid = false;
		if (Ma.IsPlaying == false) valid = true;
		if (Ma.IsPlaying == true) {
			if (owner == Ma.HeroScript.pInt || owner == -1) {
				valid = true;
			}
		}
		if (valid == true) {
			// OnMouseOver runs every frame, so isEnabled limits these setup steps to once per
			// hover. doExit clears it again.
			if (isEnabled == false) {
				if (iconChange == true) {
					if (isRight == true) {
						Cursor.SetCursor (cursorTextureRight, Vector2.zero, cursorMode);
					} else {
						Cursor.SetCursor (cursorTexture, Vector2.zero, cursorMode);
					}
				}
				isEnabled = true;
				if (description != string.Empty) Ma.tip.ShowTip (description);
				if (overlay != null) overlay.SetActive (true);
				if (overlayColor == true) {
					SP.color = Ma.Gc.Coverlay;
				}
			}
			// The tooltip is repositioned every frame so it follows the pointer.
			if (description != string.Empty) Ma.tip.PositionTip();

		} else {
			// A hover that isn't allowed gets the default cursor and no tooltip.
			Cursor.SetCursor (cursorTexture, Vector2.zero, cursorMode);
		}
		// A description of only spaces still hides the tooltip here.
		if (description.Trim() == string.Empty) Ma.tip.HideTip();
	}
	
	void OnMouseExit () {
		doExit ();
	}
	
	void OnDisable () {
		if (overlayColor == true) {
			// Restores the saved colour so a disabled object is not left tinted.
			SP.color = Co;
		}
	}
	
	public void doExit () {
		isEnabled = false;
		if (description != string.Empty) Ma.tip.HideTip();
		if (overlay != null) overlay.SetActive (false);
		if (overlayColor == true) {
			SP.color = Co;
		}
		Ma.SetCursor ();
	}
	
}
