/*
 * Renders a movie from Ma.Gc.Movies as a row in scrolling lists and routes clicks to an action
 * chosen by type: buy, sell, send to Ma.Aw, pick for S_Production, or pass to
 * S_WorkerWorking.DoPreSequel. Awake caches the named children and Start hides the row. Once
 * SetMovie has assigned a movie, Update shows the row only while its y lies inside a band tied to
 * the main camera's orthographic size, unless locked is true. SetPrice then shows or hides the
 * price. On tablets, the first tap marks the item in Ma.Gc.TabletMovieItem and a second tap acts.
 * On other devices, a press then release acts.
 */
using UnityEngine;

public class MovieItemPrefab : MonoBehaviour {
	
	private int movieId;
	
	private TextMesh theTxt;
	private TextMesh theTxtType;
	private TextMesh theTxtPrice;
	private SpriteRenderer theBg;
	private SpriteRenderer thePirate;
	private SpriteRenderer theAward;
	private SpriteRenderer theBgIcon;
	
	private SpriteRenderer theIcon;
	private SpriteRenderer theBlock;						
	private SpriteRenderer theFreshness;

	private SpriteRenderer theItemPrice;		
	
	public MainClass Ma;
	
	private BoxCollider2D BC2D;	
	
	public int type;
	public 	int pos;
	public int buyResult;
	
	private bool selected;
	
	/// <summary>
	/// Null until SetMovie runs, and while it is null Update leaves the row hidden.
	/// </summary>
	private Movie theMovie;
	
	/// <summary>
	/// Tracks whether the child renderers and collider are on, so Load and Unload only change them
	/// on a real switch rather than every frame.
	/// </summary>
	private bool thisEnabled = true;
	
	/// <summary>
	/// When true, Update keeps the row shown wherever it is.
	/// </summary>
	public bool locked = false;
	
	// Use this for initialization
	void Awake () {
		
		// Children default to order 23 on "ParrillaFilms". The background and foot use 21, the
		// icon background 22 and the price text 24.
		foreach (Transform child in transform) {
						
			child.GetComponent<Renderer>().sortingOrder = 23;
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			
			if (child.name == "itemIcon") {
				theIcon = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "itemBlock") {
				theBlock = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "itemBg") {
				theBg = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 21;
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
			} else if (child.name == "itemTxtPrice") {
				theTxtPrice = child.GetComponent<TextMesh>();
				child.GetComponent<Renderer>().sortingOrder = 24;
			} else if (child.name == "itemFoot") {
				child.GetComponent<Renderer>().sortingOrder = 21;
			} else if (child.name == "itemFreshness") {
				theFreshness = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "itemPrice") {
				theItemPrice = child.GetComponent<SpriteRenderer>();
			}
	
		}
		
		// The collider is cached so Load and Unload can toggle clicks along with visibility.
		BC2D = transform.GetComponent<BoxCollider2D>();
		
		theBg.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		// thisEnabled starts true, so this call really hides the children and the collider.
		Unload();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (theMovie != null) {
			if (locked) { 	
				Load (); 
			} else {
				// The row is shown while -260 - (360 - size) <= y <= 80 - (360 - size). With size
				// 360 that is -260 to 80; with size 300 the offset is 60, giving -320 to 20.
				if (transform.position.y > 80 - (360 - Camera.main.orthographicSize)) {
					Unload ();
				} else if (transform.position.y < (-260 - (360 - Camera.main.orthographicSize)) ) {
					Unload ();
				} else {			
					Load (); 
				}
			}
		}		
	}
	
	void Load () {
		if (thisEnabled == false) {	
			foreach (Transform child in transform) {
				// Only direct children are toggled, and those without a Renderer are skipped.
				if (child.GetComponent<Renderer>()!=null) {
		 			child.GetComponent<Renderer>().enabled = true;
				}
			}
			BC2D.enabled = true;
			thisEnabled = true;
		}
	}
	
	void Unload () {
		if (thisEnabled == true) {
			foreach (Transform child in transform) {
				if (child.GetComponent<Renderer>()!=null) {
		 			child.GetComponent<Renderer>().enabled = false;
				}
			}
			BC2D.enabled = false;
			thisEnabled = false;
		}
	}
	
