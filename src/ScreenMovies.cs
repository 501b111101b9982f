/*
 * Drives a modal screen for buying and selling movies. It picks which movies are offered, sorts
 * both the offers and the player's own movies, and builds one prefab row per movie under container
 * transforms. ShowScreen sets regular or pirate mode, runs SortBy once for the buy side and once
 * for the sell side, then builds rows with DoFilmsBuy, DoFilmsSell and, on the pirate screen,
 * DoFilmsBuyXXX; HideScreen destroys every row and deactivates the object. The offer arrays must
 * already be filled by initArrMovies or redoArrMovies before the screen opens, and
 * replaceArrMovies empties or refills a slot after a purchase. SortBy writes the lists and
 * direction flags that the row builders read, so it must run before them, and the mouse wheel
 * scrolls only the sell list within a bound set when the sell rows are built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ScreenMovies : MonoBehaviour {

    public MainClass Ma;
    /// <summary>
    /// Prefab instantiated for every row; each builder reads a MovieItemPrefab component from it
    /// with GetComponent, so the prefab must carry one.
    /// </summary>
    public GameObject thePrefab;

    public GameObject movies4Sell;
    public GameObject movies4Buy;

    /// <summary>
    /// Starts true so the HideScreen call in Start passes its guard and deactivates the object;
    /// after that it tracks whether the screen is shown, and ShowScreen and HideScreen each return
    /// early when it already has the value they would set.
    /// </summary>
    private bool screenEnabled = true;

    private Transform t4Buy;
    private Transform t4Sell;
    private Transform t4BuyPirate;
    private Transform t4BuyXXX;
    private Transform bgPirate;
    private Transform bgPlain;
    private Transform moviesBuySort;
    private Transform txtSortBuy;
    private Transform textBuy;
    private Transform textBuyPirate1;
    private Transform textBuyPirate2;

    /// <summary>
    /// Holds the component of the row built most recently; each builder overwrites it for every
    /// row.
    /// </summary>
    private MovieItemPrefab MI;


	private SpriteRenderer buttonSell;
	private SpriteRenderer buttonBuy;
	private Transform buttonText;

    private Color colorOriginal;

    /// <summary>
    /// Offer arrays for the regular, pirate and XXX lists; a bought slot is set to -1 and SortBy
    /// leaves it out.
    /// </summary>
    public int[]    arrMovies;
    public int[]    arrPirateMovies;
    public int[]    arrXXXMovies;
    /// <summary>
    /// Working references that SortBy points at the pirate or regular offer arrays; arrXXX is only
    /// reassigned on the pirate screen.
    /// </summary>
    public int[]    arrM;
    public int[]    arrXXX;

    /// <summary>
    /// Upper limit on regular offers; initArrMovies uses the smaller of this and the available
    /// pool.
    /// </summary>
    private int maxSellMovies = 10;
    private int maxSellMoviesPirate;
    /// <summary>
    /// Set by initArrMovies to the size of the last offer array it built, and lowered by one when
    /// replaceArrMovies leaves a slot empty.
    /// </summary>
    private int availableMovies4buy;

    /// <summary>
    /// Vertical spacing between rows: row n sits at 30 - 36*n, so rows 0, 1 and 2 are placed at 30,
    /// -6 and -42.
    /// </summary>
    private int tam = 36;

    /// <summary>
    /// boundsMax is the number of wheel steps allowed down the sell list, set in DoFilmsSell;
    /// boundsNow counts steps taken and is kept between 0 and boundsMax by moveUp and moveDown.
    /// </summary>
    private int boundsMax ;
    private int boundsNow;

    public Transform charTalk;
    public Transform charItem;
    public bool isPirate = false;

    private TextMesh TSellQ;
    /// <summary>
    /// listBuyMovies and listSellMovies are keyed by name, so they come out in name order; the
    /// Sorted lists re-key them by the chosen category, or are the very same object when no
    /// category applies; listBuyXXX holds the XXX offers in name order.
    /// </summary>
    private SortedList<string, int> listBuyMovies;
    private SortedList<string, int> listBuySorted;
    private SortedList<string, int> listBuyXXX;
    private SortedList<string, int> listSellMovies;
    private SortedList<string, int> listSellSorted;

    /// <summary>
    /// Eight sort buttons: indices 0-3 serve the buy list and 4-7 the sell list.
    /// </summary>
    private parrrillaSort[] parrillaSortArr;

    private MoviesReroll moviesReroll;

    private Transform botReroll;

    /// <summary>
    /// Current sort categories: buy uses 0-4, sell uses 5-8, and ShowScreen passes 9 for a sell
    /// list in name order.
    /// </summary>
    private int buySortCat = 0;
    private int sellSortCat = 0;
    /// <summary>
    /// When true, the next SortBy keeps the current direction instead of flipping it; SortBy resets
    /// it to false, so callers set it again before every rebuild.
    /// </summary>
    public bool reversedNot = false;

    private bool reversedSell = false;
    private bool reversedBuy = false;

    /// <summary>
    /// Start positions of the two list containers, captured in Awake and restored by goUp.
    /// </summary>
    private Vector3 t4SellOri;
    private Vector3 t4BuyOri;
    /// <summary>
    /// Pending scroll target for the sell list; Vector3.zero means nothing is pending, and Update
    /// applies the target and then clears it.
    /// </summary>
    private Vector3 destBox = Vector3.zero;
    /// <summary>
    /// One wheel step moves 72 units, which is two rows of tam.
    /// </summary>
    private Vector3 distWheel = new Vector3(0f, 72f, 0f);

    private int maxResta;
     
    void Awake () {

        // Splits children by whether they have a Renderer: visible ones are drawn on the
        // ParrillaFilms layer at order 23 and some are kept by name, while children without a
        // renderer are the row containers and controls.
        foreach (Transform item in transform) {
            
            if (item.GetComponent<Renderer>() != null) {
                item.GetComponent<Renderer>().sortingOrder = 23;
                item.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";

                if (item.name == "TxtSellQ") {
                    TSellQ = item.GetComponent<TextMesh>();
                } else if (item.name == "TxtSortBuy") {
                    txtSortBuy = item;
                } else if (item.name == "BgPirate") {
                    // Backgrounds drop to order 12 so they draw behind the text and rows at order
                    // 23.
                    bgPirate = item;
                    item.GetComponent<Renderer>().sortingOrder = 12;
                } else if (item.name == "BgPlain") {
                    bgPlain = item;
                    item.GetComponent<Renderer>().sortingOrder = 12;
                } else if (item.name == "BgLeft" || item.name == "BgRight") {
                    item.GetComponent<Renderer>().sortingOrder = 12;
                } else if (item.name == "TxtBuy") {
                    textBuy = item;
                } else if (item.name == "TxtBuyPirate1") {
                    textBuyPirate1 = item;
                } else if (item.name == "TxtBuyPirate2") {
                    textBuyPirate2 = item;
                }

            } else { // Id NO tiene ningun renderer attacheado
                if (item.name == "Movies4Buy") {
                    t4Buy = item.transform;
                } else if (item.name == "Movies4Sell") {
                    t4Sell = item.transform;
                } else if (item.name == "Movies4BuyPirate") {
                    t4BuyPirate = item.transform;
                } else if (item.name == "Movies4BuyXXX") {
                    t4BuyXXX = item.transform;
                } else if (item.name == "MoviesReroll") {
                    botReroll = item;
                    moviesReroll = item.GetComponent<MoviesReroll>();
                } else if (item.name == "MoviesBuySort") {
                    moviesBuySort = item;
                }

            }

        }

        // Taken after the child scan so goUp can return both lists to their starting scroll; it
        // needs the Movies4Sell and Movies4Buy children to have been found.
        t4SellOri = t4Sell.localPosition;
        t4BuyOri = t4Buy.localPosition;

        parrillaSortArr = new parrrillaSort[8];
        // Buttons are found by path, SortButton0-3 under MoviesBuySort and SortButton4-7 under
        // MoviesSellSort, and each must have a parrrillaSort component.
        for (int i = 0; i < 8; i++) {
            
           if (i < 4) {
                parrillaSortArr[i] = transform.Find("MoviesBuySort/SortButton" + i).GetComponent<parrrillaSort>();
           } else {
                parrillaSortArr[i] = transform.Find("MoviesSellSort/SortButton" + i).GetComponent<parrrillaSort>();
            }

        }

    }

    void Start () {
        // Hides the screen at startup; this works only because screenEnabled starts true.
        HideScreen();
    }
	void Update () {
        // Lerp clamps its factor to 1, so a factor of 100 moves the sell list straight to the
        // target in a single frame.
        if (destBox != Vector3.zero) {
            t4Sell.localPosition = Vector3.Lerp(t4Sell.localPosition, destBox, 100f);
            destBox = Vector3.zero;
        }

        // A backward wheel turn calls moveUp, which raises the container to show rows further
        // down; a forward turn calls moveDown.
        if (Input.GetAxis("Mouse ScrollWheel") < 0) { // back
            moveUp();
        } else if (Input.GetAxis("Mouse ScrollWheel") > 0) {  // forward
            moveDown();
        }
    }

    /// <summary>
    /// Puts both lists back at their starting positions and zeroes the step count; SortBy calls it
    /// at its end.
    /// </summary>
    public void goUp() {
        t4Sell.localPosition = t4SellOri;
        t4Buy.localPosition = t4BuyOri;
        boundsNow = 0;
    }

    /// <summary>
    /// Example: with 15 owned movies boundsMax is 3, so at most three steps of 72 units are
    /// allowed.
    /// </summary>
    public void moveUp() {
        if (boundsNow < boundsMax) {
            destBox = t4Sell.localPosition + distWheel;
            boundsNow ++;
        }
    }

    /// <summary>
    /// Undoes one moveUp step; at 0 it does nothing.
    /// </summary>
    public void moveDown() {
        if (boundsNow > 0) {
            destBox = t4Sell.localPosition - distWheel;
            boundsNow--;
        }
    }

    /// <summary>
    /// initArrMovies only fills arrays that are null, so clearing all three forces a fresh draw of
    /// regular, pirate and XXX offers.
    /// </summary>
    public void redoArrMovies() {
        
        arrMovies = null;
        arrPirateMovies = null;
        arrXXXMovies = null;

        initArrMovies();

    }

    /// <summary>
    /// Categories above 4 belong to the sell list. The category is stored before SortBy compares it
    /// with the stored one, so SortBy sees it as unchanged and flips the direction unless
    /// reversedNot is set.
    /// </summary>
    public void redoBySort(int category) {
        
        if (category > 4) {
            sellSortCat = category;
            redoSellMovies();
        } else { 
            buySortCat = category;
            redoBuyMovies();
        }
    }

    public void redoSellMovies() {
        
        // Returns while the screen is hidden, so rows exist only while it is shown; ShowScreen
        // builds its own rows.
        if (!this.gameObject.activeSelf) {
            return;
        }

        // Old rows are destroyed first so the container ends up holding only the rebuilt list.
        foreach (Transform item in t4Sell)  {
            Destroy(item.gameObject);
        }


        SortBy(sellSortCat);
        DoFilmsSell();

    }

    public void redoBuyMovies() {
        
        if (!this.gameObject.activeSelf) {
            return;
        }

        foreach (Transform item in t4Buy)  {
            Destroy(item.gameObject);
        }

        foreach (Transform item in t4BuyPirate)  {
            Destroy(item.gameObject);
        }

        foreach (Transform item in t4BuyXXX)  {
            Destroy(item.gameObject);
        }


        // Sorts and then builds; the builders read the lists and the direction flag that SortBy
        // has just written.
        SortBy(buySortCat);
        DoFilmsBuy();

        // XXX rows exist only on the pirate screen; the regular screen builds just the sorted buy
        // list.
        if (isPirate) {
            DoFilmsBuyXXX();
        }
    }    


    /// <summary>
    /// Linear search of the regular offers that returns the slot index of the id, or -1 if absent;
    /// it needs initArrMovies to have filled the array. The two methods below do the same for the
    /// pirate and XXX offers.
    /// </summary>
    public int existMovieRegular(int idMovie) {
        
        for (int i=0; i<arrMovies.Length; i++) {
            if (arrMovies[i] == idMovie) {
                return i;
            }
        }

        return -1;
    }

    public int existMoviePirate(int idMovie) {
        
        for (int i=0; i<arrPirateMovies.Length; i++) {
            if (arrPirateMovies[i] == idMovie) {
                return i;
            }
        }

        return -1;
    }

    public int existMovieXXX(int idMovie) {
        
        for (int i=0; i<arrXXXMovies.Length; i++) {
            if (arrXXXMovies[i] == idMovie) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Handles a bought offer. pos is the index the row was built with, which points into the
    /// sorted list and not into the offer array.
    /// </summary>
    public void replaceArrMovies(int pos, int idMovie) {
        
        // Nothing has been sorted yet, so there is no row to map.
        if (listBuySorted==null) {
            return;
        }

        int[] av = null;
        int tot;
        int q;
        int pointer;
        int nMovie;
        bool notOneHERE = true;
        int i;
        bool isXXX=false;

        if (!isPirate) { // Regular
            
            if (pos >= listBuySorted.Count) {
                return;
            }

            // The sorted list gives the movie shown at that row, and the loop below finds its slot
            // in arrMovies, because sorting changes the list order but not the array. Example: row
            // 3 may show movie 57 held in arrMovies[6], so slot 6 is emptied.
            nMovie = listBuySorted.Values[(int)pos];

            for (int j=0; j<arrMovies.Length; j++) { // check real pos, para que no revuelva en la reordenacion
                if (arrMovies[j] == nMovie) {
                    pos = j;
                    break;
                }
            }

            arrMovies[pos]=-1;
            tot = arrMovies.Length;

            av = Ma.Mo.getAvailableMovies(GENRENUM.regular, Ma.HeroScript);

        } else { // pirated
            
            // On the pirate screen idMovie decides which list pos points into: a movie with
            // mSpecial 2 is an XXX offer and uses listBuyXXX, any other uses listBuySorted.
            Movie tempM = Ma.Gc.Movies[idMovie];
            if (tempM.mSpecial == 2) {
                isXXX = true;

            }

            if (isXXX) {

                if (pos >= listBuyXXX.Count) {
                    return;
                }

                nMovie = listBuyXXX.Values[(int)pos];

                for (int j=0; j<arrXXXMovies.Length; j++) { // check real pos, para que no revuelva en la reordenacion
                    if (arrXXXMovies[j] == nMovie) {
                        pos = j;
                        break;
                    }
                }

                arrXXXMovies[pos]=-1;
                tot = arrXXXMovies.Length;

                av = Ma.Mo.getAvailableMovies(GENRENUM.xxx, Ma.HeroScript);

            } else {

                 if (pos >= listBuySorted.Count) {
                    return;
                }

                nMovie = listBuySorted.Values[(int)pos];

                for (int j=0; j<arrPirateMovies.Length; j++) { // check real pos, para que no revuelva en la reordenacion
                    if (arrPirateMovies[j] == nMovie) {
                        pos = j;
                        break;
                    }
                }

                arrPirateMovies[pos]=-1;
                tot = arrPirateMovies.Length;

                av = Ma.Mo.getAvailableMovies(GENRENUM.pirated, Ma.HeroScript);
            }

           
        }


        q = av.Length;
        
        // A replacement is drawn only on the regular screen and only when the pool holds more
        // movies than the other tot-1 slots; otherwise the slot stays -1. Example: with 10 slots
        // the pool needs at least 10 movies.
        if (q > tot-1 && !isPirate) {
            while (notOneHERE) {
                // Random candidates are drawn until one has no owner (mOwner -1) and is not
                // already in the offer array; that one fills the emptied slot.
                pointer = av[UnityEngine.Random.Range(0, q)];
                if (Ma.Gc.Movies[pointer].mOwner == -1) {
                    notOneHERE = false;
                    for (i = 0; i < tot; i++) {
                        if (!isPirate) {
                            if (arrMovies[i] == pointer) {
                                notOneHERE = true;
                                break;
                            }
                        } else {
                            if (!isXXX) {
                                if (arrPirateMovies[i] == pointer) {
                                    notOneHERE = true;
                                    break;
                                }
                            } else {
                                if (arrXXXMovies[i] == pointer) {
                                    notOneHERE = true;
                                    break;
                                }
                            }
                        }
                    }
                    
                    if (!notOneHERE) {

                        if (!isPirate) {
                            arrMovies[pos] = pointer;
                        } else {
                            if (!isXXX) {
                                arrPirateMovies[pos] = pointer;
                            } else {
                                arrXXXMovies[pos] = pointer;
                            }
                        }

                        // reversedNot is set before each rebuild because SortBy clears it, and
                        // without it each rebuild would flip the list direction.
                        reversedNot = true;
                        redoBuyMovies();
                        reversedNot = true;
                        redoSellMovies();
                    }
                }
            }

        } else {
            // The slot stays empty, so the offer count drops and both lists are rebuilt with their
            // current direction kept.
            availableMovies4buy--;
            reversedNot = true;
            redoSellMovies();
            reversedNot = true;
            redoBuyMovies();
        }
        
    }


    /// <summary>
    /// Rebuilds the sorted list for one side: categories below 5 sort the buy offers, 5 and above
    /// sort the player's own movies. It also sets the direction: choosing the stored category again
    /// flips it, a new category resets it to normal, and reversedNot skips both.
    /// </summary>
    public void SortBy(int category) {
       // 0: default, 1: duracion, 2: género, 3: antigüedad, 4: rating
       int total;
       int i;
       Movie tempM;


       if (category < 5) { // SORT BUY SCREEN GENERO/PELICULA

            if (isPirate) {
                arrM = arrPirateMovies;
                arrXXX = arrXXXMovies;                
            } else {
                arrM = arrMovies;
            }

            
            total = arrM.Length;

            // An empty offer array returns here, before the lists are rebuilt and before goUp, so
            // the previous lists stay in place.
            if (total == 0) {
                return;
            }

            if (!reversedNot) {
                if (category == buySortCat) {
                    reversedBuy = !reversedBuy;
                } else {
                    reversedBuy = false;
                }
            }

            reversedNot = false;
            buySortCat = category;

            // SortedList.Add rejects duplicate keys, so every key ends with the slot index, a 0
            // and the id to keep equal names apart.
            listBuyMovies = new SortedList<string, int>();
            listBuySorted = new SortedList<string, int>();

            listBuyXXX = new SortedList<string, int>();
            
            for (i=0; i<arrM.Length; i++) {
               
               // Empty slots (-1) and missing movies are left out and reduce total, so total ends
               // equal to listBuyMovies.Count.
               if (arrM[i] > -1) {
                    tempM = Ma.Gc.Movies[arrM[i]];

                    if (tempM != null) {
                        listBuyMovies.Add(tempM.mName + i + "0" + tempM.mId, tempM.mId);
                    } else {
                        total--;
                    }
               } else {
                    total--;
                }
               
            }

            // XXX offers are only listed in name order; no sort category applies to them.
            for (i=0; i<arrXXX.Length; i++) {
               if (arrXXX[i] > -1) {
                    tempM = Ma.Gc.Movies[arrXXX[i]];
                    if (tempM != null) {
                        listBuyXXX.Add(tempM.mName + i + "0" + tempM.mId, tempM.mId);
                    }
               }
            }

            
            
            if (total > 0) { // SORT BY

                // Each category builds a key from its value, an underscore and the same suffix, so
                // rows follow the string comparison of the key and ties are decided by the suffix.
                if (category == 1) {
                    
                    //  MOVIE LENGTH
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listBuyMovies.Values[i]];
                        listBuySorted.Add(tempM.mBlocks + "_" + i + "0" + tempM.mId, listBuyMovies.Values[i]);
                    }

                } else if (category == 2) {
                    // GENRES
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listBuyMovies.Values[i]];
                        listBuySorted.Add(Ma.Gc.GenresGc[tempM.mGenre] + "_" + i + "0" + tempM.mId, listBuyMovies.Values[i]);
                    }

                } else if (category == 3) {

                    // FRESHNESS
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listBuyMovies.Values[i]];
                        listBuySorted.Add(Ma.NormalizeNumber100(tempM.mFresh) + "_" + i + "0" + tempM.mId, listBuyMovies.Values[i]);
                    }

                } else if (category == 4) {

                    // RATING
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listBuyMovies.Values[i]];
                        // Keys compare as strings, so a rating of 10 would give 1000, which sorts
                        // before 200; the 9999 prefix moves it after every other rating. Example:
                        // ratings 7 and 10 give keys starting 700_ and 99991000_, so 10 comes last
                        // in normal order.
                        if (tempM.mRating == 10) {
                            listBuySorted.Add("9999" + (tempM.mRating * 100) + "_" + tempM.mGenre + "_" + i + "0" + tempM.mId, listBuyMovies.Values[i]);
                        } else {
                            listBuySorted.Add((tempM.mRating * 100) + "_" + tempM.mGenre + "_" + i + "0" + tempM.mId, listBuyMovies.Values[i]);
                        }
                    }

                } else {// SIN ORDENAR

                    // Category 0, or any value not handled above, reuses the name-ordered list
                    // itself.
                    listBuySorted = listBuyMovies;
                }

            }

            // setSortArrow in all
            for (i=0; i<4; i++) {
                // Each of the four buy buttons is handed the chosen category through its
                // SetActive.
                parrillaSortArr[i].SetActive(category);
            }
       



       } else { // SORT SELL SCREEN         

            if (isPirate) {
                // total counts the player's movies of the matching kind. It is replaced by the
                // list count before the sort loops below.
                total = Ma.Mo.GetPlayerMoviesNum(Ma.HeroScript.pInt, true);
            } else {
                total = Ma.Mo.GetPlayerMoviesNum(Ma.HeroScript.pInt, false);
            }

            if (!reversedNot) {
                if (category == sellSortCat) {
                    reversedSell = !reversedSell;
                } else {
                    reversedSell = false;
                }
            }

            reversedNot = false;
            sellSortCat = category;
            listSellMovies = new SortedList<string, int>();
            listSellSorted = new SortedList<string, int>();

          
            // Event movies are kept off the sell list, and entries with no movie are skipped.
            for (i=0; i<Ma.HeroScript.pMovies.Count; i++) {
                tempM = Ma.Gc.Movies[Ma.HeroScript.pMovies[i]];
                if (tempM != null) {
                    if (!tempM.mEventMovie) {
                        listSellMovies.Add(tempM.mName + i + "0" + tempM.mId, Ma.HeroScript.pMovies[i]);
                    }
                } else {
                    total--;
                }
            }

            total = listSellMovies.Count;

            // Category 9 from ShowScreen, or any value outside 5-8, leaves the list in name order.
            if (listSellMovies.Count > 0) {

                // DURATION
                if (category == 5) {

                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listSellMovies.Values[i]];
                        listSellSorted.Add(tempM.mBlocks + "_" + i + "0" + tempM.mId, listSellMovies.Values[i]);
                    }

                } else if (category == 6) { // 6 - GENRES
                    
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listSellMovies.Values[i]];
                        listSellSorted.Add(Ma.Gc.GenresGc[tempM.mGenre] + "_" + i + "0" + tempM.mId, listSellMovies.Values[i]);
                    }

                } else if (category == 7) { // 7 - FRESHNESS
                    
                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listSellMovies.Values[i]];
                        listSellSorted.Add(Ma.NormalizeNumber100(tempM.mFresh) + "_" + i + "0" + tempM.mId, listSellMovies.Values[i]);
                    }

                } else if (category == 8) { // 8 - RATING

                    for (i=0; i<total; i++) {
                        tempM = Ma.Gc.Movies[listSellMovies.Values[i]];

                        if (tempM.mRating == 10) {
                            listSellSorted.Add("9999" + (tempM.mRating * 100) + "_" + tempM.mGenre + "_" + i + "0" + tempM.mId, listSellMovies.Values[i]);
                        } else {
                            listSellSorted.Add((tempM.mRating * 100) + "_" + tempM.mGenre + "_" + i + "0" + tempM.mId, listSellMovies.Values[i]);
                        }

                    }

                } else { // SIN ORDENAR

                    listSellSorted = listSellMovies;

                }
            }


            for (i=4; i<8; i++) {
                parrillaSortArr[i].SetActive(category);
            }
        }
        
        // The scroll resets after each sort so the rebuilt list starts at its top.
        goUp();
    }  
  
    /// <summary>
    /// Builds only the offer arrays that are null, so calling it again leaves existing offers
    /// untouched; redoArrMovies nulls all three first.
    /// </summary>
    public void initArrMovies() {
        
        if (Ma.DebugMode) {
            print("initArrMovies");
        } 

        int i;
        int j;
        int y;
        int q;
        int pointer;
        bool notOneHERE;
        bool skipIt;
        int[] av;

        int[] genresArr;

        // arrGenres and genresArr refer to one array, which marks a genre with 1 once a regular
        // offer of that genre has been taken.
        int[] arrGenres  = genresArr = new int[Ma.Gc.MaxGenres];
        int tot;
        int r;
        for (i=0; i<Ma.Gc.MaxGenres; i++) {
            arrGenres[i] = genresArr[i] = 0;
        }

        int loopce= 0;

        if (arrMovies == null) {
        
            av = Ma.Mo.getAvailableMovies(GENRENUM.regular, Ma.HeroScript);

            // Example: a pool of 25 gives 10 slots and a pool of 6 gives 6; an empty pool gives an
            // empty array and the loop below does not run.
            if (av.Length > maxSellMovies) {
                tot = maxSellMovies;
            } else {
                tot = av.Length;
            }
            
            arrMovies = new int[tot];
           
            q = av.Length;
            i=0;
            j = 0;
            loopce = 0;

            // The pool is shuffled once and then walked in order. The index i wraps back to the
            // start of av when it reaches the end.
            Ma.ShuffleArray(av);

            // The walk is capped at 1000 steps, so it stops even if fewer than tot slots could be
            // filled.
            while (j < tot && loopce < 1000) {
                
                loopce++;

                // A true skipIt here means the current movie is accepted.
                skipIt = true;

                // For the first two slots, when the hero has a channel genre, only movies of that
                // genre are taken and the second must differ from the first; after 99 attempts
                // this preference ends. Later slots take only genres not yet used, so
                // channel-genre movies cannot come back. Example: channel genre 3 and a shuffled
                // pool of 12 (genre 3), 40 (genre 1), 7 (genre 3), 22 (genre 1) gives 12, 7, 22.
                if (j < 2 && Ma.HeroScript.pChannelGenre > -1 && loopce < 100) {
                    if (Ma.HeroScript.pChannelGenre != Ma.Gc.Movies[av[i]].mGenre || (j == 1 && arrMovies[0] == av[i])) {
                        skipIt = false;
                    }
                } else {
                    if (genresArr[Ma.Gc.Movies[av[i]].mGenre] == 1) {    
                        skipIt = false;
                    }
                }
                
                if (skipIt) {
                    arrMovies[j] = av[i];
                    genresArr[Ma.Gc.Movies[av[i]].mGenre] = 1;
                    j ++;
                }

                i = (i + 1) % q;
                  
              
            }
            
            // Each later block that runs overwrites availableMovies4buy, so it ends with the size
            // of the last array built.
            availableMovies4buy = tot;

        }

        if (arrPirateMovies == null) {
            

            // Random.Range with int bounds excludes its maximum, so 2 or 3 pirate offers are
            // drawn.
            r = UnityEngine.Random.Range(2, 4);
            maxSellMoviesPirate = r;


            av = Ma.Mo.getAvailableMovies(GENRENUM.pirated, Ma.HeroScript);

            if (av.Length > maxSellMoviesPirate) {
                tot = maxSellMoviesPirate;
            } else {
                tot = av.Length;
            }

            arrPirateMovies = new int[tot];

            q = av.Length;
            
            i=0;
            y = 0;

            // Random draws repeat until tot distinct unowned movies are found; i and y advance
            // together.
            while (i < tot) {
                pointer = av[UnityEngine.Random.Range(0, q)];
                if (Ma.Gc.Movies[pointer].mOwner == -1) {
                    notOneHERE = false;
                    for (j=0;j< tot; j++) {
                        if (arrPirateMovies[j] == pointer) {
                            notOneHERE=true;
                            break;
                        }
                        
                    }

                    if (!notOneHERE) {
                        arrPirateMovies[y] = pointer;
                        i ++;
                        y++;
                    }
                }
            }

            availableMovies4buy = tot;

        }

            
        if (arrXXXMovies == null) {

            // Here 2, 3 or 4 XXX offers are drawn, using at most 200 attempts and only when the
            // pool is not empty.
            r = UnityEngine.Random.Range(2, 5);
            maxSellMoviesPirate = r;


            av = Ma.Mo.getAvailableMovies(GENRENUM.xxx, Ma.HeroScript);

            if (av.Length > maxSellMoviesPirate) {
                tot = maxSellMoviesPirate;
            } else {
                tot = av.Length;
            }

            arrXXXMovies = new int[tot];

            q = av.Length;
            if (q > 0) {
                
                i=0;
                y = 0;
                loopce = 0;

                while (i < tot && loopce < 200) {
                    pointer = av[UnityEngine.Random.Range(0, q)];
                    if (Ma.Gc.Movies[pointer].mOwner == -1) {
                        notOneHERE = false;
                        for (j=0;j< tot; j++) {
                            if (arrXXXMovies[j] == pointer) {
                                notOneHERE=true;
                                break;
                            }
                        }

                        if (!notOneHERE) {
                            arrXXXMovies[y] = pointer;
                            i ++;
                            y++;
                        }
                    }

                    loopce ++;
                }
            }
            availableMovies4buy = tot;

        }


        if (Ma.DebugMode) {
            print("initArrMovies END");
        }
    }     

    // instantiate our prefabs From the scratch

    public void DoFilmsBuyXXX() {
        // Builds one row per XXX offer in name order. Each row's pos is its index in listBuyXXX,
        // which is what replaceArrMovies reads for XXX movies, so SortBy must have created that
        // list first.
        float ypos = 30f;
        float xpsos = 0f;

        int i,tot;
        GameObject tempO;
        tot = listBuyXXX.Count;
        Movie tempM;

        int pointer = 0;

        for (i=0; i<tot; i++) {
            tempM = Ma.Gc.Movies[listBuyXXX.Values[i]];

            
            tempO = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;
            MI = tempO.GetComponent<MovieItemPrefab>();
            MI.Ma = Ma;
            MI.type = 1; // buy
            MI.pos = i;

            
            MI.SetMovie(tempM.mId);
            MI.SetPrice(tempM.mCost);

            tempO.transform.parent = t4BuyXXX.transform;

            
            tempO.name = "film_x_" + i;
            tempO.tag = "FilmCloned";
            tempO.transform.localPosition = new Vector2 (xpsos, ypos - (tam * pointer));

            pointer ++;
            
        }


        
        
    }


    /// <summary>
    /// Builds buy rows from listBuySorted in ascending order, or descending when reversedBuy is
    /// set; each row's pos is its index in the sorted list so replaceArrMovies can map it back.
    /// </summary>
    public void DoFilmsBuy() {
        if (listBuySorted==null) {
            return;
        }

        float ypos = 30f;
        float xpsos = 0f;

        int i,tot;
        GameObject tempO;
        tot = listBuySorted.Count;
        Movie tempM;

        int pointer = 0;
        

        if (!reversedBuy) {  // DoFilmsBuys Normal
            for (i=0; i<tot; i++) {
                tempM = Ma.Gc.Movies[listBuySorted.Values[i]];

                
                tempO = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;
                MI = tempO.GetComponent<MovieItemPrefab>();
                MI.Ma = Ma;
                MI.type = 1; // buy
                MI.pos = i;

                
                MI.SetMovie(tempM.mId);
                MI.SetPrice(tempM.mCost);

                
                // In normal order pirate movies go to the pirate container and XXX movies to the
                // XXX container, both marked locked, and the rest go to the regular one. One row
                // counter spans all three, so positions keep descending across containers.
                if (tempM.mPirate == 1) {
                    tempO.transform.parent = t4BuyPirate.transform;
                    MI.locked = true;
                } else if (tempM.mSpecial == 2) {
                    tempO.transform.parent = t4BuyXXX.transform;
                    MI.locked = true;
                } else {
                    tempO.transform.parent = t4Buy.transform;
                    MI.locked = false;
                }

                tempO.name = "film_" + i;
                tempO.tag = "FilmCloned";
                tempO.transform.localPosition = new Vector2 (xpsos, ypos - (tam * pointer));

                pointer ++;
            }

        } else { // DoFilmsBuys Reversed

            // Walks from the last key to the first; pointer still starts at 0, so the last key
            // takes the top row.
            for (i=tot-1; i>=0; i--) {
                tempM = Ma.Gc.Movies[listBuySorted.Values[i]];

                
                tempO = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;
                MI = tempO.GetComponent<MovieItemPrefab>();
                MI.Ma = Ma;
                MI.type = 1; // buy
                MI.pos = i;

                
                MI.SetMovie(tempM.mId);
                MI.SetPrice(tempM.mCost);

                
                tempO.transform.parent = t4Buy.transform;
                tempO.name = "film_" + i;
                tempO.tag = "FilmCloned";
                tempO.transform.localPosition = new Vector2 (xpsos, ypos - (tam * pointer));

                pointer ++;
            }

        }
      


    }

    /// <summary>
    /// Builds the sell rows from the player's movies and also updates the owned-count label and the
    /// scroll bound.
    /// </summary>
    public void DoFilmsSell() {
        
        int allMovies;
        float ypos = 30f;
        float xpsos = 0f;
        Movie tempM;
        int i;
        GameObject tempO;
        bool show;

        
        if (isPirate) {
            allMovies = Ma.Mo.GetPlayerMoviesNum(Ma.HeroScript.pInt, true);
        } else {
            allMovies = Ma.Mo.GetPlayerMoviesNum(Ma.HeroScript.pInt, false);
        }
        

        // Each wheel step moves two rows, and about ten rows fit without scrolling. Example: 15
        // movies give ceil(7.5) - 5 = 3 steps, while 10 or fewer give 0 or less, so moveUp never
        // moves.
        boundsMax = Mathf.CeilToInt(allMovies * 0.5f) - 5;

        // Shows the owned count over the limit; the label turns light red once the count reaches
        // MaxPlayerMovies plus the hero's adjustment.
        TSellQ.text = "" + allMovies + "/" + (Ma.Gc.MaxPlayerMovies - maxResta + Ma.HeroScript.GetAdjustMaxMovies());

        if (allMovies < Ma.Gc.MaxPlayerMovies + Ma.HeroScript.GetAdjustMaxMovies()) {
            TSellQ.color = Ma.Gc.Cwhite;
        } else {
            TSellQ.color = Ma.Gc.Clightred;
        }


        int pointer = 0;

        // The label and scroll bound are updated even when no sell list exists yet.
        if (listSellSorted == null) {
            return;
        }

        // zz is 1 on the pirate screen and 0 otherwise. Both branches treat movies with mPirate
        // equal to 1 or mSpecial equal to 2 as pirate-screen stock.
        int zz = isPirate ? 1:0;

        if (!reversedSell) { // DOFILMS Normal
            for (i=0; i<(int)listSellSorted.Count; i++) {
                if (listSellSorted.ContainsValue(listSellSorted.Values[i])) {
                    tempM= Ma.Gc.Movies[listSellSorted.Values[i]];
                    
                    // Blocked movies are never listed; the rest are split so each screen lists
                    // only its own kind.
                    if (!tempM.mBlocked) {
						if (isPirate) {
                        	if (tempM.mSpecial == 2 || tempM.mPirate == 1) {
                            	show = true;
                        	} else {
                            	show = false;
                        	}
						} else {
							if (tempM.mSpecial == 2 || tempM.mPirate == 1) {
                            	show = false;
                        	} else {
                            	show = true;
                        	}
						}

                        if (show) {

                            tempO = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;

                            MI = tempO.GetComponent<MovieItemPrefab>();
                            MI.Ma = Ma;
                            MI.type = 2; // sell
                            MI.SetMovie(tempM.mId);
                            // Sell rows show the resale price from calcResell instead of mCost,
                            // and they do not set pos.
                            MI.SetPrice(Ma.Mo.calcResell(tempM.mId));

                            tempO.transform.parent = t4Sell.transform;
                            tempO.name = "film_" + i;
                            tempO.tag = "FilmCloned";
                            // pointer counts only the rows shown, so hidden movies leave no gap,
                            // while the object name keeps the sorted index.
                            tempO.transform.localPosition = new Vector2 (xpsos, ypos - (tam * pointer));

                            pointer ++;
                        }
                    
                    
                    }
                }
                
            }
            
        } else { // DOFILMS Reversed

            // This loop is bounded by the sorted list count.
            for (i=listSellSorted.Count-1; i>=0; i--) {
                tempM= Ma.Gc.Movies[listSellSorted.Values[i]];
                
                // Same filter as the normal pass, written as a comparison of the pirate-stock test
                // with zz.
                if (!tempM.mBlocked && ((tempM.mSpecial == 2 || tempM.mPirate == 1) ? 1 : 0) == zz) {

                    tempO = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;

                    MI = tempO.GetComponent<MovieItemPrefab>();
                    MI.Ma = Ma;
                    MI.type = 2; // sell
                    MI.SetMovie(tempM.mId);
                    MI.SetPrice(Ma.Mo.calcResell(tempM.mId));

                    tempO.transform.parent = t4Sell.transform;
                    tempO.name = "film_" + i;
                    tempO.tag = "FilmCloned";
                    tempO.transform.localPosition = new Vector2 (xpsos, ypos - (tam * pointer));

                    pointer ++;
                }
            }
            
        }


    }

    
    /// <summary>
    /// Finds rows by the FilmCloned tag across the whole scene, so it covers every container.
    /// FindGameObjectsWithTag returns only active objects, which is why HideScreen calls this
    /// before deactivating the screen.
    /// </summary>
    public void RemoveFilms () {
        GameObject[] filmsArr = GameObject.FindGameObjectsWithTag("FilmCloned");
        
        if (filmsArr.Length > 0) {
            foreach (GameObject item in filmsArr ) {
                Destroy(item);
            }
        } 
    }

    /// <summary>
    /// Does nothing if the screen is already shown. The offer arrays must already exist, since
    /// SortBy reads their lengths.
    /// </summary>
    public void ShowScreen(bool isPirateParam) {

        if (screenEnabled) {
            return;
        }

        isPirate = isPirateParam;

        // Blocks the hero and marks the screen modal while it is open; HideScreen undoes both.
        Ma.HeroScript.pBlocked = true;

        Ma.HeroAnimator.SetInteger("Direction", 4);

        Ma.IsModalScreen = true;

        this.gameObject.SetActive(true);
        screenEnabled = true;
        Ma.ShowMask();

		Ma.NameModalScreen = "movies";

        // The reroll button appears only on the regular screen and only when upgrade slot 13 is
        // owned.
        if (!isPirate && Ma.HeroScript.pUpgrades[13]) {
            botReroll.gameObject.SetActive(true);
            moviesReroll.SetText();
        } else {
            botReroll.gameObject.SetActive(false);
        }

        // The pirate screen hides the buy sort buttons and their label, and shows the two pirate
        // texts instead of the regular buy text.
        if (isPirate) { //pirated

            bgPirate.gameObject.SetActive(true);
            bgPlain.gameObject.SetActive(false);

            moviesBuySort.gameObject.SetActive(false);
            txtSortBuy.gameObject.SetActive(false);
            textBuy.gameObject.SetActive(false);
            textBuyPirate1.gameObject.SetActive(true);
            textBuyPirate2.gameObject.SetActive(true);

        } else {

            bgPirate.gameObject.SetActive(false);
            bgPlain.gameObject.SetActive(true);

            moviesBuySort.gameObject.SetActive(true);
            txtSortBuy.gameObject.SetActive(true);
            textBuy.gameObject.SetActive(true);
            textBuyPirate1.gameObject.SetActive(false);
            textBuyPirate2.gameObject.SetActive(false);
        }

        reversedNot = false;
        // SortBy flips the direction when the category matches the stored one and resets it
        // otherwise; starting from true, both paths end at false, so the lists open in normal
        // order.
        reversedBuy = true; // para que entre normal
        reversedSell = true; // para que entre normal

        // Category 0 puts the buy list in name order and 9 does the same for the sell list; both
        // lists must exist before the builders below read them.
        SortBy(0);
        SortBy(9);

        DoFilmsBuy(); // el doble llamado necesario porq luego tiene que acceder a propiedad .reversed
        DoFilmsSell();

        if (isPirate) {
            DoFilmsBuyXXX();
        }

        t4Sell.localPosition = t4SellOri;
        boundsNow= 0;

        Ma.Gc.TabletMovieItem = -1;

        // TUTORIAL PRESS BUTTON
        if (Ma.ConfigTutorial && Ma.Gc.TutorialActive == 5) {
           Ma.S_Tutorial.CheckTutorial(5);
        }
    }

    public void HideScreen() {
        
        if (!screenEnabled) {
            return;
        }
        screenEnabled = false;
        Ma.HideMask();
        Ma.IsModalScreen = false;
        // Rows are removed while the screen is still active so the tag search can find them; the
        // object is deactivated last.
        RemoveFilms();
        Ma.MovieTip.HideTip();
        
        // The hero is released only if it is still blocked; on the regular screen a speech bubble
        // then shows the movie-items talk in the current language, placed at charItem.
        if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) {
            
            Ma.HeroScript.pBlocked = false;

            if (!isPirate) {

                Ma.bocadillo.objTalk = null;
                Ma.bocadillo.setText(Ma.Gts.TheTalks[(int)TALKSTXT.MOVIESITEMS, Ma.Gc.Lang], 3.0f, charItem, 8f, 10f, true);
            }
        }

        // While a game is running, interface button 1 rechecks its items.
        if (Ma.IsPlaying) {
            Ma.InterfaceButtonArray[1].CheckItems(true);
        }


        this.gameObject.SetActive(false);
    }

}
