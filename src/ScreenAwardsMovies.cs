/*
 * Shows the player's movies that can be entered for today's award, as a scrollable list of item
 * prefabs. ShowScreen first checks that entry is possible, then builds the eligible list, sorted
 * by movie name, and creates one MovieItemPrefab per movie under the Movies4Sell container. The
 * mouse wheel or moveUp/moveDown shift the container by 72 units per step, within the range that
 * DoFilms works out. HideScreen destroys the created items and unpauses the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenAwardsMovies : MonoBehaviour {
	public MainClass Ma;
	public GameObject thePrefab;
	public GameObject movies4Sell;
	
	private MovieItemPrefab MI;
	/// <summary>
	/// Vector3.zero marks "no move pending"; Update applies the move once and then clears it.
	/// </summary>
	private Vector3 destBox = Vector3.zero;	
	private int     tam  = 36;
	private Transform t4Sell;
	private int boundsMax;
	private int boundsNow;
	private TextMesh textDescription;
	private Vector3 distWheel = new Vector3(0,72,0);
	/// <summary>
	/// Keys combine name, loop index, "0" and id (e.g. "Rain" at index 3 with id 12 gives
	/// "Rain3012"), so equal names don't clash and order stays alphabetical.
	/// </summary>
	private SortedList<string,int> listMovies;
	private Vector3 t4SellOri;
	
	bool screenEnabled = true;

	void Awake()
	{
		foreach (Transform child in transform) 
		{
			if (child.GetComponent<Renderer>() != null)
			{
				child.GetComponent<Renderer>().sortingOrder=23;
				child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";

				if (child.name == "TxtDescription") 
				{
					textDescription=child.GetComponent<TextMesh>();
				}
			}
			else
			{
				if (child.name == "Movies4Sell")
				{
					t4Sell = child;
				}
			}
		}
		
		t4SellOri=t4Sell.localPosition;
	}
	
	void Start()
	{
		HideScreen();
	}
	
	void Update()
	{
		if (destBox != Vector3.zero) 
		{
			// Lerp clamps t to 1, so with t of 100 the container jumps straight to destBox.
			t4Sell.localPosition=Vector3.Lerp(t4Sell.localPosition,destBox,100);
			destBox = Vector3.zero;
		}
		
		if (Input.GetAxis("Mouse ScrollWheel")< 0 ) // back
		{
			moveUp();
		}
		
		else if (Input.GetAxis("Mouse ScrollWheel") > 0 ) // forward
		{	
			moveDown();
		}
	}
	
	public void moveUp()
	{
		if (boundsNow < boundsMax)
		{
			destBox=t4Sell.localPosition+distWheel;
			boundsNow++;
		}
	}
	public void moveDown()
	{
		if (boundsNow > 0)
		{
			destBox=t4Sell.localPosition-distWheel;
			boundsNow--;
		}
	}

	void initListMovies ()
	{
		int playerId = Ma.HeroScript.pInt;
		
		listMovies = new SortedList<string, int>();
		
		for (int i=0; i<Ma.HeroScript.pMovies.Count; i++)
		{
			Movie theMovie=Ma.Gc.Movies[Ma.HeroScript.pMovies[i]];

			// Eligible movies: made by this player, not yet entered (mAwardDay -1), of today's
			// award genre, and not event movies.
			if (theMovie.mByplayer && theMovie.mByplayerId == playerId &&
			    theMovie.mAwardDay == -1 && theMovie.mGenre == Ma.Gc.Awards[Ma.Gt.tDay].aGenre && !theMovie.mEventMovie)
			{
				listMovies.Add (theMovie.mName+i+"0"+theMovie.mId,theMovie.mId);
			}
		}
	}
	
	public void DoFilms ()
	{
		int n;
		GameObject go;
		Movie theMovie;
		float x=30;
		float y=0;
		
		int usedMovies = listMovies.Count;
		
		// Scroll steps past the first view, e.g. 14 movies give ceil(7)-5 = 2; with 10 or fewer
		// movies the value is 0 or less and moveUp never moves.
		boundsMax = Mathf.CeilToInt(usedMovies*0.5f)-5;

		int
		j=0;

		textDescription.text=Ma.Gts.TheTxt[264,Ma.Gc.Lang].Replace ("%PRIZE%",Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus,Ma.Gc.Lang));

		for (n=0; n<usedMovies; n++)
		{
			theMovie=Ma.Gc.Movies[listMovies.Values[n]];
			go = Instantiate(thePrefab,transform.position,Quaternion.identity) as GameObject;
			
			MI= go.GetComponent<MovieItemPrefab>();
			
			MI.Ma=Ma;
			MI.type = 3;
			MI.SetMovie(theMovie.mId);
			MI.SetPrice(-1);
			
			go.transform.parent=t4Sell.transform;
			go.name="film_"+n;
			go.tag = "FilmCloned";
			
			// Items are placed in one column, each 36 units below the last, starting at 30.
			go.transform.localPosition=new Vector2(y,x-tam*j);
			j++;
		}
	}

	public void RemoveFilms ()
	{
		// Finds every active object tagged "FilmCloned", which is the tag that DoFilms gives each
		// created item.
		GameObject[] filmToRemove = GameObject.FindGameObjectsWithTag ("FilmCloned");
		if (filmToRemove.Length > 0) {
			foreach (GameObject g in filmToRemove) {
				Destroy (g);
			}
		}
	}
	
	public void ShowScreen()
	{
		if (screenEnabled)
		{
			return;
		}

		// Entry checks, in order: the NPC must be active, nothing already sent, and at least one
		// eligible movie.
		if (!Ma.Aw.npcAwards.gameObject.activeSelf)
		{
			return;
		}
		
		if (Ma.Aw.CheckAlreadySent())
		{
			Ma.Aw.AlreadySent();
			HideScreen();
			return;
		}
		
		initListMovies();
		if (listMovies.Count == 0)
		{
			Ma.Aw.NoProductions();
			HideScreen();
			return;
		}

		Ma.HeroScript.pBlocked=true;
		Ma.HeroAnimator.SetInteger("Direction",4);
		Ma.IsModalScreen = true;

		gameObject.SetActive(true);
		screenEnabled=true;

		Ma.ShowMask();
		Ma.NameModalScreen="movies";

		DoFilms ();

		// Resets the scroll position and boundsNow so that the scroll range matches the new list.
		t4Sell.localPosition=t4SellOri;
		boundsNow=0;

		Ma.SetPause(true,false,false);
	}
	
	public void HideScreen()
	{
		if (!screenEnabled)
		{
			return;
		}

		screenEnabled=false;

		Ma.HideMask();

		Ma.IsModalScreen = false;
		
		RemoveFilms ();

		Ma.MovieTip.HideTip();

		if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) 
		{
			Ma.HeroScript.pBlocked=false;
		}

		gameObject.SetActive(false);
		Ma.SetPause(false,false,false);
	}
}
