/*
 * Shows one movie from Ma.Gc.Movies as a list item and buys or sells it on click. Awake caches the
 * named children and puts them on the "FloatLayout" layer. Callers set movieId, pos and type, then
 * call SetText to fill the title, genre with rating, price, block sprite and icon. The mouse
 * events swap the item's own sprite and show or hide Ma.MovieTip. A press then release on the item
 * buys it when type is 1 and sells it when type is 2.
 */
using UnityEngine;

public class MovieItem : MonoBehaviour {	
	
	private SpriteRenderer pSpr;
	private SpriteRenderer iconSpr;
	private SpriteRenderer sBlocks;
	private SpriteRenderer sBgGold;
	
	public MainClass Ma;
	
	private TextMesh tTitle;
	private TextMesh tGenre;
	private TextMesh tGold;
	private TextMesh tRating;
	
	public int movieId;
	public int pos;	
	public int type;
	public int buyResult;
	
	private bool selected;
		
	// Use this for initialization
	void Awake () {		
		
		pSpr = transform.GetComponent<SpriteRenderer>();
		
		foreach (Transform child in transform) {
			
			// Every child is drawn at order 23 except BgGold, which drops to 22 so it sits behind
			// the price text.
			child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
			child.GetComponent<Renderer>().sortingOrder = 23;
			
			if (child.name == "Title") {				
				tTitle = child.GetComponent<TextMesh>();				 
			} else if(child.name == "Genre") { 				
				tGenre = child.GetComponent<TextMesh>();
			} else if (child.name == "Gold") {				
				tGold= child.GetComponent<TextMesh>();
			} else if (child.name == "Rating") { 				
				tRating = child.GetComponent<TextMesh>();
			} else if (child.name == "Icon") { 				
				iconSpr = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "Blocks") { 					
				sBlocks = child.GetComponent<SpriteRenderer>();
			} else if (child.name == "BgGold") {
				sBgGold = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer>().sortingOrder = 22;
			}
			
		}
		
		
	}
	
	// Use this for initialization
	void Start () {		
		// GetComponentsInChildren also returns this object's own renderer, so the item's
		// background is switched on as well.
		SetVisibility(true);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Deactivating the object and disabling its BoxCollider2D, which is looked up by type name,
	/// stops both drawing and mouse events.
	/// </summary>
	void Unload () {
		gameObject.SetActive(false);
		((BoxCollider2D)transform.GetComponent("BoxCollider2D")).enabled = false;
	}
	
	void Load () {		
		gameObject.SetActive(true);
		((BoxCollider2D)transform.GetComponent("BoxCollider2D")).enabled = true;
	}
	
	public void SetPirate () {
		// Only mPirate == 1 selects the pirate icon, and any other value gets the normal movie
		// icon.
		bool pirate = Ma.Gc.Movies[movieId].mPirate == 1 ?  true : false; 
		if (pirate) {
			iconSpr.sprite = Ma.resourcesClass.GetScreenByName("pirateIcon");
		} else {
			iconSpr.sprite = Ma.resourcesClass.GetScreenByName("movieIcon");
		}
	}
	
	public void SetVisibility(bool state) {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers) {
		    renderer.enabled = state;
				
		}
	}
	
	public void SetText(bool resell) {
		// The title is uppercased, then cut to 24. The genre name comes from GenresGc[mGenre],
		// followed by the rating to one decimal, so a rating of 6 shows "(6.0)".
		tTitle.text = Ma.CutTxt(Ma.Gc.Movies[movieId].mName.ToUpper(),24);
		tGenre.text = Ma.Gc.GenresGc[Ma.Gc.Movies[movieId].mGenre].ToUpper() + " (" + Ma.Gc.Movies[movieId].mRating.ToString("F1") + ")";
		// When resell is true, the price shown is Ma.Mo.calcResell for this movie instead of
		// mCost.
		if (!resell)  {
			tGold.text = Ma.FormatGold(Ma.Gc.Movies[movieId].mCost) + "$";
		} else {
			tGold.text = Ma.FormatGold(Ma.Mo.calcResell(movieId)) + "$";
		}		
		tRating.text = string.Empty;		
		sBlocks.sprite = Ma.resourcesClass.GetParrillaByName("blocks" + Ma.Gc.Movies[movieId].mBlocks );		
		// The price background widens with the text, with x scale = 0.13 + text width / 82. For
		// example, a width of 41 gives 0.63, and the height scale stays 1. It must run after
		// tGold.text is set so the bounds match the new price.
		Vector2 nsbg = new Vector2( (0.13f + tGold.transform.GetComponent<Renderer>().bounds.size.x/82f ), 1);		
		sBgGold.transform.localScale = nsbg;	
		SetPirate();
	}
			
	void OnMouseOver () {						
		// Hovering shows "movieItemOff", and exit restores "movieItemOn".
		pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOff");		
		// A negative movieId shows no tip.
		if (movieId > -1) { 		
			Ma.MovieTip.ShowTip(movieId);
		}
	}	
	void OnMouseExit () {		
		pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOn");
		if (movieId > -1) { Ma.MovieTip.HideTip(); }
		selected = false;
	}
	
	void OnMouseDown () {
		selected = true;
	}
	
	void OnMouseUp () {				
		
		// selected is set only by a press on this item and is cleared on exit, so drags that leave
		// the item do nothing.
		if (!selected) { return;  }
		
		if ( type == 1) {									
			buyResult = Ma.Mo.buyMovie(Ma.HeroScript.pInt,   movieId);						
			// A buy result of 0 makes S_Movies replace the entry at pos.
			if (buyResult == 0) { 
				Ma.S_Movies.replaceArrMovies(pos,   movieId);							
			}
			Ma.MovieTip.HideTip();
			
		} else if ( type == 2) {
			
			Ma.Mo.sellMovie(Ma.HeroScript.pInt,   movieId,false);
			// The flag is set before redoSellMovies rebuilds the sell list.
			Ma.S_Movies.reversedNot = true;
			
			Debug.Log (""+Ma.S_Movies.reversedNot);
			Ma.S_Movies.redoSellMovies();
			Ma.MovieTip.HideTip();
		}
		
		
		
	}
	
}