	public void SetMovie (int id) {
		
		movieId = id;
		Movie thefi = Ma.Gc.Movies[id];
		
		theMovie = thefi;
		
		// Event movies use "icoCatLive" instead of their genre icon.
		if (thefi.mEventMovie==false) {
			theIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCat"+thefi.mGenre);
		} else {
			theIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCatLive");
		}
		theBlock.sprite = Ma.resourcesClass.GetParrillaByName("blocks" + thefi.mBlocks );		
		
		// The pirate check comes before the award check, so a pirate movie never shows the award.
		// The name is cut to 22, 20 or 25 characters, then uppercased.
		if (thefi.mPirate == 1) {
			thePirate.gameObject.SetActive(true);
			theAward.gameObject.SetActive(false);
			theTxt.text = Ma.CutTxt(thefi.mName,22).ToUpper();
		} else if (thefi.mBestAward) {
			thePirate.gameObject.SetActive(false);
			theAward.gameObject.SetActive(true);			
			theTxt.text = Ma.CutTxt(thefi.mName,20).ToUpper();
		} else {
			thePirate.gameObject.SetActive(false);
			theAward.gameObject.SetActive(false);			
			theTxt.text = Ma.CutTxt(thefi.mName,25).ToUpper();
		}
		
		// Player movies get the name wrapped in a colour tag. The rating is then appended in grey,
		// so "Dune" rated 8 becomes "DUNE <color='#BBB'>(8.0)</color>".
		if (thefi.mByplayer) {
			theTxt.text = "<color='#60bad8'>" + theTxt.text + "</color>";
		}
		
		theTxt.text += " <color='#BBB'>(" + thefi.mRating.ToString("F1") + ")</color>";
		theFreshness.sprite = Ma.resourcesClass.GetParrillaByName(Ma.Mo.getSpriteFreshness(thefi.mFresh));
		
		// For mType 2 the episode progress is appended, so episode 3 of 10 adds "<3/10>". Other
		// types leave only the tags that follow, each of which is added with a leading space.
		theTxtType.text = string.Empty;
		
		if (thefi.mType == 1) {
			theTxtType.text = Ma.Gts.TheTxt[92,Ma.Gc.Lang];
			theTxtType.color = Ma.Gc.Clightgray;
		} else if (thefi.mType == 2) {
			theTxtType.text = (Ma.Gts.TheTxt[113,Ma.Gc.Lang]) + " <"+thefi.mEpisodeAct+"/"+thefi.mEpisodes+">";
			theTxtType.color = Ma.Gc.Cyellow;
		}
		
		// Cult movies get the tag string for sub-category -1 before the regular sub-category tag.
		if (thefi.mCult == 1) {
			theTxtType.text += " " + Ma.Mo.GetSubCategoryColorString (-1,true,true,true);
		}
		
		theTxtType.text += " " + Ma.Mo.GetSubCategoryColorString (thefi.mSpecial,true,true,false);
		
		
		
		// Type 1 rows show the price in light red, and all other types show it in green.
		if ( type == 1) {
			theTxtPrice.color = Ma.Gc.Clightred;
		} else {
			theTxtPrice.color = Ma.Gc.Cgreen;
		}
		
		theBgIcon.gameObject.SetActive(true);
				
	}
	
	public void SetPrice(int price) {
		// Prices from 0 up are shown. A negative price hides the price sprite and text and moves
		// the award and pirate markers to local x 330.
		if (price > -1) {
			theItemPrice.gameObject.SetActive(true);
			theTxtPrice.text = Ma.FormatGold(price) + "$";
		} else {
			theItemPrice.gameObject.SetActive(false);
			theTxtPrice.text = string.Empty;
			theAward.transform.localPosition = new Vector2( 330 ,  theAward.transform.localPosition.y);
			thePirate.transform.localPosition = new Vector2( 330 ,  thePirate.transform.localPosition.y);
		}
	}
	
	void DoColorOn () {
		theBg.gameObject.SetActive(true);
		theTxt.color = Ma.Gc.Cpurple;
	}
	
	void DoColorOff () {
		theBg.gameObject.SetActive(false);
		theTxt.color = Ma.Gc.Cwhite;
	}
	
	void OnMouseEnter () {	
		
		// The hover highlight is skipped on tablets, where OnMouseDown applies it, but the tip
		// shows on every device.
		if (!Ma.Gc.IsTablet) { 
			DoColorOn ();
        }
		Ma.MovieTip.ShowTip ( movieId );
		
	}
	
	void OnMouseExit () {
		
        DoColorOff();
		
		// Leaving the item cancels its pending tablet selection, so the next tap selects it again.
		if (Ma.Gc.TabletMovieItem == movieId) { Ma.Gc.TabletMovieItem = -1; }		       
		Ma.MovieTip.HideTip ();
		selected = false;
	}
	
	void OnMouseDown () {
		
		if (Ma.Gc.IsTablet) {
			DoColorOn ();
			// Type 4 rows act on the first tablet tap.
			if (Ma.Gc.TabletMovieItem == movieId || type == 4) {
				DoActionBuy ();
			} else {
				Ma.Gc.TabletMovieItem = movieId;
			}
		} else {
			selected = true;
		}
		
	}
	
	void OnMouseUp () {				
		
		// On tablets the action already ran in OnMouseDown.
		if (Ma.Gc.IsTablet) { 
			return;
		} else {
			
			if (!selected) { return; }
			DoActionBuy ();
			
		}
		
	}
	
	/// <summary>
	/// Types outside 1 to 5 take no action but still clear the tablet selection at the end.
	/// </summary>
	void DoActionBuy () {
		
		if ( type == 1) {									
			buyResult = Ma.Mo.buyMovie(Ma.HeroScript.pInt,   movieId);						
			if (buyResult == 0) { 
				Ma.S_Movies.replaceArrMovies(pos,   movieId);							
			}
			Ma.MovieTip.HideTip();
			
		} else if ( type == 2) {
			
			Ma.Mo.sellMovie(Ma.HeroScript.pInt,movieId,false);
			
			Ma.S_Movies.reversedNot = true;
			
			Ma.S_Movies.redoSellMovies();
			Ma.MovieTip.HideTip();
		} else if ( type == 3) {
			Ma.Aw.SendMovie(Ma.HeroScript.pInt,movieId);
		} else if ( type == 4) {					
			Ma.S_Production.MovieLibrary(movieId);			
		} else if ( type == 5) {
			// Uses the genre of the movie cached by SetMovie.
			Ma.S_WorkerWorking.DoPreSequel(theMovie.mGenre,movieId);
		}	
		
		// Clears the tablet selection after every action, so the next tap on any row starts as a
		// first tap.
		Ma.Gc.TabletMovieItem = -1;
	}
	
	
	
}
