/*
 * Drives the premiere results panel for a finished script. Awake binds the child text meshes and
 * five rating rows by name. ShowScreen freezes the hero, pauses the game, fills every text through
 * SetText and starts a delayed typewriter sound. SetText builds five critic reasons from rating
 * bands, shuffles them, and pairs them with distinct critic names and per-row scores. The final
 * rating stays hidden until ShowRating fades it in and re-shows the exit, or SetTextNow reveals
 * everything at once. HideScreen undoes the modal and pause state.
 */
using UnityEngine;
using System.Collections;

public class ScreenPremiere : MonoBehaviour {

    public MainClass Ma;
    TextMesh MovieTit, MovieGenre, MovieRating, TxtFeaturing, TxtResource, TxtResourceRight;	
	TextMesh TxtActor1, TxtActor1right, TxtActor1performance, TxtActor1performanceRight;
	TextMesh TxtActor2, TxtActor2right, TxtActor2performance, TxtActor2performanceRight;	
    TextSize Ts;
    /// <summary>
    /// Slots 0 to 4 are filled from children named Rating1 to Rating5; SetText writes to all five.
    /// </summary>
    RatingRow[] RR;
    Transform PremiereExit;
    public Script theScript;
    /// <summary>
    /// Starting true lets the HideScreen call in Start pass its guard and hide the panel; after
    /// that ShowScreen only opens a panel that is currently hidden.
    /// </summary>
    public bool screenEnabled = true;
    Coroutine theCo, theCoSound;
	
