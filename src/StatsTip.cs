/*
 * Hover tooltip for the audience statistics chart. ShowTip fills in the movie name, rating,
 * audience and trend arrow for one day, player and block from the game's audience tables, then
 * enables the object, and Update keeps it beside the mouse while visible. The last shown indices
 * are kept so RefreshTip can redraw it after the data changes, and HideTip disables it.
 */
using UnityEngine;

public class StatsTip : MonoBehaviour {

    public MainClass Ma;
    public bool visible = false;

    TextMesh tMovie;
    TextMesh tAudience;
    TextMesh tRating;
    SpriteRenderer sIcon;
    SpriteRenderer sArrow;
    SpriteRenderer sBg;

    Vector3 screenPoint;
    Vector3 currentPos;
    Vector3 currentScreenPoint;
    float dist;

    int valDay;
    int valPlayer;
    int valBlock;


	// Use this for initialization
	void Awake () {
        // Every child is moved to the ParrillaFilms sorting layer and ordered background 100, text
        // and icon backing 101, icon and arrow 102, so the parts stack in that order.
        foreach (Transform child in transform) {
            child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
            if (child.name == "Bg") {
                child.GetComponent<Renderer>().sortingOrder = 100;
                sBg = child.GetComponent<SpriteRenderer> ();
            }
            else if (child.name == "Movie") {
                tMovie = child.GetComponent<TextMesh> ();
                child.GetComponent<Renderer>().sortingOrder = 101;
            }
            else if (child.name == "Audience") {
                tAudience = child.GetComponent<TextMesh> ();
                child.GetComponent<Renderer>().sortingOrder = 101;
            }
            else if (child.name == "Rating") {
                tRating = child.GetComponent<TextMesh> ();
                child.GetComponent<Renderer>().sortingOrder = 101;
            }
            else if (child.name == "Icon") {
                sIcon = child.GetComponent<SpriteRenderer> ();
                child.GetComponent<Renderer>().sortingOrder = 102;
            }
            else if (child.name == "IconBg") {
                child.GetComponent<Renderer>().sortingOrder = 101;
            }
            else if (child.name == "Arrow") {
                sArrow = child.GetComponent<SpriteRenderer> ();
                child.GetComponent<Renderer>().sortingOrder = 102;
            }
        }
	}
	
    void Start () {
        HideTip();
    }

	// Update is called once per frame
	void Update () {
        if (visible) {
            PosTip ();
        }
	}

    public void PosTip () {
        
        // Only the depth of this screen point is used below.
        screenPoint = Ma.UICamera.WorldToScreenPoint (gameObject.transform.position);
        dist = 26f;
        // Near the right edge the tip flips to the cursor's left. Example: on a 1920-wide screen
        // with the mouse at x 1700, 2010 exceeds 1920, so it sits at 1390; at x 500 it sits at
        // 520.
        if (Input.mousePosition.x+310 > Screen.width) {
            currentScreenPoint = new Vector3 (Input.mousePosition.x-310, Input.mousePosition.y + dist - 30, screenPoint.z);
        }
        else {
            currentScreenPoint = new Vector3 (Input.mousePosition.x+20, Input.mousePosition.y + dist - 30, screenPoint.z);
        }
        currentPos = Ma.UICamera.ScreenToWorldPoint (currentScreenPoint);
        transform.position = new Vector3(Mathf.FloorToInt(currentPos.x), Mathf.FloorToInt(currentPos.y), Mathf.FloorToInt(currentPos.z));
    }

    public void RefreshTip () {
        if (visible) ShowTip (valDay, valPlayer, valBlock);
    }

    public void ShowTip (int day, int player, int block) {
        // Slot 1 holds the movie index and slot 0 the audience; -1 means no movie, and the tip
        // then stays as it was.
        int indexMovie = Ma.Gc.DayPlayerAudience[day, player, block, 1];
        if (indexMovie == -1) {
            return;
        }
        valDay = day;
        valPlayer = player;
        valBlock = block;

        string mMovie;
        string mAudience;
        string mRating;
        Movie movie = Ma.Gc.Movies [indexMovie];
        // The icon sprite name is built from the genre, so genre 3 gives "icoCat3"; event movies
        // use the live icon.
        if (!movie.mEventMovie) {
            sIcon.sprite = Ma.resourcesClass.GetScreenByName ("icoCat" + movie.mGenre);
        }
        else {
            sIcon.sprite = Ma.resourcesClass.GetScreenByName ("icoCatLive");
        }
        mMovie = Ma.CutTxt (movie.mName.ToUpper (), 26);
        // Text entries 179 and 180 are templates whose %NUM% becomes the rating and the formatted
        // audience.
        mRating = Ma.Gts.TheTxt [179, Ma.Gc.Lang].Replace ("%NUM%", movie.mRating.ToString ()) + " (" + movie.mYear + ")";
        int audience = Ma.Gc.DayPlayerAudience [day, player, block, 0];
        mAudience = Ma.Gts.TheTxt [180, Ma.Gc.Lang].Replace ("%NUM%", Ma.FormatGold(audience));
        tMovie.text = mMovie;
        tRating.text = mRating;
        tAudience.text = mAudience;

        if (player == 0) {
            sBg.sprite = Ma.resourcesClass.GetScreenByName ("tipStats0");
        }
        else if (player == 1) {
            sBg.sprite = Ma.resourcesClass.GetScreenByName ("tipStats1");
        }
        else {
            sBg.sprite = Ma.resourcesClass.GetScreenByName ("tipStats2");
        }

        // day is zero-based and tDay one-based, so day 4 with tDay 5 is today, and today's current
        // block gets no arrow. Otherwise the stored increment from -2 to 2 picks an arrow, and any
        // other value uses statArrowUp3.
        if (day + 1 == Ma.Gt.tDay && block == Ma.Gc.ActBlock) {
            sArrow.sprite = null;
        }
        else if (Ma.Gc.DayPlayerAudienceIncrements [day, player, block] == 2) {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("statArrowUp2");
        }
        else if (Ma.Gc.DayPlayerAudienceIncrements [day, player, block] == 1) {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("statArrowUp");
        }
        else if (Ma.Gc.DayPlayerAudienceIncrements [day, player, block] == 0) {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("statArrowEqual");
        }
        else if (Ma.Gc.DayPlayerAudienceIncrements [day, player, block] == -1) {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("iconStatsDown");
        }
        else if (Ma.Gc.DayPlayerAudienceIncrements [day, player, block] == -2) {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("iconStatsDown2");
        }
        else {
            sArrow.sprite = Ma.resourcesClass.GetScreenByName ("statArrowUp3");
        }
        gameObject.SetActive (true);
        visible = true;
    }

    public void HideTip () {
        visible = false;
        gameObject.SetActive (false);
    }
}
