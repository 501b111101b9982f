/*
 * Shows one film as a draggable entry in a schedule grid. Awake finds the child renderers by name
 * and sets their draw order, and Start hides them all. Once films are loaded, Update shows or
 * hides the item depending on its height relative to the camera size. SetMovie fills the icons and
 * text from Ma.Gc.Movies. The mouse handlers work with Ma.MovieTip to show a tip, drag the film
 * and, on release, drop it onto the grid block under the cursor through Ma.Pa.setBlock.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ParrillaFilmItem : MonoBehaviour {

	int movieId;

	TextMesh
		theTxt,
		theTxtType;

	SpriteRenderer
		theFoot,
		theBg,
		thePirate,
		theAward,
		theBgIcon,
		theIcon,
		theBlock,
		theFreshness;

	/// <summary>
	/// Referencia a la clase MainClass.
	/// </summary>
	public MainClass Ma;

	RaycastHit2D hitm;

	BoxCollider2D BC2D;

	Vector3 lastMousePosition;
	/// <summary>
	/// Tracks whether the child renderers and collider are currently shown, so Load and Unload only
	/// walk the children when the state actually changes.
	/// </summary>
	bool enabled = true;

	// Use this for initialization
	void Awake() {

		// Get the object renderers
		foreach (Transform child in transform) {

			// Every child is put on the ParrillaFilms layer at order 23. The background pieces
			// below are lowered to 22 or 21 so they draw behind the icon and text.
			child.GetComponent<Renderer>().sortingOrder = 23;
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";

			if (child.name == "itemIcon") {
				
				theIcon = child.GetComponent<SpriteRenderer>();
				
			} else if (child.name == "itemBlock") {
				
				theBlock = child.GetComponent<SpriteRenderer>();
				
			} else if (child.name == "itemBgIcon") {
				
				theBgIcon = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 22;
				
			} else if (child.name == "itemPirate") {
				
				thePirate = child.GetComponent<SpriteRenderer>();
				
			} else if (child.name == "itemAward") {
				
				theAward = child.GetComponent<SpriteRenderer>();
				
			} else if (child.name == "itemTxt") {
				
				theTxt = child.GetComponent<TextMesh>();
				
			} else if (child.name == "itemTxtType") {
				
				theTxtType = child.GetComponent<TextMesh>();
				
			} else if (child.name == "itemFoot") {
				
				theFoot = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 21;

			} else if (child.name == "itemFreshness") {
				
				theFreshness = child.GetComponent<SpriteRenderer>();

			} else if (child.name == "itemBg") {
				
				theBg = child.GetComponent<SpriteRenderer>();
				// The highlight background starts hidden and is only shown while the pointer is
				// over the item.
				theBg.gameObject.SetActive(false);
				child.GetComponent<Renderer>().sortingOrder = 21;

			}

		}

		BC2D = transform.GetComponent<BoxCollider2D>();

	}

	void Start() {
		// The flag starts true, so this call really hides the item until Update decides it is in
		// view.
		Unload();
	}

	// Update is called once per frame
	void Update() {

		// The item is visible when its y lies between -240 and 80, both shifted down by 360 minus
		// the orthographic size. For example, at size 300 the shift is 60, so the visible band is
		// -300 to 20.
		if (Ma.Pa.PF.filmsLoaded) {
			
			// Load/Unload visual objects
			if(transform.position.y > 80f - (360f - Camera.main.orthographicSize) || transform.position.y < -240f - (360f - Camera.main.orthographicSize)) {
				Unload();
			} else {
				Load();
			}

		}

	}

	void Load() {
		if (!enabled) {
			foreach (Transform child in transform) {
				if (child.GetComponent<Renderer>() != null)
					child.GetComponent<Renderer>().enabled = true;
			}
			BC2D.enabled = true;
			enabled = true;
		}
	}

	void Unload() {
		if (enabled) {
			foreach (Transform child in transform) {
				if (child.GetComponent<Renderer>() != null)
					child.GetComponent<Renderer>().enabled = false;
			}
			BC2D.enabled = false;
			enabled = false;
		}
	}

	public void SetMovie(int id) {
		
		movieId = id;
		// The movie id is used directly as the index into Movies, and OnMouseOver uses the stored
		// id the same way.
		Movie mov = Ma.Gc.Movies[movieId];
		
		// Fill data
		theFoot.sprite = Ma.resourcesClass.GetParrillaByName("itemFootMovie");
		
		// Genre
		if (!mov.mEventMovie) {
			theIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCat" + mov.mGenre);
		} else {
			theIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCatLive");
		}

		// Blocks
		theBlock.sprite = Ma.resourcesClass.GetParrillaByName("blocks" + mov.mBlocks);

		// Name/Type
		if (mov.mPirate == 1) {
			
			thePirate.gameObject.SetActive(true);
			theAward.gameObject.SetActive(false);
			
			// The title keeps 18 characters next to the pirate badge, 16 next to the award badge
			// and 21 when there is no badge.
			theTxt.text = Ma.CutTxt(mov.mName, 18).ToUpper();
			
		} else if (mov.mBestAward) {

			thePirate.gameObject.SetActive(false);
			theAward.gameObject.SetActive(true);
			
			theTxt.text = Ma.CutTxt(mov.mName, 16).ToUpper();
			
		} else {
			thePirate.gameObject.SetActive(false);
			theAward.gameObject.SetActive(false);
			
			theTxt.text = Ma.CutTxt(mov.mName, 21).ToUpper();
			
		}

		// Is it a movie uploaded by the player?
		if (mov.mByplayer) {

			// Let's color our lovely movie
			theTxt.text = "<color='#60bad8'>" + theTxt.text + "</color>";

		}

		// Event movies show no rating. Others add it with one decimal, so a rating of 7 shows as "
		// (7.0)".
		if (!mov.mEventMovie)
			theTxt.text += " <color='#BBB'>(" + mov.mRating.ToString("F1") + ")</color>";

		// Freshness
		theFreshness.sprite = Ma.resourcesClass.GetParrillaByName(Ma.Mo.getSpriteFreshness(mov.mFresh));
		
		// Blocks + type
		theTxtType.text = string.Empty;

		if (mov.mEventMovie) {
			theTxtType.text = "<color='#FFD1B3'>" + Ma.Gts.TheTxt[337, Ma.Gc.Lang] + "</color>";
		} else if (mov.mType == 1) {

			theTxtType.text = Ma.Gts.TheTxt[92, Ma.Gc.Lang];
			theTxtType.color = Ma.Gc.Clightgray;

		} else if (mov.mType == 2) {

			// Series show their progress in angle brackets, so episode 3 of 10 appears as "
			// <3/10>".
			theTxtType.text = Ma.Gts.TheTxt[113, Ma.Gc.Lang] + " <" + mov.mEpisodeAct + "/" + mov.mEpisodes + ">";
			theTxtType.color = Ma.Gc.Cyellow;

		}

		// Cult
		if (mov.mCult == 1)
			theTxtType.text += " " + Ma.Mo.GetSubCategoryColorString(-1, true, true, true);
		
		// Special
		theTxtType.text += " " + Ma.Mo.GetSubCategoryColorString(mov.mSpecial, true, true, false);
		
		// Picture in position icon
		theBgIcon.gameObject.SetActive(true);

	}

	void OnMouseOver() {

		// Hover is ignored while a drag is in progress, so the tip and highlight stay on the film
		// being dragged.
		if (enabled && !Ma.MovieTip.dragging) {
			
			theBg.gameObject.SetActive(true);

			// Load info
			Ma.MovieTip.ShowTip(movieId);

			if (!Ma.Gc.Movies[movieId].mEventMovie) {
				Ma.Pa.Hover(1);

			} else {
				Ma.Pa.Hover(3);

			}

		}
	}


	void OnMouseExit() {

		theBg.gameObject.SetActive(false);

		// Disable info
		Ma.MovieTip.HideTip();

		// During a drag the grid hover state is kept, so only the tip is hidden.
		if (!Ma.MovieTip.dragging)
			Ma.Pa.ResetHover();

	}

	void OnMouseUp() {

		Ma.Pa.ResetHover();

		// Stop the drag op. and drop the movie
		Ma.MovieTip.StopDrag();

		// Check if we've pressed a parrilla block
		hitm = Physics2D.Raycast (Ma.UICamera.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
		
		// The ray has zero length, so it only reports the collider under the cursor. A block whose
		// parent is named "Parrilla_5" gives block 5, and the dragged tip's idMovie is placed
		// there.
		if (hitm.collider != null) {
			
			// Only a ParrillaFilm Block accepts the drop
			if (hitm.transform.name != "parrillaFilm")
				return;
				
			// Get block #
			if (hitm.transform.parent.name.Contains("Parrilla_")) {
				string pType = hitm.transform.parent.name.Replace ("Parrilla_", string.Empty);

				int inBlock = int.Parse (pType);
				
				// Move set movie
				Ma.Pa.setBlock(inBlock, -1, Ma.MovieTip.idMovie, -1);
				
			}

		}

		// These lines are skipped when the ray hits a collider that is not named parrillaFilm.
		Ma.MovieTip.HideTip();
		Ma.AdTip.HideTip();
		Ma.MarketingTip.HideTip();

	}

	void OnMouseDown() {

		lastMousePosition = Input.mousePosition;

	}

	void OnMouseDrag () {
	
		if (Ma.Gc.IsTablet) {
			
			// On tablets the drag starts only after the pointer moves MinDragDistance from where
			// it was pressed. For example, with a minimum of 10, a move of 6 pixels is ignored.
			if ((Input.mousePosition - lastMousePosition).magnitude < Ma.Gc.MinDragDistance)
				return;
			
		}
		
		// Drag op.
		Ma.MovieTip.Drag();

	}
	
}