    void Awake () {
		RR = new RatingRow[5];
		
		foreach (Transform child in this.transform) {			
			// Children with a Renderer are drawn on FloatLayout at order 41 and matched by exact
			// name; a child with no Renderer whose name contains Rating is treated as a container
			// instead.
			if (child.GetComponent<Renderer>()!=null) {
				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				
				if (child.name=="MovieTit") MovieTit = child.GetComponent<TextMesh>();
				else if (child.name=="MovieGenre") MovieGenre = child.GetComponent<TextMesh>();
				else if (child.name=="RatingFinal") MovieRating = child.GetComponent<TextMesh>();
				else if (child.name=="PremiereExit") PremiereExit = child;
				
				else if (child.name=="TxtFeaturing") TxtFeaturing = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor1") TxtActor1 = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor1right") TxtActor1right = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor1performance") TxtActor1performance = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor1performanceRight") TxtActor1performanceRight = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor2") TxtActor2 = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor2right") TxtActor2right = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor2performance") TxtActor2performance = child.GetComponent<TextMesh>();
				else if (child.name=="TxtActor2performanceRight") TxtActor2performanceRight = child.GetComponent<TextMesh>();				
				else if (child.name=="TxtResource") TxtResource = child.GetComponent<TextMesh>();
				else if (child.name=="TxtResourceRight") TxtResourceRight = child.GetComponent<TextMesh>();
			} else if (child.name.Contains("Rating")) {
				// Each child of a rating container is expected to carry a Renderer.
				foreach (Transform child2 in child) {
					child2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
					child2.GetComponent<Renderer>().sortingOrder = 41;
				}
				
				if (child.name=="Rating1") RR[0] = child.GetComponent<RatingRow>();
                else if (child.name=="Rating2") RR[1] = child.GetComponent<RatingRow>();
                else if (child.name=="Rating3") RR[2] = child.GetComponent<RatingRow>();
                else if (child.name=="Rating4") RR[3] = child.GetComponent<RatingRow>();
                else if (child.name=="Rating5") RR[4] = child.GetComponent<RatingRow>();
			}
		}
    }
	
	void Start() {
		// Needs MovieTit, which Awake has already bound.
		Ts = new TextSize(MovieTit);
		HideScreen();
	}
	
	void SetText() {
        float thefinalRating = theScript.sFinalRating;	    
        // The returned array must hold at least five scores, one per rating row, in row order.
        float[] theRatings = Ma.DoFinalRating(thefinalRating);
        string[] theReasons = new string[5];
        string[] theMedium = new string[5];
		
        // Reasons 0 and 1 describe actor 1 and actor 2 and fill %ACTOR%, %CHAR% and %HISHER%; aSex
        // 0 gives HIS, any other value gives HER.
        theReasons[0] = doMagic(theScript, 1);
        theReasons[0] = theReasons[0].Replace("%ACTOR%" , Ma.Gc.Actors[theScript.sActor1].aTotalName);
        theReasons[0] = theReasons[0].Replace("%CHAR%" , Scriptomatic.CharByRole(theScript.sEra, theScript.sRole1).ToUpper());
        if (Ma.Gc.Actors[theScript.sActor1].aSex==0) theReasons[0] = theReasons[0].Replace("%HISHER%" , "HIS");
        else theReasons[0] = theReasons[0].Replace("%HISHER%" , "HER");
        
        theReasons[1] = doMagic(theScript, 2);
        theReasons[1] = theReasons[1].Replace("%ACTOR%" , Ma.Gc.Actors[theScript.sActor2].aTotalName);
        theReasons[1] = theReasons[1].Replace("%CHAR%" , Scriptomatic.CharByRole(theScript.sEra, theScript.sRole2).ToUpper());
        if (Ma.Gc.Actors[theScript.sActor2].aSex==0) theReasons[1] = theReasons[1].Replace("%HISHER%" , "HIS");
        else theReasons[1] = theReasons[1].Replace("%HISHER%" , "HER");
        
        theReasons[2] = doMagic(theScript, 3);
        theReasons[3] = doMagic(theScript, 4);
        theReasons[4] = doMagic(theScript, 5);
        // The reasons are shuffled only after their placeholders are filled, so an actor reason
        // can land in any row. Scores and critic names are not shuffled.
        Ma.ShuffleArray<string>(theReasons);
        
        theMedium = giveMedia();  
        
        RR[0].SetText(theRatings[0], theReasons[0], theMedium[0], 1);
        RR[1].SetText(theRatings[1], theReasons[1], theMedium[1], 2);
        RR[2].SetText(theRatings[2], theReasons[2], theMedium[2], 3);
        RR[3].SetText(theRatings[3], theReasons[3], theMedium[3], 4);
        RR[4].SetText(theRatings[4], theReasons[4], theMedium[4], 5);
        
        // A whole-number rating prints without decimals, so 7 gives "7"; 7.3 gives "7.3" through
        // the f1 format.
        if (thefinalRating % 1f == 0) MovieRating.text = thefinalRating.ToString();
        else MovieRating.text = thefinalRating.ToString("f1");
        // Stays hidden until ShowRating or SetTextNow turns it back on.
        MovieRating.transform.gameObject.SetActive(false);
        
        MovieTit.text = theScript.sName;
		Ts.FitToWidth(280);
        
        string fullinfo2 = Ma.Gts.TheTxt[134, Ma.Gc.Lang];
        
        string movieGenre = Ma.Gts.GetGenreTxt(theScript.sGenre);
        if(theScript.sSpecial>0) { 
            movieGenre+=" "+Ma.Mo.GetSubCategoryColorString(theScript.sSpecial, true, true, false); 
        }
        fullinfo2 = fullinfo2.Replace("%GENRE%", movieGenre);
        fullinfo2 = fullinfo2.Replace("%AUTHOR%", Ma.Gc.Players[theScript.sOwner].pName.ToUpper());
        
        fullinfo2+="\n<color='#AAAAAA'>[" + Ma.Mo.GetProductionTypeText (theScript.sProductionType+1,theScript.sPreSequel) +"]</color>";  
        
        MovieGenre.text = fullinfo2;
		
		// Places the genre block under the title using the title's rendered height. With posY 100,
		// a height of 30 gives 100-30-5=65, and a height of 60 gives 100-60+25=65, so the gap
		// closes as the title wraps.
		float posY = MovieTit.transform.localPosition.y;
		float exts = MovieTit.GetComponent<Renderer>().bounds.size.y;
		        
        if(exts<40) { // if less than 2 lines
            posY-=exts+5;
        } else {
            posY-=exts;
            posY+=25;
        }
		
		MovieGenre.transform.localPosition = new Vector2(MovieGenre.transform.localPosition.x, posY);
				
		TxtFeaturing.text = "- "+Ma.Gts.TheTxt[235, Ma.Gc.Lang]+" -";
		TxtActor1.text = Ma.Gc.Actors[theScript.sActor1].aTotalName.ToUpper();
		TxtActor1right.text = Ma.Gts.TheTxt[230, Ma.Gc.Lang].Replace("%ROLE%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole1).ToUpper());
		TxtActor2.text = Ma.Gc.Actors[theScript.sActor2].aTotalName.ToUpper();
		TxtActor2right.text = Ma.Gts.TheTxt[230, Ma.Gc.Lang].Replace("%ROLE%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole2).ToUpper());
		
		TxtActor1performance.text = TxtActor2performance.text = Ma.Gts.TheTxt[228, Ma.Gc.Lang]+":";
		TxtActor1performanceRight.text = RatingValueTxt(theScript.sActor1Rating, Ma.Gc.Lang);
		TxtActor2performanceRight.text = RatingValueTxt (theScript.sActor2Rating, Ma.Gc.Lang);
		
		TxtResource.text = Ma.Gts.TheTxt[229, Ma.Gc.Lang]+":";
		// The band word is followed by the score to one decimal, for example a resources rating of
		// 7 gives the 233 text plus " (7.0)".
		TxtResourceRight.text = RatingValueTxt(theScript.sResourcesRating, Ma.Gc.Lang)+" ("+theScript.sResourcesRating.ToString("F1")+")";
	}
	
	public void SetTextNow() {
	    // Skips the animated reveal. It stops this component's coroutines, which cancels a pending
	    // typewriter start, silences the sound, finishes every row at once and shows the final
	    // rating.
	    StopAllCoroutines();
	    Ma.Sounds.TypewriterStop();
	    RR[0].ShowTextNow();
	    RR[1].ShowTextNow();
	    RR[2].ShowTextNow();
	    RR[3].ShowTextNow();
	    RR[4].ShowTextNow();
	    MovieRating.transform.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Uses the same bands as doMagic: below 4 gives text 231, below 6.5 gives 232, below 9 gives
	/// 233, and anything else gives 234. A rating of 6.5 therefore falls into 233.
	/// </summary>
	public string RatingValueTxt (float rating, int lang) {
		string tempTxt = string.Empty;
	
		if (rating<4.0f) tempTxt = Ma.Gts.TheTxt[231, lang];
		else if (rating<6.5f) tempTxt = Ma.Gts.TheTxt[232, lang];
		else if (rating<9.0f) tempTxt = Ma.Gts.TheTxt[233, lang];
		else tempTxt = Ma.Gts.TheTxt[234, lang];
				
		return tempTxt;
	}
	
	public void ShowRating() {
		MovieRating.transform.gameObject.SetActive(true);
		// The exit is shown again only here, through UnblockGame.
		theCo = StartCoroutine(Ma.FadeInTxt(MovieRating, 0.25f, 0.25f, 0.25f, 1.0f, 1.0f));
        UnblockGame();
    }
	
	// FUNCTIONS TO TEXT CONSTRUCT
	
	public string[] giveMedia() {
	    int i, j, r = 0;
	    bool found;
        string[] temp = new string[5];
	    
		// canDo stays true while the hero has at most one movie in Movies; the loop stops at the
		// second match.
		int playCount = 0; bool canDo = true;
		for (i=0; i<Ma.Gc.Movies.Count; i++) {
		    if (Ma.Gc.Movies[i]!=null && Ma.Gc.Movies[i].mByplayer && Ma.Gc.Movies[i].mByplayerId == Ma.HeroScript.pInt) {
		        playCount++;
                if (playCount>1) {
                    canDo = false;
                    break;
                }
            }
        }

		for (i=0; i<5; i++) {
	        found = false;
	        while (!found) {
	            // Draws random critics until it finds a non-null name not already used. This needs
	            // at least five distinct non-null names for the current language. When canDo is
	            // true, the first row is always critic 2.
	            r = Random.Range(0, Ma.Gts.MaxCritics);
	            if (i==0 && canDo) r = 2;
	            if (Ma.Gts.TheCritics[r, Ma.Gc.Lang]!=null) {
	                found = true;
	                for (j=0; j<i; j++) {
	                    // Names are compared in upper case, the same form in which they are stored
	                    // in temp.
	                    if (temp[j]==Ma.Gts.TheCritics[r, Ma.Gc.Lang].ToUpper()) found = false;
	                }
	            }
	        }
    	    temp[i] = Ma.Gts.TheCritics[r, Ma.Gc.Lang].ToUpper();
	    }
	    
	    return temp;
	}
		
	/// <summary>
	/// Types 1 and 2 score actor 1 and actor 2, type 3 scores resources, and types 4 and 5 both
	/// score the final rating but draw from different phrase groups.
	/// </summary>
	string doMagic(Script theScript, int theType) {
		float extaux;
		string auxtxt;
        if (theType==1) extaux = theScript.sActor1Rating;
		else if (theType==2) extaux = theScript.sActor2Rating;
		else if (theType==3) extaux = theScript.sResourcesRating;
		else if (theType==4) extaux = theScript.sFinalRating; 
		else extaux = theScript.sFinalRating;
		
		// The phrase group is the type's base plus the band. Types 1 and 2 use groups 0 to 3, type
		// 3 uses 4 to 7, type 4 uses 8 to 11 and type 5 uses 12 to 15. For example, type 3 with a
		// rating of 7.0 uses group 6.
		if (extaux<4.0f) {
			if (theType==4) auxtxt = getPhrase(8); // final rating movieclass
            else if (theType==5) auxtxt = getPhrase(12); 
            else if (theType==3) auxtxt = getPhrase(4);
			else auxtxt = getPhrase(0); // reaction variable		
		}
        else if (extaux<6.5f) {
         	if (theType==4) auxtxt = getPhrase(9); // final rating movieclass
            else if (theType==5) auxtxt = getPhrase(13); 
            else if (theType==3) auxtxt = getPhrase(5);
             else auxtxt = getPhrase(1); // reaction variable   
        }
        else if (extaux<9.0f) {
         	if (theType==4) auxtxt = getPhrase(10); // final rating movieclass
            else if (theType==5) auxtxt = getPhrase(14); 
            else if (theType==3) auxtxt = getPhrase(6);
            else auxtxt = getPhrase(2); // reaction variable   
        } else {
        	if (theType==4) auxtxt = getPhrase(11); // final rating movieclass
            else if (theType==5) auxtxt = getPhrase(15); 
            else if (theType==3) auxtxt = getPhrase(7);
            else auxtxt = getPhrase(3); // reaction variable   
        }
        
        if (theType==4) 
        {
            // Only final-rating comparison phrases contain %MOVIE%, which is filled with a quoted
            // fictional title chosen by getFictionalMovies.
            auxtxt = auxtxt.Replace("%MOVIE%", "'"+Ma.Gts.TheMovieNames[Ma.Mo.getFictionalMovies(),Ma.Gc.Lang]+"'");
        }
        return auxtxt.ToUpper();
	}
	
	string getPhrase(int index) {
	    string temp = string.Empty;
	    int dado;
	    bool encontrado = false;
	    while (!encontrado) {
	        // Retries random slots until one in the group is non-null, so each group used needs at
	        // least one filled entry.
	        dado = Random.Range(0, Ma.Gts.MaxEstrenos);
	        if (Ma.Gts.TheEstreno[index, dado, Ma.Gc.Lang] != null) {
	            temp = Ma.Gts.TheEstreno[index, dado, Ma.Gc.Lang];
	            encontrado = true;
	        }
	    }
		return temp;
	}
	
	void BlockGame() {
	    // Hiding the exit keeps the player on the panel until ShowRating or SetTextNow has run.
	    PremiereExit.gameObject.SetActive(false);
	    Ma.IsPremiereScreen = true;
	    Ma.SetPause(true, false, false);
	}
	
	void UnblockGame() {
	    PremiereExit.gameObject.SetActive(true);
	    Ma.IsPremiereScreen = false;
	}
	    
	IEnumerator doTypewriter() {
	    // Delays the sound to match the rows starting to type.
	    yield return new WaitForSeconds(2.0f);
    	Ma.Sounds.Typewriter();
	}	
	
	public void ShowScreen() {
		if (screenEnabled) return;
		// Two exit positions are used: one for a 1024-wide screen and one for any other width.
		if (Ma.scrW==1024) {
		    PremiereExit.localPosition = new Vector3(-490,246.5f,0);
		} else {
		    PremiereExit.localPosition = new Vector3(-515,275.5f,0);
		}
		
        Ma.HeroAnimator.SetInteger("Direction", 4);        
        Ma.HeroScript.pBlocked = true;
        Ma.IsModalScreen = true;
        
        // The premiere flag and pause are set before the panel becomes active and its text is
        // filled.
        BlockGame();
        
		gameObject.SetActive(true);
		screenEnabled = true;
		
		Ma.ShowMask();
		SetText();
		Ma.SetFrameRate(-1);
		theCoSound = StartCoroutine(doTypewriter());
	}
	
	IEnumerator AuxText() {
	    // Polls every second until a script exists, then shows the first script with a fixed 7.3
	    // rating.
	    while (Ma.Gc.Scripts.Count==0) {
	        yield return new WaitForSeconds(1);
	    }
	    theScript = Ma.Gc.Scripts[0];
	    theScript.sFinalRating = 7.3f;
	    yield return new WaitForSeconds(2);
	    SetText();
	}
	
	public void HideScreen() {
		if (!screenEnabled) return;
        // HideScreen unpauses here because the exit path does not clear the pause set by
        // BlockGame.
        Ma.SetPause(false, false, false);
        screenEnabled = false;
		Ma.HideMask();
        Ma.IsModalScreen = false;
		gameObject.SetActive(false);
        // Clears the hero lock only when the hero exists, since HideScreen already runs from
        // Start.
        if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) Ma.HeroScript.pBlocked = false;
		// While a game is running, the interface buttons and the clock are refreshed once the
		// panel closes.
		if (Ma.IsPlaying) {
			Ma.InterfaceButtonArray[0].CheckItems(false);
			Ma.InterfaceButtonArray[1].CheckItems(true);
			Ma.Gt.UpdateTime();
		}
	}
}
