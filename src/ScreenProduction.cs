/*
 * Drives a modal production screen. The player picks a ready script, chooses one of six production
 * types, spreads points over ten categories and pays to start shooting; a library tab lists the
 * player's own movies, whose category levels can be copied onto the current script. ShowScreen
 * decides whether to open at all and which view to show, and it blocks and pauses the hero;
 * HideScreen undoes that, but first backs out of the advanced panel when it is open. Awake caches
 * child objects by name, and most methods rely on those references and on theScript having been
 * set by DoScript. ConfirmProduction opens the shared dialog on Ma and sets locked, and Update
 * polls the dialog status every frame to call DoProduction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenProduction : MonoBehaviour {
    public MainClass Ma;
    public bool screenEnabled = true;
    public Script theScript;

    /// <summary>
    /// Id of the script whose points are being edited; -1 until DoScript first runs, and DoScript
    /// clears points and type only when a different id arrives.
    /// </summary>
    private int theScriptId = -1;

    /// <summary>
    /// Production type buttons indexed 1 to 6 by type number; slot 0 stays empty because type 0
    /// means none selected.
    /// </summary>
    private ProductionTypeButton[] PTB;
    /// <summary>
    /// Slots 0 to 9 hold the ten category widgets and slot 10 shows the points still unspent.
    /// </summary>
    private ProductionCategoryButton[] PCB;
    private TextMesh Estimated;
    private TextMesh Cost;
    private TextMesh AdvancedEstimated;
    private TextMesh AdvancedCost;
    private TextMesh AdvancedExplain;
    private TextMesh AdvancedMovie;

    private TextMesh MovieTit;
    private TextMesh MovieGenre;
    private TextMesh MovieFeaturing;
    private TextMesh Step2;
    private TextMesh CopyFit;
    // VARIABLES LIBRARY.
    private TextMesh txtLibraryBegin;
    private TextMesh txtLibraryTitle;
    private TextMesh txtLibraryScores;
    private TextMesh txtLibraryScoresScore;
    private TextMesh txtWarning;
    private TextMesh txtLibraryFeaturing;
    private TextMesh txtLibraryAwards;

    /// <summary>
    /// Points left to spend: raising a category subtracts the new level, lowering it refunds the
    /// level it had.
    /// </summary>
    private int availablePoints;
    /// <summary>
    /// Whole budget before any category was raised, set by StablishPoints; MovieLibrary compares it
    /// against a library movie's used points.
    /// </summary>
    private int availablePointsTotal;
    /// <summary>
    /// Level 0 to 10 per category; reaching level k costs 1+2+...+k points in total.
    /// </summary>
    private int[] categoryPoints;
    private Transform ScriptButtons;
    private Transform tAvailable;
    private Transform AdvancedOptions;
    private Transform Library;
    private Transform NotAvailableScreen;
    private Transform ProductionExit;
    private Transform CopyBot;
    /// <summary>
    /// Pending target for the library list; Vector3.zero means no move is pending, so Update leaves
    /// the list where it is.
    /// </summary>
    private Vector3 destBox = Vector3.zero;
    /// <summary>
    /// One scroll step of 72 units, twice the 36-unit row spacing used in DoLibrary.
    /// </summary>
    private Vector3 distWheel = new Vector3(0,72,0);
    private Transform tBg;
    private ProdBotDirection libraryBotUp;
    private ProdBotDirection libraryBotDown;
    private SpriteRenderer libraryBotUpSpr;
    private SpriteRenderer libraryBotDownSpr;
    private ScriptActorButton[] ScriptActorButtonArr;
    private SpriteRenderer Spr;
    private Sprite SprAct;
    private Transform portraitMainT;
    private Transform portraitSecondaryT;
    private Transform iconLibraryActor;
    private Transform iconLibraryAward;
    private ActorPicture portraitMainAP;
    private ActorPicture portraitSecondaryAP;
    /// <summary>
    /// 0 means no type chosen; 1 to 6 index PTB and are one more than the zero-based row used in
    /// the cost and time tables.
    /// </summary>
    public int typeActive;
    private TextSize Ts;
    private TextSize Ts2;
    /// <summary>
    /// Set when this screen has opened the shared confirmation dialog, so Update reacts only to
    /// answers meant for it.
    /// </summary>
    private bool locked;
    /// <summary>
    /// True when at least one script is written, cast and not yet in production.
    /// </summary>
    private bool scriptAvailable;
    /// <summary>
    /// True when one of the player's scripts is already in production; ShowScreen then skips
    /// looking for available scripts.
    /// </summary>
    private bool scriptWorking;
    private bool inProduction;
    private bool inLibrary;
    private bool inAdvancedMode;
    /// <summary>
    /// Index into Ma.Gc.Movies of the movie shown in the library detail panel, kept between
    /// openings.
    /// </summary>
    private int movieInLibrary;
    private Vector3 moviesLibraryOri;
    private bool moviesLibraryOriSaved;
    /// <summary>
    /// Number of scroll steps allowed; boundsNow counts steps taken, starting at 0 at the top.
    /// </summary>
    private int boundsMax;
    private int boundsNow;
    private Transform[] ProdBot;
    private ProductionSpecialCheckbox[] PCX;
    /// <summary>
    /// Active tab: 0 none yet, 1 production, 2 library; tab n uses ProdBot[n - 1].
    /// </summary>
    private int optionActive;
    /// <summary>
    /// Chosen special checkbox 0 to 5; 0 adds no surcharge in DoProduction.
    /// </summary>
    private int scriptSpecial;
    /// <summary>
    /// Estimated time after the player's bonus, computed by SetEstimatedTime and reused by
    /// SetAdvancedProductionDetails.
    /// </summary>
    private int productionTime;
    public GameObject thePrefab;
    public GameObject moviesLibrary;
    /// <summary>
    /// Cost and time quoted in the confirmation text; both are set by SetAdvancedProductionDetails.
    /// </summary>
    public int finalCost;
    public int finalEstimated;

    // ACTAOS AL EMPEZAR EL PROGRAMA!!!!
    void Awake() {

    // Sizes match the children cached below: six type buttons at 1 to 6, eleven category widgets,
    // ten category levels, two tab buttons and six special checkboxes.
    PTB = new ProductionTypeButton[7];
    PCB = new ProductionCategoryButton[11];
    categoryPoints = new int[10];
    ProdBot = new Transform[2];
    PCX = new ProductionSpecialCheckbox[6];

    // Only direct children are visited, and a child with a Renderer always takes the first branch,
    // so the name checks in the later else-if branches apply only to children without one.
    foreach (Transform child in transform) {
        // Everything drawn goes to the FloatLayout layer at order 41; the two backgrounds are
        // pushed down to 40 and 39 so they stay behind it.
        if (child.GetComponent<Renderer>() != null) {
        child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
        child.GetComponent<Renderer>().sortingOrder = 41;
        if (child.name == "bgmain") {
            child.GetComponent<Renderer>().sortingOrder = 40;
        } else if (child.name == "bgwindow") {
            tBg = child;
            child.GetComponent<Renderer>().sortingOrder = 39;
        } else if (child.name == "EstimatedText") {
            Estimated = child.GetComponent<TextMesh>();
        } else if (child.name == "CostText") {
            Cost= child.GetComponent<TextMesh>();
        } else if (child.name == "Available") {
            tAvailable = child;
        } else if (child.name == "2ndText") {
            Step2 = child.GetComponent<TextMesh>();
            Ts2 = new TextSize(Step2);
        } else if (child.name == "MovieTit") {
            MovieTit = child.GetComponent<TextMesh>();
        } else if (child.name == "MovieGenre") {
            MovieGenre= child.GetComponent<TextMesh>();
        } else if (child.name == "MovieFeaturing") {
            MovieFeaturing= child.GetComponent<TextMesh>();
        } else if (child.name == "ProdBot1") {
            // Tab buttons start blue and ChangeOption turns the active one white; their children
            // draw at 42, above the panel.
            ProdBot[0] = child;
            child.GetComponent<SpriteRenderer>().color = Ma.Gc.Cblue;
            foreach(Transform subchild in child){
                subchild.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                subchild.GetComponent<Renderer>().sortingOrder = 42;
            }
        } else if (child.name == "ProdBot2") {
            ProdBot[1] = child;
            child.GetComponent<SpriteRenderer>().color = Ma.Gc.Cblue;
            foreach(Transform subchild in child){
                subchild.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                subchild.GetComponent<Renderer>().sortingOrder = 42;
            }
        } else if (child.name == "ProductionExit") {
            ProductionExit = child;
        }
    } else if (child.name == "BotType1") {
        PTB[1] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "BotType2") {
        PTB[2] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "BotType3") {
        PTB[3] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "BotType4") {
        PTB[4] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "BotType5") {
        PTB[5] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "BotType6") {
        PTB[6] = child.GetComponent<ProductionTypeButton>();
    } else if (child.name == "CategoryMovie1") {
        PCB[0] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie2") {
        PCB[1] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie3") {
        PCB[2] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie4") {
        PCB[3] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie5") {
        PCB[4] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie6") {
        PCB[5] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie7") {
        PCB[6] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie8") {
        PCB[7] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie9") {
        PCB[8] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovie10") {
        PCB[9] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "CategoryMovieTot") {
        PCB[10] = child.GetComponent<ProductionCategoryButton>();
    } else if (child.name == "ContinueBot") {
        // In the continue button the background draws at 42 and every other part at 43, so the
        // label sits on top.
        foreach(Transform subchild in child) {
            subchild.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
            subchild.GetComponent<Renderer>().sortingOrder = 43;
            if (subchild.name == "Bg") {
                subchild.GetComponent<Renderer>().sortingOrder = 42;
            }
        }
    } else if (child.name == "ScriptButtons") {
        ScriptButtons = child;

        ScriptActorButtonArr = new ScriptActorButton[5];

        // ButtonScript1 to 4 go to slots 0 to 3 and any other child goes to slot 4, so if several
        // other children exist the last one visited wins.
        foreach (Transform subchild in ScriptButtons){
            if (subchild.name == "ButtonScript1") {
                ScriptActorButtonArr[0] = subchild.GetComponent<ScriptActorButton>();
            } else if (subchild.name == "ButtonScript2") {
                ScriptActorButtonArr[1] = subchild.GetComponent<ScriptActorButton>();
            } else if (subchild.name == "ButtonScript3") {
                ScriptActorButtonArr[2] = subchild.GetComponent<ScriptActorButton>();
            } else if (subchild.name == "ButtonScript4") {
                ScriptActorButtonArr[3] = subchild.GetComponent<ScriptActorButton>();
            } else {
                ScriptActorButtonArr[4] = subchild.GetComponent<ScriptActorButton>();
            }
        }
	} else if (child.name == "MainActor") {
        portraitMainT = child;
        portraitMainAP = child.GetComponent<ActorPicture>();
        // Portraits get the shared Ma reference before anything asks them to draw.
        portraitMainAP.Ma = Ma;
    } else if (child.name == "SecondaryActor") {
        portraitSecondaryT = child;
        portraitSecondaryAP = child.GetComponent<ActorPicture>();
        portraitSecondaryAP.Ma = Ma;
    } else if (child.name == "AdvancedOptions") {
        AdvancedOptions = child;

        foreach (Transform subchild in child){
            if (subchild.GetComponent<Renderer>() != null) {
                subchild.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                subchild.GetComponent<Renderer>().sortingOrder = 41;
                if (subchild.name == "txtExplainSub") {
                    AdvancedExplain = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "EstimatedText") {
                    AdvancedEstimated = subchild.GetComponent<TextMesh>();
                }  else if (subchild.name == "CostText") {
                    AdvancedCost = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "txtBeginMovie") {
                    AdvancedMovie = subchild.GetComponent<TextMesh>();
                }
            } else if (subchild.name == "AcceptBot") {
                foreach(Transform subchild2 in subchild) {
                    subchild2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                    subchild2.GetComponent<Renderer>().sortingOrder = 43;
                    if (subchild2.name == "Bg") {
                        subchild2.GetComponent<Renderer>().sortingOrder = 42;
                    } else if (subchild2.name == "Mask") {
                        subchild2.GetComponent<Renderer>().sortingOrder = 41;
                    }
                }
            }
        }
        // Each of special0 to special5 must exist under AdvancedOptions: Find returns null
        // otherwise and the GetComponent call on it then throws.
        PCX[0] = child.Find("special0").GetComponent<ProductionSpecialCheckbox>();
        PCX[1] = child.Find("special1").GetComponent<ProductionSpecialCheckbox>();
        PCX[2] = child.Find("special2").GetComponent<ProductionSpecialCheckbox>();
        PCX[3] = child.Find("special3").GetComponent<ProductionSpecialCheckbox>();
        PCX[4] = child.Find("special4").GetComponent<ProductionSpecialCheckbox>();
        PCX[5] = child.Find("special5").GetComponent<ProductionSpecialCheckbox>();

    } else if (child.name == "Library") {
        Library = child;

        foreach (Transform subchild in child){
            if (subchild.GetComponent<Renderer>() != null) {
                subchild.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                subchild.GetComponent<Renderer>().sortingOrder = 41;
               if (subchild.name == "txtExplain") {
                    txtLibraryBegin = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "txtScores") {
                    txtLibraryScores = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "txtScoresScore") {
                    txtLibraryScoresScore = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "txtTitle") {
                    txtLibraryTitle = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "BotUp") {
                    libraryBotUp = subchild.GetComponent<ProdBotDirection>();
                    libraryBotUpSpr = subchild.GetComponent<SpriteRenderer>();
                } else if (subchild.name == "BotDown") {
                    libraryBotDown = subchild.GetComponent<ProdBotDirection>();
                    libraryBotDownSpr = subchild.GetComponent<SpriteRenderer>();
                } else if (subchild.name == "txtFeaturing") {
                    txtLibraryFeaturing = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "txtAwards") {
                    txtLibraryAwards = subchild.GetComponent<TextMesh>();
                } else if (subchild.name == "iconActor") {
                    iconLibraryActor = subchild;
                } else if (subchild.name == "iconAward") {
                    iconLibraryAward = subchild;
                }
            } else if (subchild.name == "CopyBot") {
                CopyBot = subchild;
                foreach(Transform subchild2 in subchild) {
                    subchild2.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                    subchild2.GetComponent<Renderer>().sortingOrder = 43;
                    if (subchild2.name == "Bg") {
                        subchild2.GetComponent<Renderer>().sortingOrder = 42;
                    } else if (subchild2.name == "Fit") {
                        CopyFit = subchild2.GetComponent<TextMesh>();
                    }
                }
            }
        }
    } else if (child.name == "NotAvailable") {
        NotAvailableScreen = child;

        foreach (Transform subchild in child) {
            if (subchild.GetComponent<Renderer>() != null) {
                // The not-available overlay uses the ParrillaFilms layer at order 50, with its
                // warning text at 51 so it draws over its own background.
                subchild.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
                subchild.GetComponent<Renderer>().sortingOrder = 50;
                if (subchild.name == "txtWarning") {
                    txtWarning = subchild.GetComponent<TextMesh>();
                    subchild.GetComponent<Renderer>().sortingOrder = 51;
                }
            }
        }
    }
    }
    Spr = transform.GetComponent<SpriteRenderer>();
    // The panel sprite is saved so HideAllGO can clear it and the other views can restore it.
    SprAct = Spr.sprite;

    // The detail icons stay hidden until MovieLibrary fills in a movie.
    iconLibraryActor.gameObject.SetActive(false);
    iconLibraryAward.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
    // Built here rather than in Awake because MovieTit is only found during Awake.
    Ts = new TextSize(MovieTit);
    ResetPoints(true);
    // screenEnabled starts true, so this call passes HideScreen's guard and runs the full close
    // path: films removed, mask hidden, object deactivated and pause lifted.
    HideScreen();
    }

    void  Update  (){
    // Dialog answers are only read while the production view is active. Status 1 runs the action;
    // any non-zero status is then cleared and the lock released, so an accept acts once and a
    // refusal just ends the wait.
    if (inProduction) {
        // An answer under the ScreenPreProduction name opens the advanced panel instead of
        // producing.
        if (Ma.ConfirmScreenName == "ScreenPreProduction" && locked) {
        if (Ma.Confirm.confirmStatus == 1) {
            locked = false;
            AdvancedProduction();
        }

        if (Ma.Confirm.confirmStatus != 0) {
            Ma.Confirm.ResetStatus();
            locked = false;
        }
        }

    if (Ma.ConfirmScreenName == "ScreenProduction" && locked) {
        if (Ma.Confirm.confirmStatus == 1) {
            locked = false;
            DoProduction();
        }

        if (Ma.Confirm.confirmStatus != 0) {
            Ma.Confirm.ResetStatus();
            locked = false;
        }
        }
    }

    if (inLibrary) {
        // Vector3.Lerp clamps its factor to 1, so a factor of 100 puts the list straight at
        // destBox; the target is then cleared so each step is applied once.
        if (destBox != Vector3.zero){
            moviesLibrary.transform.localPosition = Vector3.Lerp(
                    moviesLibrary.transform.localPosition,
                    destBox,
                    100f
                    );

            destBox = Vector3.zero;
        }


        // A negative wheel value scrolls with moveUp and a positive one with moveDown, one step
        // for each frame that has wheel input.
        if (Input.GetAxis("Mouse ScrollWheel") < 0 )
        {
        moveUp();
        }else if (Input.GetAxis("Mouse ScrollWheel") > 0 )
        {
            moveDown();
        }
    }
}

    /// <summary>
    /// The up button works only once the list has been scrolled (boundsNow &gt; 0) and the down
    /// button only while steps remain (boundsNow &lt; boundsMax); a disabled button is tinted at
    /// alpha 50 of 255. With boundsMax at or below 0, both stay disabled at the top.
    /// </summary>
    public void ResetLibraryButtons(){
    // Go up.
    if (boundsNow == 0) {
        libraryBotUp.Disable();
        libraryBotUpSpr.color = new Color32(255, 255, 255, 50);
    } else {
        libraryBotUp.Enable();
        libraryBotUpSpr.color = Ma.Gc.Cwhite;
    }

    // Go down
    if ((boundsMax - boundsNow) > 0) {
        libraryBotDown.Enable();
        libraryBotDownSpr.color = Ma.Gc.Cwhite;
    } else {
        libraryBotDown.Disable();
        libraryBotDownSpr.color = new Color32(255, 255, 255, 50);
    }
}

    /// <summary>
    /// Raises the list one 72-unit step by setting destBox, which Update applies on the next frame;
    /// at boundsMax nothing moves, but the buttons are still refreshed. Example: boundsMax 2 allows
    /// two steps, leaving the list 144 units above its saved start.
    /// </summary>
    public void moveUp() {
    if (boundsNow < boundsMax) {
        destBox = moviesLibrary.transform.localPosition + distWheel;
        boundsNow += 1;
    }

    ResetLibraryButtons();
}

    /// <summary>
    /// Mirror of moveUp: lowers the list one step and stops once boundsNow is back at 0.
    /// </summary>
    public void moveDown(){

    if (boundsNow > 0) {
        destBox = moviesLibrary.transform.localPosition - distWheel;
        boundsNow -= 1;
    }

    ResetLibraryButtons();
}

    public void AdvancedProduction(){
    if (Ma.DebugMode) {
        Debug.Log("[SCREENPRODUCTION] AdvancedProduction");
    }

    // inAdvancedMode makes the next HideScreen return to the production view instead of closing
    // the screen.
    inAdvancedMode = true;
    DeactivateCheckbox();
    PCX[0].Activate();
    ShowAdvancedOptions();
}

    public void ConfirmGotoAdvanced(){
    // Nothing happens until a production type is chosen.
    if (typeActive == 0) {
        return;
    }

    AdvancedProduction();
}

    public void ConfirmProduction(){

    if (typeActive == 0) {
        return;
    }

    // The lock marks the dialog as this screen's, so Update calls DoProduction when the player
    // accepts.
    locked = true;
    Ma.ConfirmScreenName = "ScreenProduction";
    Ma.Confirm.Show();

    string tMsg = Ma.Gts.TheTxt[145, Ma.Gc.Lang]; // Do you wont to add production to the script %N% and spend?
    // The reserve sentence is added only when points remain unspent, in the singular form for
    // exactly 1, and %N% gets the count. Example: 3 unspent points append text 146 and %N% becomes
    // 3.
    if (availablePoints > 0) {
        if (availablePoints > 1) {
            tMsg = tMsg + Ma.Gts.TheTxt[146, Ma.Gc.Lang]; // Reserve points
        } else {
            tMsg = tMsg + Ma.Gts.TheTxt[147, Ma.Gc.Lang]; // Reserve point
        }

        tMsg = tMsg.Replace("%N%", availablePoints.ToString());
    }

    tMsg = tMsg + Ma.Gts.TheTxt[148, Ma.Gc.Lang]; // To produce the Movie
    // Amount and time come from finalCost and finalEstimated, so they show what
    // SetAdvancedProductionDetails last computed.
    tMsg = tMsg.Replace("%MON%", Ma.FormatGold(finalCost));
    tMsg = tMsg.Replace("%TIME%", Ma.FormatTimeMin2Str(finalEstimated));

    Ma.Confirm.SetText(tMsg);
}

    public void DoProduction(){
    // Cost is read again from the table, using row typeActive - 1 and the column given by the
    // script's quality range; the special surcharge is added for any option above 0.
    int productionCost = Ma.Gc.CostProductionMovies[typeActive - 1, Ma.Scs.rangeFromRating(theScript.sQuality)];
    if (scriptSpecial > 0) {
        productionCost = productionCost + Ma.Gc.CostSpecialMovie;
    }

    // modifyMoney decides whether the payment goes through; when it returns false nothing below
    // runs, and the screen stays open with its settings.
    if (Ma.HeroScript.modifyMoney(-productionCost)) {
        // Register Movement.
        Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 10, productionCost);

        // Stored zero-based, one less than the type button number.
        theScript.sProductionType = typeActive - 1;
        string timeMovName = "<color='#FF7171%%'>" + Ma.Mo.GetProductionTypeText(typeActive, theScript.sPreSequel) + " (-" + Ma.FormatGold(productionCost) + "$)</color>";
        Ma.GL.SetText( timeMovName );
        // All ten levels are copied onto the script before produceScript, so the script carries
        // the chosen spread.
        for (int i=0;i<10; i++) {
            theScript.sProductionValues[i] = categoryPoints[i];
        }

        theScript.sSpecial = scriptSpecial;
        Ma.Scs.produceScript(theScript.sId);
        // Points and type are cleared for the next script, and advanced mode is left first so that
        // HideScreen closes the whole screen rather than stepping back.
        ResetPoints(true);
        inAdvancedMode = false;
        HideScreen();
    }

}

    public void SetType(int theType) {

    // The previous button is turned off only when the choice changes; type 0 clears the selection
    // without activating anything or touching the cost texts.
    if (typeActive != theType && typeActive > 0) {
        PTB[typeActive].DeActivate();
    }
    typeActive = theType;
    if (theType > 0) {
        PTB[theType].Activate();
        SetEstimatedTime();
    }
}

    private void SetEstimatedTime(){

    // Time is the base for the type minus its bonus percentage, rounded up. Example: base 480 and
    // bonus 15 give 480 - ceil(72.0) = 408.
    productionTime = (int)Ma.Gc.TimeProductionMovies[typeActive-1];
    productionTime = productionTime - (int)Mathf.Ceil(productionTime * Ma.Wo.GetBonusProductionTime(Ma.HeroScript.pInt) * 0.01f);
    Estimated.text = Ma.FormatTimeMin2Str(productionTime) + "H.";
    // The cost label shows the table value without any special surcharge, and the normal and
    // advanced panels get the same values.
    Cost.text = Ma.FormatGold(Ma.Gc.CostProductionMovies[typeActive-1,Ma.Scs.rangeFromRating(theScript.sQuality)])+"$";

    AdvancedEstimated.text = Ma.FormatTimeMin2Str(productionTime) + "H.";
    AdvancedCost.text = Ma.FormatGold(Ma.Gc.CostProductionMovies[typeActive-1,Ma.Scs.rangeFromRating(theScript.sQuality)])+"$";
}

    public void SetAdvancedProductionDetails(bool special){

    // Recomputed from the table on every call, so repeated calls never stack the surcharge;
    // productionTime must already be set by SetEstimatedTime.
    finalCost = Ma.Gc.CostProductionMovies[typeActive-1, Ma.Scs.rangeFromRating(theScript.sQuality)];
    finalEstimated = productionTime;
    if (special == false) {
        // Without special, the cost text is copied from the normal panel, which holds the same
        // table value.
        AdvancedCost.text = Cost.text;
        AdvancedEstimated.text = Ma.FormatTimeMin2Str(finalEstimated) + "H.";
    } else {
        // Special production adds 60 to the time and CostSpecialMovie to the cost. Example: 408
        // becomes 468.
        finalEstimated += 60;
        finalCost = finalCost + Ma.Gc.CostSpecialMovie;
        AdvancedCost.text = Ma.FormatGold(finalCost) + "$";
        AdvancedEstimated.text = Ma.FormatTimeMin2Str(finalEstimated) + "H.";
    }
}

    /// <summary>
    /// Rebuilds the current script's allocation to match the library movie in view. StablishPoints
    /// runs after the levels are zeroed, so it restores the full budget. Each level is then bought
    /// one step at a time through PointsOperation, which refuses steps once points run short, so a
    /// movie costing more than the budget is copied only in part.
    /// </summary>
    public void CopyProductionValues() {
    Movie objMovie = Ma.Gc.Movies[movieInLibrary];
    if (objMovie != null) {
        ResetPoints(false);
        StablishPoints();
        for (int i = 0; i < 10; i++) {
            for (int j = 0; j < objMovie.mProductionValues[i]; j++) {
                PointsOperation(true, i);
            }
        }
    }

    // Recalcular.
    RefreshPoints();
    // Returns to the production tab so the copied levels are shown.
    ChangeOption(1);
}

    /// <summary>
    /// Only the levels are zeroed; availablePoints keeps its value until StablishPoints recomputes
    /// it. Passing true also clears the type selection.
    /// </summary>
    private void ResetPoints(bool resetProduction){

    for (int i=0; i<10; i++) {
        categoryPoints[i] = 0;
    }

    if (resetProduction == true) {
        SetType(0);
    }
}

    private void StablishPoints(){

    // The base budget follows the highest upgrade owned: upgrade 4 over upgrade 3 over none.
    if (Ma.HeroScript.pUpgrades[4]) {
        availablePoints = Ma.Gc.PointsProductionMovies[2];
    } else if (Ma.HeroScript.pUpgrades[3]) {
        availablePoints = Ma.Gc.PointsProductionMovies[1];
    } else {
        availablePoints = Ma.Gc.PointsProductionMovies[0];
    }

    availablePoints = availablePoints + Ma.Wo.GetBonusProductionPoints(Ma.HeroScript.pInt);
    // A channel genre of -1 gives neither bonus nor malus; a channel genre matching the script's
    // genre adds the bonus, and any other genre subtracts the malus.
    if (Ma.HeroScript.pChannelGenre > -1) {
        if (Ma.HeroScript.pChannelGenre == theScript.sGenre) {
            availablePoints = availablePoints + Ma.Gc.PointsProductionGenreBonus;
        } else {
            availablePoints = availablePoints - Ma.Gc.PointsProductionGenreMalus;
        }
    }

    // Scripts with sPreSequel set get 15 extra points.
    if (theScript.sPreSequel) {
        availablePoints = availablePoints + 15;
    }

    // The total is kept before the current levels are charged, so the remainder is the total minus
    // what the kept levels cost. Example: total 40 with levels 3 and 2 leaves 40 - 9 = 31.
    availablePointsTotal = availablePoints;
    int theUsedPoints = UsedPoints(categoryPoints);

    availablePoints = availablePoints - theUsedPoints;
    RefreshPoints();
}

    /// <summary>
    /// Level n costs the triangular number n(n+1)/2, matching PointsOperation, where going from n-1
    /// to n costs n. Values outside 1 to 10 count nothing. Example: levels {4, 1, 0, ...} cost 10 +
    /// 1 = 11.
    /// </summary>
    private int UsedPoints(int[] theArray) {
    int theUsedPoints = 0;
    for (int i=0;i<theArray.Length;i++) {
        if (theArray[i] == 1){theUsedPoints++;}
        else if (theArray[i] == 2){theUsedPoints = theUsedPoints+3;}
        else if (theArray[i] == 3){theUsedPoints = theUsedPoints+6;}
        else if (theArray[i] == 4){theUsedPoints = theUsedPoints+10;}
        else if (theArray[i] == 5){theUsedPoints = theUsedPoints+15;}
        else if (theArray[i] == 6){theUsedPoints = theUsedPoints+21;}
        else if (theArray[i] == 7){theUsedPoints = theUsedPoints+28;}
        else if (theArray[i] == 8){theUsedPoints = theUsedPoints+36;}
        else if (theArray[i] == 9){theUsedPoints = theUsedPoints+45;}
        else if (theArray[i] == 10){theUsedPoints = theUsedPoints+55;}

    }

    return theUsedPoints;
}

    private void RefreshPoints(){

    for (int i = 0; i < 10; i++) {
        // Category slots get their levels with the true flag; slot 10 shows the remaining points
        // with false.
        PCB[i].SetPoints(categoryPoints[i], true);
    }

    PCB[10].SetPoints(availablePoints, false);
}

    public void PointsOperation(bool isSum, int category) {
    int theNumber = categoryPoints[category];
    bool accept = false;
    if (isSum == true){
        // Raising needs a level below 10 and at least the new level in points. Example: level 3
        // with 4 points left goes to 4 and leaves 0, but with 3 points left the step is refused.
        // Lowering refunds the current level before decrementing, so level 4 returns 4 points. A
        // refused operation changes nothing and skips the refresh.
        if (theNumber < 10) {    
            if (availablePoints >= (theNumber + 1)) {
                theNumber++;
                availablePoints = availablePoints - theNumber;
                accept = true;
            }
        }
    } else {
        if (theNumber > 0) {
            availablePoints = availablePoints + theNumber;
            theNumber--;
            accept = true;
        }
    }
    
    if (accept == true) {
        categoryPoints[category] = theNumber;
        RefreshPoints();
    }
}

    /// <summary>
    /// Yields a zero-second wait and then ends; it changes no state.
    /// </summary>
    IEnumerator  moveWindow  (){
    yield return new WaitForSeconds (0.0f);
}

    /// <summary>
    /// Each eligible script (written, cast and not yet in production) gets the next of the five
    /// buttons in pScripts order, drawn unselected; the buttons left over are deactivated. Example:
    /// two eligible scripts fill slots 0 and 1 and deactivate 2 to 4.
    /// </summary>
    private void FillScripts(){
    int position = 0;
    int i = 0;
    int j = Ma.HeroScript.pScripts.Count;
    for ( i = 0; i < j; i++) {
        Script objScript = Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]];
        if (objScript.sReady && objScript.sReadyActors && !objScript.sInProduction) {
            // SI.
            ScriptActorButtonArr[position].SetScript(objScript.sId);
            ScriptActorButtonArr[position].botActive = false;
            ScriptActorButtonArr[position].DoActive(false);
            position++;
        }
    }

    if (position < 5) {
        for (i = position; i < 5; i++) {
            ScriptActorButtonArr[i].Deactivate();
        }
    }
}

    public void DoScript(int idScript) {

    // The flags are set first, so production mode is on even when the id finds no script and the
    // method returns early.
    inProduction = true;
    inLibrary = false;

    // Obtener el guion para visualuzar los datos.
    theScript = Ma.Gc.Scripts[idScript];
    if (theScript == null) {
        return;
    }

    // Picking the same script again keeps its levels and type; a different script starts clean.
    if (theScriptId != idScript) {
        ResetPoints(true);
        theScriptId = idScript;
    }

    ShowAllGO();
    portraitMainT.gameObject.SetActive(true);
    portraitSecondaryT.gameObject.SetActive(true);
    portraitMainAP.Draw(theScript.sActor1);
    portraitSecondaryAP.Draw(theScript.sActor2);

    // Titles over 22 characters start at the smaller font, and the text is then fitted to a width
    // of 250.
    if (theScript.sName.Length  > 22) {
        MovieTit.fontSize = 172;
    } else {
        MovieTit.fontSize = 200;
    }
    MovieTit.text = theScript.sName;
    Ts.FitToWidth(250);

    string tMsg = Ma.Gts.TheTxt[134, Ma.Gc.Lang]; // (GENRE) - AUTHOR
    tMsg = tMsg.Replace("%GENRE%", Ma.Gts.GetGenreTxt(theScript.sGenre));
    // A script with owner -1 is given to the hero here, which changes the script itself, before
    // the owner's name is read.
    if (theScript.sOwner == -1) {
        theScript.sOwner = Ma.HeroScript.pInt;
    }
    tMsg = tMsg.Replace("%AUTHOR%", Ma.Gc.Players[theScript.sOwner].pName.ToUpper());
    MovieGenre.text = tMsg;

    tMsg = Ma.Gts.TheTxt[135, Ma.Gc.Lang]; // STARRING: ACTOR1 (ROLE1), ACTOR2 (ROLE2)
    tMsg = tMsg.Replace("%ACTOR1%", Ma.Gc.Actors[theScript.sActor1].aTotalName.ToUpper());
    tMsg = tMsg.Replace("%ROLE1%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole1).ToUpper());
    tMsg = tMsg.Replace("%ACTOR2%", Ma.Gc.Actors[theScript.sActor2].aTotalName.ToUpper());
    tMsg = tMsg.Replace("%ROLE2%", Scriptomatic.CharByRole(theScript.sEra, theScript.sRole2).ToUpper());
    MovieFeaturing.text = tMsg;

    Step2.text = Ma.Gts.TheTxt[110, Ma.Gc.Lang].Replace("%GENRE%", Ma.Gts.GetGenreTxt(theScript.sGenre));
    Ts2.FitToWidth(270);

    // Recomputing the budget after the possible reset keeps the remainder right for both a new and
    // a revisited script.
    StablishPoints();
    StablishCategoryTexts(theScript.sPreSequel);
}

    private void StablishCategoryTexts(bool isPreSequel) {

    for (int i = 1; i <=6; i++) {
        PTB[i].SetText(Ma.Mo.GetProductionTypeText(i, isPreSequel));
    }

}

    // ABRIR LA CONFIRMACION MODAL.
    public void ShowScreen() {

    // Set when the first script found in production is paused; the screen then stays closed and
    // the production email opens instead.
    bool hasProductionFinished = false;

    // Opening is skipped while the screen is already open; screenEnabled turns false only when
    // HideScreen closes it.
    if (screenEnabled == true) {
        return;
    }
 
    // Reset duty Bot
    // Arreglo bug de posicion.
    if (Ma.scrW == 1024f || Ma.scrW == 2048f) {
        ProductionExit.localPosition = new Vector3(-500, 257.5f, 0);
    } else {
        ProductionExit.localPosition = new Vector3(-525f, 264.5f, 0);
    }

    inProduction = inLibrary = inAdvancedMode = false;
    // Dropping optionActive from 1 to 0 stops ChangeOption(1) from returning early, so the
    // production tab is rebuilt on each opening; coming from the library tab, the switch happens
    // anyway. This call still sees the flags from the previous opening, and the view is chosen
    // again at the end of this method.
    if (optionActive == 1) {
        optionActive = 0;
    }
    ChangeOption(1); // Production
    scriptAvailable = scriptWorking = false;

    // The list's starting position is saved here the first time; ShowLibrary returns to it each time.
    if (!moviesLibraryOriSaved) {
        moviesLibraryOri = moviesLibrary.transform.localPosition;
        moviesLibraryOriSaved = true;
    }

    // Comprobar si hay guiones disponibles.
    int i = 0;
    // Only the first script found in production is examined, because the loop breaks after it. A
    // paused one sets hasProductionFinished. A finished one is either completed right here or
    // refused with a speech bubble when non-event movies already reach the cap, and in both cases
    // the screen stays closed.
    for (i = 0; i < Ma.HeroScript.pScripts.Count; i++) {
        if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sInProduction) {
            scriptWorking = true;
            if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sProductionPaused) {
            hasProductionFinished = true;
        } else if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sProductionFinished) {

            // Comprobar size de peliculas del jugador.
            int theMovies = 0;
            for (int j=0; j < Ma.HeroScript.pMovies.Count; j++) {
                Movie tMov = Ma.Gc.Movies[Ma.HeroScript.pMovies[j]];
                if ( tMov.mEventMovie == false) {
                    theMovies++;
                }
            }

            // Example: a cap of 10 plus an adjustment of 2 refuses to finish the production once
            // the player has 12 non-event movies.
            if (theMovies >= (Ma.Gc.MaxPlayerMovies + Ma.HeroScript.GetAdjustMaxMovies())) {
                Ma.bocadillo.objTalk = Ma.HeroTalk;
                Ma.bocadillo.setText(Ma.Gts.TheTxt[435, Ma.Gc.Lang], 3f, Ma.Hero.transform, 15f, 15f, true);
                return;
            } else {
                Ma.Scs.finishProduction(Ma.HeroScript.pScripts[i]);
                return;
            }
        }
            break;
        }
    }

    // Scripts can only be offered when none is in production.
    if (scriptWorking == false) {
        for (i = 0; i < Ma.HeroScript.pScripts.Count; i++) {
            if (Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReady && Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sReadyActors && !Ma.Gc.Scripts[Ma.HeroScript.pScripts[i]].sInProduction) {
                scriptAvailable = true;
                break;
            }
        }
    }

    // A paused production sends the player to the email and returns before the hero is blocked or
    // the game paused.
    if (scriptWorking) {
        if (hasProductionFinished) {
            Ma.S_Email.openProductionEmail();
            return;
        }
    } else if (scriptAvailable) {
        FillScripts();
    }

    // From here the screen really opens: the hero is blocked, the screen is marked modal, the mask
    // is shown and the game is paused.
    Ma.HeroScript.pBlocked = true;
    Ma.IsModalScreen = true;

    gameObject.SetActive(true);
    screenEnabled = true;
    
    Ma.ShowMask();

    // looking to table
    Ma.HeroAnimator.SetInteger("Direction",4);
    Ma.SetPause(true, true, false);

    // With a script free, the selection view opens, and if slot 1 is empty there is only one
    // candidate, so it is selected at once. Otherwise the overlay explains why: type 1 when a
    // script is in production, type 0 when none is ready.
    if (scriptAvailable) {
        HideAllGO();
        if (ScriptActorButtonArr[1].idScript == -1) {
            ScriptActorButtonArr[0].SelectThisOne();
        }
    } else if (scriptWorking) {
        ShowNotAvailableScreen(1);
    } else {
        ShowNotAvailableScreen(0);
    }
}

    private void RemoveFilms() {
    // Removes every object tagged FilmCloned in the scene, which includes the library rows
    // DoLibrary creates; Unity's Destroy removes them at the end of the frame.
    GameObject[] ve = GameObject.FindGameObjectsWithTag("FilmCloned");
    if (ve.Length > 0) {
        foreach (GameObject go in ve) {
            Destroy(go);
        }
    }
}

    public void HideScreen() {

    if (screenEnabled == false) {
        return;
    }

    // Si tenemos opciones avanzadas activadas, deshabilitamos las opciones y mostramos los botones.
    if (inAdvancedMode == true) {
        inAdvancedMode = false;
        ShowAllGO();
            return;
    }

    RemoveFilms();

    screenEnabled = false;
    Ma.HideMask();
    Ma.IsModalScreen = false;
    gameObject.SetActive(false);

    // Releases the hero only when the hero exists and is still blocked.
    if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) {
        Ma.HeroScript.pBlocked = false;
    }

    Ma.SetPause(false, false, false);
}

    private void HideAllGO() {
    // Script-selection view: only the background, the script buttons and the available label stay
    // visible, and the panel's own sprite is removed.
    foreach(Transform child in transform){
        child.gameObject.SetActive(false);
    }

    tBg.gameObject.SetActive(true);
    ScriptButtons.gameObject.SetActive(true);
    tAvailable.gameObject.SetActive(true);
    AdvancedOptions.gameObject.SetActive(false);
    Library.gameObject.SetActive(false);

    Spr.sprite = null;
}

    private void ShowButtons() {
    // The two tabs and the exit button, brought back after a view has hidden every child.
    ProdBot[0].gameObject.SetActive(true);
    ProdBot[1].gameObject.SetActive(true);
    ProductionExit.gameObject.SetActive(true);
}

    private void ShowAllGO() {
    // Production-detail view: every child is shown, then the selection, advanced, library and
    // not-available groups are hidden again and the panel sprite is restored.
    foreach(Transform child in transform){
        child.gameObject.SetActive(true);
    }

    ScriptButtons.gameObject.SetActive(false);
    tAvailable.gameObject.SetActive(false);
    AdvancedOptions.gameObject.SetActive(false);
    Library.gameObject.SetActive(false);
    NotAvailableScreen.gameObject.SetActive(false);

    Spr.sprite = SprAct;

}

    private void ShowNotAvailableScreen(int type) {

    ShowAllGO();
    NotAvailableScreen.gameObject.SetActive(true);

    TextSize warSize = new TextSize(txtWarning);
    // Types 0 and 1 pick the message; any other value keeps the previous text.
    if (type == 0) {
        // txtWarningMsg
        txtWarning.text = Ma.Gts.TheTalks[9, Ma.Gc.Lang].ToUpper();
    } else if (type == 1) {
        // txtWarningMsgScript
        txtWarning.text = Ma.Gts.TheTalks[10, Ma.Gc.Lang].ToUpper();
    }

    warSize.FitToWidth(350);

}

    private void ShowAdvancedOptions() {
    if (Ma.DebugMode) {
        Debug.Log("[SCREENPRODUCTION] ShowAdvancedOptions");
    }

    foreach(Transform child in transform){
        child.gameObject.SetActive(false);
    }

    tBg.gameObject.SetActive(true);
    Library.gameObject.SetActive(false);
    AdvancedOptions.gameObject.SetActive(true);
    NotAvailableScreen.gameObject.SetActive(false);

    ShowButtons();
    TextSize ts = new TextSize(AdvancedExplain);
    AdvancedExplain.text = Ma.Gts.TheTxt[545, Ma.Gc.Lang];

    // Upgrade 15 colours the explanation green, or red without it, and the same upgrade unlocks
    // checkboxes 1 to 5; checkbox 0 is enabled in every case.
    if (Ma.HeroScript.pUpgrades[15]) {
        AdvancedExplain.text = AdvancedExplain.text.Replace("%COLOR%", "green");
    } else {
        AdvancedExplain.text = AdvancedExplain.text.Replace("%COLOR%", "red");
    }
    
    ts.FitToWidth(750f);

    for (int i = 0; i < 6; i++) {
        PCX[i].SetPrice();
        if (i == 0) {
            PCX[i].Enable();
        } else {
            if (Ma.HeroScript.pUpgrades[15]) {
                PCX[i].Enable();
            } else {
                PCX[i].Disable();
            }
        }
    }

    // The panel always opens with option 0 selected, which also resets scriptSpecial to 0.
    DoCheckbox(0);
    Spr.sprite = SprAct;
}

    private void ShowLibrary() {
    // Reset position
    inLibrary = true;
    inProduction = false;
    inAdvancedMode = false;
    foreach(Transform child in transform){
        child.gameObject.SetActive(false);
    }

    tBg.gameObject.SetActive(true);
    Library.gameObject.SetActive(true);
    AdvancedOptions.gameObject.SetActive(false);
    NotAvailableScreen.gameObject.SetActive(false);
    // The copy button starts hidden; MovieLibrary shows it only when a script is available.
    CopyBot.gameObject.SetActive(false);

    ShowButtons();
    Spr.sprite = SprAct;
    // Each visit starts at the top: the list goes back to its saved start with no scroll steps
    // taken.
    moviesLibrary.transform.localPosition = moviesLibraryOri;
    boundsNow = 0;

    DoLibrary();
}

    private void DoLibrary() {

    int i;
    int j;

    GameObject go;
    float lups = 30f;
    float leftPos = 0f;
    int pixelsIncrease = 36;

    Movie objMovie;
    int extraPixelIncrease = 0;

    // Collects the ids of every movie made by the hero. Later lookups use these ids as indexes
    // into Movies, so each mId must equal its movie's position there.
    List<int> ListaPelis = new List<int>();
    for (i=0; i<Ma.Gc.Movies.Count; i++) {
        if (Ma.Gc.Movies[i] != null) {
            objMovie = Ma.Gc.Movies[i];
            if (objMovie.mByplayerId == Ma.HeroScript.pInt) {
                ListaPelis.Add(objMovie.mId);
            }
        }
    }

    // Last list index, or -1 when the hero has no movies.
    j = ListaPelis.Count - 1;
    TextSize tSize = new TextSize(txtLibraryBegin);

    if (j == -1) {
        txtLibraryBegin.text = Ma.Gts.TheTxt[558, Ma.Gc.Lang];
        boundsMax = 0;
    } else {
        txtLibraryBegin.text = Ma.Gts.TheTxt[539, Ma.Gc.Lang];
        // The scroll limit is half the count rounded up, minus 5. Example: 14 movies give 7 - 5 =
        // 2 steps, while 9 movies give 5 - 5 = 0, so that list cannot scroll.
        boundsMax = Mathf.CeilToInt(ListaPelis.Count / 2f) - 5;
        // Walks backward, so the last collected movie is drawn first at the top, with rows going
        // down 36 units each from y 30. Example: three movies land at 30, -6 and -42.
        for (i = j; i >= 0; i--) {
            objMovie = Ma.Gc.Movies[ListaPelis[i]];

            go = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;

            MovieItemPrefab MIP = go.GetComponent<MovieItemPrefab>();
            MIP.Ma = Ma;
            MIP.type = 4;
            // pos is the movie's index in ListaPelis, not its id.
            MIP.pos = i;
            MIP.SetMovie(objMovie.mId);
            MIP.SetPrice(-1); // DUMMY.

            go.transform.parent = moviesLibrary.transform;
            go.name = "film_x_" + i;
            // The tag lets RemoveFilms clear these rows; ChangeOption calls it before ShowLibrary,
            // so rows don't pile up between visits.
            go.tag = "FilmCloned";
            go.transform.localPosition = new Vector2(leftPos, lups - (pixelsIncrease * extraPixelIncrease));
            extraPixelIncrease++;
        }
    }

    tSize.FitToWidth(340);

    ResetLibraryButtons();
    // Shows details for the movie viewed last; MovieLibrary returns at once when that slot is
    // null.
    MovieLibrary(movieInLibrary);
}

    public void MovieLibrary(int movieId) {
    // When the slot is null, the panel and movieInLibrary keep their previous values.
    if (Ma.Gc.Movies[movieId] == null) {
        return;
    }

    movieInLibrary = movieId;
    Movie objMovie = Ma.Gc.Movies[movieId];
    txtLibraryTitle.text = "<color='#60BAD8'>" + objMovie.mName + "</color>";
    int i;
    string genreTxt = Ma.Gts.TheTxt[134, Ma.Gc.Lang];
    string tGenre;
    string tName;
    tGenre = Ma.Gts.GetGenreTxt(objMovie.mGenre);
    tName =  Ma.Gc.Players[objMovie.mByplayerId].pName.ToUpper();

    // A special above 0 adds a subcategory tag after the genre, and a cult value of 1 adds a tag
    // after the author.
    if (objMovie.mSpecial > 0) {
        tGenre += " " + Ma.Mo.GetSubCategoryColorString(objMovie.mSpecial, true, true, false);
    }

    genreTxt = genreTxt.Replace("%GENRE%", tGenre);
    genreTxt += "\n<color='#AAAAAA'>[" + Ma.Mo.GetProductionTypeText(objMovie.mProductionType, objMovie.mPreSequel) + "]</color>";
    if (objMovie.mCult == 1) {
        tName += " " + Ma.Mo.GetSubCategoryColorString(-1, true, true, false);
    }
    genreTxt = genreTxt.Replace("%AUTHOR%", tName);
    txtLibraryTitle.text += "\n<size=100>" + genreTxt + "</size>";

    // Featuring
    string starTxt = Ma.Gts.TheTxt[135, Ma.Gc.Lang];
    starTxt = starTxt.Replace("%ACTOR1%", Ma.Gc.Actors[objMovie.sActor1].aTotalName.ToUpper());
    starTxt = starTxt.Replace("%ROLE1%", Scriptomatic.CharByRole(objMovie.sEra, objMovie.sRole1).ToUpper());
    starTxt = starTxt.Replace("%ACTOR2%", Ma.Gc.Actors[objMovie.sActor2].aTotalName.ToUpper());
    starTxt = starTxt.Replace("%ROLE2%", Scriptomatic.CharByRole(objMovie.sEra, objMovie.sRole2).ToUpper());

    // Original (se mantiene la estructura original de la peli).
    txtLibraryScores.text = "";
    txtLibraryScoresScore.text = "";
    // Ten rows with labels from texts 123 to 132, each value followed by its letter grade for the
    // movie's genre.
    for (i=0;i<10;i++) {
        txtLibraryScores.text += Ma.Gts.TheTxt[123+i, Ma.Gc.Lang] + "\n";
        txtLibraryScoresScore.text += objMovie.mProductionValues[i] + "\t(" + Ma.Scs.getLetterFromResources(objMovie.mGenre, i, objMovie.mProductionValues[i]) + ")\n";
    }

    // Imprimir el rating GLOBAL.
    txtLibraryScores.text += "\n<size=100>" + Ma.Gts.TheTxt[229, Ma.Gc.Lang] + ": <color='#60BAD8'>" + Ma.S_Premiere.RatingValueTxt(objMovie.sResourcesRating, Ma.Gc.Lang) + " (" + objMovie.sResourcesRating.ToString("F1") + ")</color></size>";

    // Imprimir el rating de Actores.
    starTxt = "<color='#ffffff'>" + Ma.Gc.Actors[objMovie.sActor1].aTotalName.ToUpper() + "</color>";
    starTxt = starTxt + " (" + Ma.Gts.TheTxt[230, Ma.Gc.Lang].Replace("%ROLE%", Scriptomatic.CharByRole(objMovie.sEra, objMovie.sRole1).ToUpper()) + ")";
    starTxt = starTxt + " : <color='#60BAD8'>" + Ma.S_Premiere.RatingValueTxt(objMovie.sActor1Rating, Ma.Gc.Lang) + "</color>";
    starTxt = starTxt + "\n";
    starTxt = starTxt + "<color='#ffffff'>" + Ma.Gc.Actors[objMovie.sActor2].aTotalName.ToUpper() + "</color>";
    starTxt = starTxt + " (" + Ma.Gts.TheTxt[230, Ma.Gc.Lang].Replace("%ROLE%", Scriptomatic.CharByRole(objMovie.sEra, objMovie.sRole2).ToUpper()) + ")";
    starTxt = starTxt + " : <color='#60BAD8'>" + Ma.S_Premiere.RatingValueTxt(objMovie.sActor2Rating, Ma.Gc.Lang) + "</color>";
    txtLibraryFeaturing.text = starTxt;

    // Awards.
    
    string awardTxt;
    TextSize tSize = new TextSize(txtLibraryAwards);
    // mAwards of -1 shows text 543. Otherwise the line shows the count out of 5 and the status
    // name, then the names from texts 268 to 272 for each award slot above 0, with the trailing ",
    // " removed, and "--" when the count is 0.
    if (objMovie.mAwards > -1) {

        awardTxt = objMovie.mAwards + "/5 " + Ma.Aw.AwardNameFromStatus(objMovie.mAwardsStatus, Ma.Gc.Lang);
        txtLibraryAwards.text = awardTxt;

        txtLibraryAwards.text += "\n";
        if (objMovie.mMovieAwards != null) {
            for (i=0; i<5; i++) {
                if (objMovie.mMovieAwards[i] > 0) {
                    txtLibraryAwards.text += Ma.Gts.TheTxt[268+i, Ma.Gc.Lang] + ", ";
                }
            }
            if (txtLibraryAwards.text.EndsWith(", ")) {
                txtLibraryAwards.text = txtLibraryAwards.text.Substring(0, txtLibraryAwards.text.Length - 2);
            }
        }

        if (objMovie.mAwards == 0) {
            txtLibraryAwards.text += "--";
        }

        tSize.FitToWidth(400);
    } else {
        awardTxt = Ma.Gts.TheTxt[543, Ma.Gc.Lang];
        txtLibraryAwards.text = awardTxt;
        tSize.FitToWidth(300);
    }

    // Puntos usados en esta pelicula.
    int usedPoints = UsedPoints(objMovie.mProductionValues);
    CopyFit.text = Ma.Gts.TheTxt[560, Ma.Gc.Lang].Replace("%NUM%", usedPoints.ToString());
    if (availablePointsTotal < usedPoints) {
        CopyFit.color = new Color32(255, 0, 0, 255);
    } else {
        CopyFit.color = Ma.Gc.Cgreen;
    }

    // The copy button appears only when there is a script to copy onto.
    if (scriptAvailable == true) {
        CopyBot.gameObject.SetActive(true);
    }

    iconLibraryActor.gameObject.SetActive(true);
    iconLibraryAward.gameObject.SetActive(true);
}

    private void DeactivateCheckbox() {
    // All six are cleared so that exactly one can be marked afterwards.
    for (int i=0; i<6; i++) {
        PCX[i].DeActivate();
    }
}

    public void DoCheckbox(int option) {
    DeactivateCheckbox();
    PCX[option].Activate();
    // The marked option becomes the sole choice and is stored as scriptSpecial, 0 meaning none.
    // Used points are shown as the total minus the remainder. Example: a total of 40 with 31 left
    // shows 9 of 40.
    scriptSpecial = option;

    string genreTxt = Ma.Mo.GetProductionTypeText(typeActive, theScript.sPreSequel);
    string pointTxt = Ma.Gts.TheTxt[561, Ma.Gc.Lang];
    pointTxt = pointTxt.Replace("%USD%", (availablePointsTotal - availablePoints).ToString());
    pointTxt = pointTxt.Replace("%NUM%", availablePointsTotal.ToString());

    string tGenre = Ma.Gts.GetGenreTxt(theScript.sGenre) + " " + Ma.Mo.GetSubCategoryColorString(option, true, true, false);

    AdvancedMovie.text = genreTxt + "\n<size=100>" + tGenre + "\n<color='#FFFFFF'>" + pointTxt + "</color></size>";
}

    public void ChangeOption(int option) {
    // Reselecting the current tab does nothing.
    if (option == optionActive) {
        return;
    }

    // Library rows are removed on every real tab change, including into the library, so DoLibrary
    // always starts from an empty list.
    RemoveFilms();

    Transform tProdBot;
    // The previous tab button drops back to y 306.5 and turns blue; the new one is raised to 303.5
    // and turns white at the end.
    if (optionActive > 0) {
        tProdBot = ProdBot[optionActive - 1];
        tProdBot.localPosition = new Vector3(
            tProdBot.localPosition.x,
            306.5f,
            tProdBot.localPosition.z
            );
        tProdBot.GetComponent<SpriteRenderer>().color = Ma.Gc.Cblue;
    }

    if (option == 1){
        inLibrary = false;
        optionActive = 1;
        // The production tab shows the detail view when a script is available, and the
        // not-available overlay otherwise.
        if (scriptAvailable == true) {
            ShowAllGO();
            inProduction = true;
        } else if (scriptWorking) {
            ShowNotAvailableScreen(1);
        } else {
            ShowNotAvailableScreen(0);
        }

    } else if (option == 2) {
        optionActive = 2;
        ShowLibrary();
    }

    tProdBot = ProdBot[optionActive - 1];
    tProdBot.localPosition = new Vector3(
            tProdBot.localPosition.x,
            303.5f,
            tProdBot.localPosition.z
            );
    tProdBot.GetComponent<SpriteRenderer>().color = Ma.Gc.Cwhite;
}
}
