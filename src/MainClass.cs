/*
 * Drives the game scene. Awake caches scene objects by their hierarchy paths and forces the tablet
 * settings. Start builds the plain-class managers, gives each a back-reference through its Ma
 * field, and leaves the scene in a menu and demo state with gameplay scripts disabled. InitGame
 * enables those scripts, builds the game data, applies mode, difficulty and mod settings, and
 * picks the human player through SetHero. Each day passes through NextDay, the ShowMaskDay fade,
 * BeginNewDay's bookkeeping and HideMaskDay/HideMaskDayNow. Shared flags such as IsPlaying,
 * IsDayScreen and IsModalScreen decide what Escape, Space and right-click do.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainClass : MonoBehaviour {

	/// <summary>
	/// Backing field of the DebugMode property; when true, the Debug.Log tracing in the day cycle,
	/// ChangeResolution and InitGame is written.
	/// </summary>
	private bool debugMode = false;

	public ResourcesClass resourcesClass;
	public Menu menu;
	public GeneralConfig Gc;
	public GeneralTexts Gts;
	public Audience Au;
	public Elevator El;
	public Gametime Gt;
	public Parrilla Pa;
	public Graph Gr;
	public ScreenAds S_Ads;
	public ScreenMovies S_Movies;
	public ScreenWorkers S_Workers;
	public ScreenWorkerWorking S_WorkerWorking;
	public ScreenEmail S_Email;
	public ScreenNewspaper S_Newspaper;
	public ScreenScript S_Script;
	public ScreenActors S_Actors;
	public ScreenProduction S_Production;
	public ScreenPremiere S_Premiere;
	public ScreenLoan S_Loan;
	public ScreenStats S_Stats;
	public ScreenTech S_Tech;
	public ScreenAwardsMovies S_AwardsMovies;
	public ScreenAwards S_Awards;
	public ScreenEvents S_Events;
	public ScreenWinLose S_WinLose;
	public ScreenTutorial S_Tutorial;
	public ScreenMiniTutorial S_MiniTutorial;
	public ScreenAntenas S_Antenas;
	public ScreenNews S_News;
	public ScreenHelpMovies S_HMovies;
	public Sounds Sounds;
	public Telephone Telephone;
	public Emote Emo;
	public Upgrades Up;
	public Movies Mo;
	Movie mo;
	public Ads Ads;
	Ad ad;
	public Marketings Mks;
	public Workers Wo;
	public Reporters Re;
	public Emails Em;
	public Inventory In;
	public Scripts Scs;
	public Mods Mods;
	public Actors Ac;
	public ProductionEvents PEs;
	public Quests Qu;
	public Weather Wt;
	public Awards Aw;
	public Events Ev;
	public Fidelitys FIs;
	public Antenas ATs;

    public Camera UICamera;
	public Layout La;
	public LayoutTop LaT;
	public Confirm Confirm;
	public ElevatorMap ElevatorMapScript;
	public AdTip AdTip;
	public AdDrag adDrag;
	public MarketingTip MarketingTip;
	public FidelityTip FidelityTip;
	public FidelityDrag fidelityDrag;
	public MarketingDrag marketingDrag;
	public MovieTip MovieTip;
    public MovieDrag movieDrag;
    public Tip tip;
    public Vincent vincent;
    public Bocadillo bocadillo;
    public BocadilloFloating bocadilloFloating;
    public BocadilloAudience bocadilloAudience;
	public ActorTip ActorTip;
	public WorkerTip WorkerTip;
	public WorkerTip WorkerTipText;
	public StatsTip StatsTip;
	public TvADTip TvADTip;
	public Bomb Bomb;
	public Lights lights;
	public Background Bg;
	public LibreriaCueva LibCuv;
	public TVPicture TvPicture;
	public Decoration decoration;

	public int floorChar;

	//PUBLICs
    public GameObject Hero;
    public GameObject NPC1;
    public GameObject NPC2;
    public GameObject LaF;
	public Transform HeroTalk;
    public Transform NPC1Talk;
    public Transform NPC2Talk;
	public Player HeroScript;
    public Player NPC1Script;
    public Player NPC2Script;
    public IA HeroIA;
    public IA NPC1IA;
    public IA NPC2IA;
    /// <summary>
    /// One row per player index 0..2: column 0 holds the player name and column 1 the channel name.
    /// InitGame copies both from menu.namesP, and Awake fills the table with empty strings so it is
    /// never null.
    /// </summary>
    public string[,] namesP;

	public TextMesh GameStatus;
	public MouseMove2D HeroMove;
	public Animator HeroAnimator;


	public Transform LayoutMain;
	public Transform LayoutFloating;
	/// <summary>
	/// Captured once in Awake. ShowMask moves LayoutMain to LayoutMainVMask (same x and y, z = 10),
	/// and HideMask moves it back to LayoutMainVIni.
	/// </summary>
	Vector3 LayoutMainVIni;
	Vector3 LayoutMainVMask;
	public tranvia Tranvia;
	public bool IsTutorialScreen;
	public bool IsModalScreen;
	public bool IsConfirmScreen;
	public bool IsPlaying;
	public bool IsDayScreen;
	public bool IsMenu;

	public bool IsPremiereScreen;
	public bool IsAwardsScreen;
	public bool IsWinLoseScreen;

	public bool IsSavingLoadingGame;
	public bool GameInitiated;
	public Transform mask;
	public Transform daymask;
    DayMask daymaskScript;

	SpriteRenderer maskSPR;

	SpriteRenderer daymaskSPR;
	Renderer maskSPRRenderer;

	/// <summary>
	/// Cached and reused by every step of the ShowMaskDay fade. It counts scaled time, so the fade
	/// stalls while Time.timeScale is 0.
	/// </summary>
	WaitForSeconds waitMask = new WaitForSeconds(0.1f);
	Coroutine loadMaskCoroutine;

    /// <summary>
    /// The six speed indicators, one bottom and one top copy for each of speeds 1 to 3; SetSpeed
    /// recolors them.
    /// </summary>
    SpriteRenderer tm1SPR;
    SpriteRenderer tm1TopSPR;
    SpriteRenderer tm2SPR;
    SpriteRenderer tm2TopSPR;
    SpriteRenderer tm3SPR;
    SpriteRenderer tm3TopSPR;


	public bool ConfigScreenFull = false;

	/// <summary>
	/// Filled by SetInitialPositions with the children of "Elements", then the main camera, then
	/// the background camera. ResetInitialPositions restores each transform to the stored position.
	/// Capacity is the initial maxElementItems of 20, which is then shrunk to the number of slots
	/// used.
	/// </summary>
	Vector3[] ElementPosArray;
	Transform[] ElementArray;
	/// <summary>
	/// Slot of the main camera; the next slot holds the background camera. ChangeResolution shifts
	/// the stored heights of both slots.
	/// </summary>
	int ElementCameraIndex = 0;
	int maxElementItems = 20;

	public Texture2D cursorNormal;
	CursorMode cursorMode = CursorMode.Auto;

	/// <summary>
	/// Parent transform of the main camera; ChangeResolution moves it so the view follows the
	/// current orthographic size.
	/// </summary>
	Transform AllCameras;

    /// <summary>
    /// Screen size seen at the last ChangeResolution. Update calls ChangeResolution whenever
    /// Screen.width or Screen.height differs from these.
    /// </summary>
    public float scrW;
    public float scrH;
	/// <summary>
	/// Camera-rig Y set by the last ChangeResolution; the next resize uses it to shift the stored
	/// camera reset positions by the same amount.
	/// </summary>
	public float AllCamerasOriginalPosition;

	public int DayType;

	public Transform[] StudioTrArray;
	public Transform[] CromaTrArray;
	public Transform[] CromaTableTrArray;
	public Transform[] ActorTrArray;
	public WorkerScript[,] WorkerScriptArray;
	public WorkerPicture[] WorkerNewsArray;
	public Transform[,] WorkerTrArray;
	public DirectorPicture[] DirectorPictureArray;
	public Transform[] DirectorTrArray;
	public Transform[] SecurityTransformArray;

	public InterfaceButton[] InterfaceButtonArray;

	Portero portero;

	public NPC_Sloth npcSloth;

	public Cortocircuito npcAntenas;

	Transform[] backgrounds;

	public bool IsDeveloper = false;

	public float floorHeight = 96f;

    /// <summary>
    /// Mirrors the window focus state, as reported by OnApplicationFocus.
    /// </summary>
    public bool IsFocunOn = true;

	public bool gameFinished = false;

	public string ConfirmScreenName = string.Empty;

	public string NameModalScreen = string.Empty;

	public bool ConfigTutorial = true;
	public bool ConfigLights = true;
	public bool ConfigSound = true;
	public bool ConfigSoundBSO = true;
	public bool ConfigSoundEffects = true;
	public int ConfigVolumeSound = 50;
	public int ConfigVolumeEffects = 50;
	public bool ConfigSmiles = true;

    string version = "1.6.2";

	public GameLog GL;

	public SteamFunctions STEAM;

	public Texture2D textureLogoTransparent;


	/// <summary>
	/// Runs before Start. It prepares names, culture, quality, frame rate, save folders and prefs,
	/// then caches renderers, masks, worker, item and interface objects by their hierarchy paths.
	/// GameObject.Find returns only active objects, and every lookup here is dereferenced at once,
	/// so each named object must be active when the scene loads or Awake throws.
	/// </summary>
	void Awake(){
		namesP = new string[3, 2];
		for(int i=0; i<=2; i++){
			for(int b=0; b<2; b++){
				namesP[i, b] = string.Empty;
			}
		}
		// Both flags are set before the prefs are loaded, so the tablet branches below disable
		// STEAM and the cave objects.
		Gc.IsTablet = true;
		Gc.IsAndroid = true;
		ConfigLights = false;
		if(Gc.IsTablet){
			STEAM.enabled = false;
		}
		

        // With the invariant culture, float text always uses '.' as the decimal separator,
        // whatever the device locale. CalcAspect's string round trip relies on this.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

		QualitySettings.SetQualityLevel(5);
		// SetFrameRate(-1) gives 60 frames per second.
		SetFrameRate(-1);

		CheckCreateDirectory();
		GameControl.control.LoadPrefs();
		// A stored language index beyond the available text columns would index past the text
		// tables.
		if(Gc.Lang >= Gts.MaxLangs){
			Gc.Lang = 0; //FALLBACK to English if language is not found
		}

		ConfigScreenFull = Screen.fullScreen;


		LaF.gameObject.SetActive(true);
		// Snapshots the layout position for HideMask. The mask variant keeps x and y but sets z to
		// 10.
		LayoutMainVIni = new Vector3(LayoutMain.transform.position.x, LayoutMain.transform.position.y, LayoutMain.transform.position.z);
		LayoutMainVMask = new Vector3(LayoutMain.transform.position.x, LayoutMain.transform.position.y, 10);

		maskSPR = mask.GetComponent<SpriteRenderer>();
		maskSPRRenderer = maskSPR.GetComponent<Renderer>();
		daymaskScript = daymask.GetComponent<DayMask>();
		daymaskSPR = daymask.GetComponentInChildren<SpriteRenderer>( );
		// The day mask stays hidden until NextDay or ShowMaskLoad activates it.
		daymask.gameObject.SetActive(false);

        tm1SPR = GameObject.Find("Layout/Time1").GetComponent<SpriteRenderer>();
        tm2SPR = GameObject.Find("Layout/Time2").GetComponent<SpriteRenderer>();
        tm3SPR = GameObject.Find("Layout/Time3").GetComponent<SpriteRenderer>();
        tm1TopSPR = GameObject.Find("LayoutTop/Time1").GetComponent<SpriteRenderer>();
        tm2TopSPR = GameObject.Find("LayoutTop/Time2").GetComponent<SpriteRenderer>();
        tm3TopSPR = GameObject.Find("LayoutTop/Time3").GetComponent<SpriteRenderer>();

		backgrounds = new Transform[3];
		backgrounds[0] = GameObject.Find("Elements/backgroundNight").transform;
		backgrounds[1] = GameObject.Find("Elements/backgroundDay").transform;
		backgrounds[2] = GameObject.Find("Elements/backgroundBlack").transform;

		// Both masks are parked at x = -3, y = -3, and keep their own depth.
		daymask.position = new Vector3(-3.0f, -3.0f, daymask.position.z);
		mask.position = new Vector3(-3.0f, -3.0f, mask.transform.position.z);

		Confirm.transform.position = (Vector2) new Vector2(0, -0.5f);

		cursorMode = CursorMode.Auto;
		AllCameras = Camera.main.transform.parent.transform;

		// A 3 x 4 grid: index x selects the "Workers_x" group and y selects "Worker_y" inside it.
		WorkerTrArray = new Transform[3, 4];
		WorkerScriptArray =new WorkerScript[3, 4];
		for(int x=0; x<3; x++){
			for(int y=0; y<4; y++){
				WorkerTrArray[x, y] = GameObject.Find("Workers_" + x + "/Worker_" +y).transform;
				WorkerScriptArray[x, y] = WorkerTrArray[x, y].GetComponent<WorkerScript>();
			}
		}
		WorkerNewsArray = new WorkerPicture[3];
		DirectorPictureArray = new DirectorPicture[3];
		ActorTrArray = new Transform[3];
		StudioTrArray = new Transform[3];
		CromaTrArray = new Transform[3];
		CromaTableTrArray = new Transform[3];
		DirectorTrArray = new Transform[3];
		SecurityTransformArray = new Transform[3];

		// One entry per player index 0..2. Studio and production-table objects start inactive.
		for(int x=0; x<3; x++){
			WorkerNewsArray[x] = GameObject.Find("Items/News/News_" + x + "/Working").GetComponent<WorkerPicture>();

			DirectorTrArray[x] = GameObject.Find("Items/Director/Director_" + x).transform;
			DirectorPictureArray[x] = DirectorTrArray[x].GetComponent<DirectorPicture>();
			ActorTrArray[x] = GameObject.Find("Items/Actor/Actor_" + x).transform;
			CromaTrArray[x] = GameObject.Find("Items/Croma/Croma_" + x).transform;
			CromaTableTrArray[x] = GameObject.Find("Items/ProductionTable/ProductionTable_" + x).transform;
			StudioTrArray[x] = GameObject.Find("Items/Studio/Studio_" + x).transform;
			SecurityTransformArray[x] = GameObject.Find("Items/Security/Security_" + x).transform;
			StudioTrArray[x].gameObject.SetActive(false);
			CromaTableTrArray[x].gameObject.SetActive(false);

		}

		// Scene objects Interface1..Interface4 map to array slots 0..3.
		InterfaceButtonArray = new InterfaceButton[4];
		for(int x=1; x<=4; x++){
			InterfaceButtonArray[x-1] = GameObject.Find("Layout/Interface" + x).GetComponent<InterfaceButton>();
		}

		portero = GameObject.Find("Items/NPCs/NPC_portero").GetComponent<Portero>();

		// The tablet build hides the sloth NPC and the cave and shows "cavernaOff"; the other
		// build only hides "cavernaOff". Because Find sees only active objects, "caverna",
		// "cavernaCoverBottom" and "cavernaOff" must all start active.
		if(Gc.IsTablet){
			npcSloth.gameObject.SetActive(false);
			GameObject.Find("caverna").SetActive(false);
			GameObject.Find("cavernaCoverBottom").SetActive(false);
			GameObject.Find("cavernaOff").SetActive(true);
		}else{
			GameObject.Find("cavernaOff").SetActive(false);
		}
    }

    /// <summary>
    /// Rounds the aspect ratio to two decimals through a string. Example: 1920/1080 = 1.7777… is
    /// formatted as "1.78", and its first four characters parse back to 1.78. 1280/800 gives
    /// "1.60", which parses to 1.6, and 4:3 gives 1.33. These exact values are what Start compares
    /// against.
    /// </summary>
    float CalcAspect() {
        float aspect_ratio = (float)Screen.width / (float)Screen.height;
        string aspect = aspect_ratio.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		string aspect4 = aspect.Substring(0, 4);
        return float.Parse(aspect4, System.Globalization.CultureInfo.InvariantCulture);
    }

	
	// Update is called once per frame
	void Update () {
		// Keyboard and mouse shortcuts are read only outside tablet mode. The resolution check at
		// the end runs on every platform.
		if(!Gc.IsTablet){
			if (Input.GetMouseButtonDown(1)){
				// A right click closes the top overlay like Escape, but with showMenu false it
				// never opens the menu.
				FunctionEscape(false);
			}


			if (Input.GetKeyDown("escape")){
				FunctionEscape(true);
			}

			if (Input.GetKeyDown("space")){
				FunctionSpaceBar();
			}

			if (Input.GetKeyDown(KeyCode.Alpha1)){
				SetSpeed(1);
			}

			if (Input.GetKeyDown(KeyCode.Alpha2)){
				SetSpeed(2);
			}

			if (Input.GetKeyDown(KeyCode.Alpha3)){
				SetSpeed(3);
			}


			// Developer-only cheats, active during play: money, fame, status overlay, time and day
			// jumps, offer reshuffles, a free movie and a fourth speed.
			if(IsDeveloper && IsPlaying){
				if (Input.GetKeyDown(KeyCode.F1)){
					HeroScript.modifyMoney(200000, false);
					Gr.InsertMovement(HeroScript.pInt, Gt.tDay, 1, 200000);
				}
				if (Input.GetKeyDown(KeyCode.F2)){
					HeroScript.IncrementFame(50, true, false);
				}

				if (Input.GetKeyDown(KeyCode.F3)){
					GameStatus.gameObject.SetActive(!GameStatus.gameObject.activeSelf);
				}
				if (Input.GetKeyDown(KeyCode.F5)){
					Gt.tHours = 26;
				}
				if (Input.GetKeyDown(KeyCode.F6)){
					Gt.tDay = 26;
				}
				if (Input.GetKeyDown(KeyCode.F12)){
					S_Movies.redoArrMovies();
					S_Ads.redoArrAds();
					Wo.redoArrWorkers();
					Ac.redoActors();
				}
				if (Input.GetKeyDown(KeyCode.F11)){
					Mo.buyMovieFree (552);
				}

				if (Input.GetKeyDown(KeyCode.Alpha4)){
					SetSpeed(4);
				}
			}
		}

		// A change in window or screen size re-lays out cameras and UI on the next frame.
		if (Screen.height != scrH || Screen.width != scrW) {
			ChangeResolution ();
		}
	}

	/// <summary>
	/// Only negative values have a meaning, and only on a tablet: -2 gives 20 fps and any other
	/// negative value gives 60. Everything else also gives 60. ShowMask passes -2 to lower the rate
	/// behind a modal screen, and HideMask passes -1 to restore it.
	/// </summary>
	public void SetFrameRate(int val){
		int frTablet = 60;
		if(Gc.IsTablet && val < 0){
			if(val == -2){
				frTablet = 20;
			}else{
				frTablet = 60;
			}
		}
		Application.targetFrameRate = frTablet;
	}



	// Use this for initialization
	void Start () {
		STEAM.Ma = this;
		Mods = new Mods ();
		Mods.Ma = this;
		Gts.NormalizeTextVariables ();

		SetCursor ();
		SetInitialPositions ();
		Mo = new Movies ();
		Mo.Ma = this;
		Wo = new Workers ();
		Wo.Ma = this;
		Re = new Reporters ();
		Re.Ma = this;
		Wt = new Weather ();
		Wt.Ma = this;
		// Weather is initialised right after creation, before the other managers exist.
		Wt.InitWeather ();
		Ads = new Ads ();
		Ads.Ma = this;
		Mks = new Marketings ();
		Mks.Ma = this;
		Em = new Emails ();
		Em.Ma = this;
		In = new Inventory ();
		In.Ma = this;
		Scs = new Scripts ();
		Scs.Ma = this;
		Ac = new Actors ();
		Ac.Ma = this;
		PEs = new ProductionEvents ();
		PEs.Ma = this;
		Qu = new Quests ();
		Qu.Ma = this;
		Up = new Upgrades ();
		Up.Ma = this;
		Aw = new Awards ();
		Aw.Ma = this;
		Ev = new Events ();
		Ev.Ma = this;
		FIs = new Fidelitys ();
		FIs.Ma = this;
		ATs = new Antenas ();
		ATs.Ma = this;

		InitAdjustments ();
		Mods.GenerateAddonTextsXML ();
		Mods.Workshop_LoadLogos ();

		// Disabling STEAM in Awake only stops its Unity callbacks, so this method call still runs.
		IsDeveloper = STEAM.isDeveloper();

		int screenW = Screen.width;
		int screenH = Screen.height;

		int newW = screenW;
		int newH = screenH;


		// Maps the device aspect to a smaller render size. Examples: a 2560x1600 screen (1.6)
		// becomes 1280x800, and a 1280x800 screen becomes 1024x640. 4:3 becomes 1024x768, 16:9
		// becomes 1280x720, and 1.85 becomes 1280x692. Any other aspect keeps the native size.
		if(Gc.IsAndroid){
			float asp = CalcAspect ();
			if (asp == 1.6f) {
				if (screenW == 1280 && screenH == 800) {
					newW = 1024;
					newH = 640;
				} else {
					newW = 1280;
					newH = 800;
				}
			} else if (asp == 1.3f || asp == 1.33f) {
				newW = 1024;
				newH = 768;
			} else if (asp == 1.77f || asp == 1.78f) {
				newW = 1280;
				newH = 720;
			} else if (asp == 1.85f) {
				newW = 1280;
				newH = 692;
			}
			// When a scaled size was chosen, the menu receives a two-entry list: the scaled size
			// first, then the current native resolution.
			if(newW != screenW || newH != screenH){
				Resolution[] reso1080 = new Resolution[2];
				Resolution r = new Resolution ();

				r.width = newW;
				r.height = newH;
				r.refreshRate = Screen.currentResolution.refreshRate;

				reso1080 [0] = r;

				reso1080 [1] = Screen.currentResolution;
				menu.StablishResolutions (reso1080);
			}

			// A size stored from an earlier session (ChangeResolution records it) overrides the
			// table choice.
			if(Gc.AndroidScreenWidth != 0 && Gc.AndroidScreenHeight != 0){
				newW = Gc.AndroidScreenWidth;
				newH = Gc.AndroidScreenHeight;
			}
			// Applies the size in full screen and records it in Gc so later checks see it.
			if(newW != screenW || newH != screenH){
				Screen.SetResolution (newW, newH, true);
				Gc.AndroidScreenWidth = newW;
				Gc.AndroidScreenHeight = newH;
			}
		}

        // A native 2732x2048 screen is halved to 1366x1024 whatever the platform branch chose
        // above. The Gc Android size fields are not updated by this step.
        if(screenW == 2732 && screenH == 2048){
            newW = 1366;
            newH = 1024;
            Screen.SetResolution (newW, newH, true);
        }


		CleanUnloadAssets ();

	}




	/// <summary>
	/// Toggles pause only during play with no tutorial, confirm dialog, elevator map, modal, day
	/// screen or menu open. Pausing also stops Time.timeScale and the music; resuming restores
	/// both.
	/// </summary>
	public void FunctionSpaceBar(){
		if(IsPlaying && !IsTutorialScreen && !IsConfirmScreen && !ElevatorMapScript.MapEnabled && !IsModalScreen && !IsDayScreen && !IsMenu){
			if(Gt.tPaused){
				SetPause(false, false, true);
			}else{
				SetPause(true, true, true);
			}
		}
	}

	/// <summary>
	/// Handles Escape and right-click in priority order. While saving or loading, or on the
	/// win/lose or premiere screen, it does nothing, and on the awards screen it skips the
	/// animation. During play it closes the first open overlay among tutorial, confirm, elevator
	/// map, modal, day screen and menu, and only when none is open does it show the menu (if
	/// showMenu is true). Outside play it steps the menu back.
	/// </summary>
	public void FunctionEscape(bool showMenu){
		if(IsSavingLoadingGame){
			return;
		}
		if(IsWinLoseScreen){
			return;
		}
		if(IsPremiereScreen){
			return;
		}
		if(IsAwardsScreen){
			S_Awards.FinishAnimation();
			return;
		}

		if(IsPremiereScreen){
			S_Premiere.SetTextNow();
			return;
		}

		bool allowMenu = true;
		if (IsPlaying){
			if (IsTutorialScreen){
				S_Tutorial.HideScreen();
			}else if (IsConfirmScreen){
				this.Confirm.ResetStatus ();
			}else if (ElevatorMapScript.MapEnabled){
				// Started by name, so El must declare a coroutine method called ExitElevator.
				El.StartCoroutine("ExitElevator");
				HeroMove.ResetTarget (true);
			}else if (IsModalScreen){
				HideModal();
			}else if (IsDayScreen){
				allowMenu = false;
				// Cuts the day screen short. HideMaskDayNow clears IsDayScreen, so a pending
				// HideMaskDay then skips its own fade-out.
				StartCoroutine("HideMaskDayNow");
			}else if (IsMenu){
				menu.HideMenu();
			}else{
				allowMenu = false;
				if(showMenu){
					menu.ShowMenu();
				}
			}
		}else{
			if(IsMenu){
				menu.goPrev();
			}
		}

		if(allowMenu){
		}
	}

	/// <summary>
	/// Closes every modal and opens the menu regardless of the current flags.
	/// </summary>
	public void ShowMenuAbsolute(){
		HideModal ();
		menu.ShowMenu();
	}

	/// <summary>
	/// Puts the scene into its pre-game state: not playing, clock initialised, unpaused at speed 1,
	/// menu shown, all three players hidden and gameplay scripts disabled. It ends with the
	/// elevator demo coroutine run with -1.
	/// </summary>
	void InitAdjustments(){
		IsPlaying = false;
		gameFinished = false;
		Gt.InitTime();
		SetPause(false, false, true);
		SetSpeed(1);
		menu.InitMenu();
		menu.ShowMenu();
		S_WinLose.HideScreen();
		Sounds.ElevatorStopNow();
		TvPicture.InitTV();
		lights.ChangeLightAll(false);
		Telephone.gameObject.SetActive(false);
		GL.gameObject.SetActive(false);
		Wt.DisableClouds ();
		for(int i=0; i<=2; i++){
			Gc.Players [i].transform.gameObject.SetActive (false);
		}
		Sounds.StartMainSound();
		Sounds.DoVolumeSound(1);
		EnableDisableInitScripts(false);
		if(Gc.IsTablet){
			LibCuv.DisableCueva ();
		}
        StartCoroutine(El.SetDemo(-1)); //-1 FOR DEMO
	}

	/// <summary>
	/// Switches the enabled flag of the screens, Gt, both NPC scripts and each player's director
	/// picture, MouseMove2D and Security component. The enabled flag stops only Unity callbacks
	/// such as Update; direct method calls still work.
	/// </summary>
	void EnableDisableInitScripts(bool enableAction){
		S_Production.enabled = enableAction;
		S_Ads.enabled = enableAction;
		S_Movies.enabled = enableAction;
		S_Workers.enabled = enableAction;
		S_WorkerWorking.enabled = enableAction;
		S_Email.enabled = enableAction;
		S_Newspaper.enabled = enableAction;
		S_Script.enabled = enableAction;
		S_Actors.enabled = enableAction;
		S_Production.enabled = enableAction;
		S_Premiere.enabled = enableAction;
		S_Loan.enabled = enableAction;
		S_Stats.enabled = enableAction;
		S_Tech.enabled = enableAction;
		S_AwardsMovies.enabled = enableAction;
		S_Awards.enabled = enableAction;
		S_Events.enabled = enableAction;
		S_WinLose.enabled = enableAction;
		S_Tutorial.enabled = enableAction;
		S_MiniTutorial.enabled = enableAction;
		S_Antenas.enabled = enableAction;
		S_News.enabled = enableAction;
		S_HMovies.enabled = enableAction;

		Gt.enabled = enableAction;

		npcSloth.enabled = enableAction;
		npcAntenas.enabled = enableAction;
		for(int i=0; i<=2; i++){
			DirectorPictureArray[i].enabled = enableAction;
			Gc.Players[i].transform.GetComponent<MouseMove2D>().enabled = enableAction;
			SecurityTransformArray[i].GetComponent<Security>().enabled = enableAction;
		}
	}

	/// <summary>
	/// Reloading the scene destroys this object and runs Awake and Start again on a fresh copy.
	/// </summary>
	public void RestartGame(){
		SceneManager.LoadScene("sceneGame");
	}

    /// <summary>
    /// Fisher–Yates shuffle in place. Random.Range with int arguments excludes its upper bound, so
    /// r lies in 0..i. Arrays of length 0 or 1 are left unchanged.
    /// </summary>
    public void ShuffleArray<T>(T[] arr) {
        for (int i = arr.Length - 1; i > 0; i--) {
            int r = Random.Range(0, i + 1);
            T tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
    }

	/// <summary>
	/// Splits an overall score into five sub-scores between 0 and 10, each with one decimal, that
	/// aim to total five times the score, and returns them shuffled. Worked case with punt 7 (total
	/// 35): 7.3 (7 + 0.3), 6.5 (7 − 0.5), 7.2 (a third of the remaining 21.2 is about 7.07, plus
	/// 0.1), 6.8 (half of the remaining 14.0, minus 0.2), then 7.2 for the rest. The sum is 35.0.
	/// </summary>
	public float[] DoFinalRating(float punt){
        // Rounds the input to one decimal, e.g. 7.26 → 72.6 → 73 → 7.3.
        punt = Mathf.Floor(Mathf.Round(punt * 10)) / 10;
		float puntMax = punt * 5;
		float SuperPunt = 0.0f;

		int i = 0;
        float qMas = 0;
		bool ValidRat;
		float[] puntArr = new float[5];
		// The first two scores scatter up to 0.7 above and below the input; the third and fourth
		// take a third and a half of what remains, with up to 0.5 of jitter; the fifth takes
		// whatever remains.
		for (; i < 5; i++){
			ValidRat = false;
			while(!ValidRat){
				if(i == 0){
					qMas = punt + (Random.Range(0, 8) * 0.1f);
				}else if(i == 1){
					qMas = punt - (Random.Range(0, 8) * 0.1f);
				}else if(i == 2){
					qMas = ((puntMax - SuperPunt) / 3) + (Random.Range(0, 6) * 0.1f);
				}else if(i == 3){
					qMas = ((puntMax - SuperPunt) / 2) - (Random.Range(0, 6) * 0.1f);
				}else{
					qMas = (puntMax - SuperPunt);
				}
				// Each candidate is clamped to 0..10 and then rounded to one decimal.
				if(qMas > 10){
					qMas = 10;
				}else if(qMas < 0){
					qMas = 0;
				}
				qMas = Mathf.Round(qMas * 10) / 10;

				// A candidate for one of the first four slots is kept only if the average left for
				// the remaining slots, (total − candidate − sum so far) / (4 − i), stays within
				// 0..10. Otherwise it is drawn again; the fifth value is taken without this check.
				if(i < 4){
					float FinalValMas = (puntMax - qMas - SuperPunt) / (4 - i);
					if(FinalValMas >= 0 && FinalValMas <= 10){
						ValidRat = true;
					}else{
						ValidRat = false;
					}
				}else{
					ValidRat = true;
				}
			}

			SuperPunt += qMas;
			puntArr[i] = qMas;
		}
		// Shuffling hides which position was built from which rule.
		ShuffleArray<float> (puntArr);
		return puntArr;
	}

	/// <summary>
	/// Re-lays out the scene for a new screen size. The camera rig goes to height Dist + 0.5, where
	/// Dist is the orthographic size minus 400. Example: an orthographic size of 360 gives Dist =
	/// −40 and a rig Y of −39.5. The floating layout, menus, telephone, confirm dialog, day mask,
	/// warnings and log are then repositioned.
	/// </summary>
	public void ChangeResolution(){
		if(DebugMode){
			Debug.Log ("[MAIN] ChangeResolution()");
		}
        float Dist = Camera.main.orthographicSize - 360 - 20 - 20;
		// Skipped on the first call, while scrH is still 0. Later calls move the stored reset
		// heights of the two camera slots by the new Dist minus the previous rig Y, so
		// ResetInitialPositions keeps following the current framing.
		if(scrH != 0){
            float diff = (-1) * (AllCamerasOriginalPosition - Dist);
			ElementPosArray[ElementCameraIndex] = new Vector3 (ElementPosArray[ElementCameraIndex].x, ElementPosArray[ElementCameraIndex].y + diff, ElementPosArray[ElementCameraIndex].z);
			ElementPosArray[ElementCameraIndex + 1] = new Vector3 (ElementPosArray[ElementCameraIndex + 1].x, ElementPosArray[ElementCameraIndex + 1].y + diff, ElementPosArray[ElementCameraIndex + 1].z);
		}
		scrW = Screen.width;
		scrH = Screen.height;
		// Stores the live size in Gc; these are the fields Start checks before it picks an Android
		// resolution.
		if(Gc.IsAndroid){
			Gc.AndroidScreenWidth = (int)scrW;
			Gc.AndroidScreenHeight = (int)scrH;
		}

		float Y = Dist + 0.5f;
		float X = 0.5f;
		AllCameras.position = new Vector3(X, Y, -20);
		AllCamerasOriginalPosition = Y;
		maskSPR.sortingLayerName = "FloatLayout";
		mask.gameObject.layer = 12;
		// The floating layout sits 140 units below centre, moved by how far the orthographic size
		// exceeds 360. Example: size 400 gives y = −100.
		LayoutFloating.position = new Vector3(0, -140 + (Camera.main.orthographicSize - 360), 0);
		LaT.Reposition();
		menu.RepositionInput ();
		S_Script.RepositionInput ();
		Telephone.TelephonePos ();
		menu.MenuPos ();
		Confirm.ReposConfirm ();
		daymaskScript.Reposition ();
		if(S_Antenas.gameObject.activeSelf){
			S_Antenas.DoMapAntenas();
		}

		for(int i=0; i<backgrounds.Length; i++){
			// Each background's x scale is the screen width divided by 30, rounded down (1280
			// gives 42). Its y scale grows by 0.5 on every call.
			backgrounds[i].localScale = new Vector3(Mathf.Floor(scrW / 30), backgrounds[i].localScale.y + 0.5f, backgrounds[i].localScale.z);
		}

		La.ReposWarnings();

		GL.ReposCombatLog ();

        // Widths of exactly 1024 or 2048 use the 1024 layout; every other width uses the default
        // layout.
        if (scrW == 1024 || scrW == 2048) {
			La.SetLayout1024 ();
		} else {
			La.SetLayoutNo1024 ();
		}
	}

	/// <summary>
	/// Shows the dimming mask behind a modal screen and pushes the main layout back to z = 10. When
	/// the telephone is open, the mask is drawn at sorting order −100. Lights are paused, the top
	/// layout is shown unless the elevator map is open, and the tablet frame rate drops to 20.
	/// </summary>
	public void ShowMask(){
		NameModalScreen = string.Empty;
		mask.gameObject.SetActive(true);
		LayoutMain.transform.position = LayoutMainVMask;
		if(Telephone.opened){
			maskSPRRenderer.sortingOrder = -100;
		}
		lights.PauseLight(true);
		if(!ElevatorMapScript.MapEnabled){
			LaT.ShowLayout();
		}
		SetFrameRate(-2);
	}

	/// <summary>
	/// Does nothing if the mask is already hidden. Otherwise it undoes ShowMask: layout position,
	/// mask sorting order 9, lights, top layout and frame rate. It also sets the hero animator's
	/// Direction to 0 and hides the layout texts.
	/// </summary>
	public void HideMask(){
		if(!mask.gameObject.activeSelf){
			return;
		}
		NameModalScreen = string.Empty;
		mask.gameObject.SetActive(false);
		LayoutMain.transform.position = LayoutMainVIni;
		maskSPRRenderer.sortingOrder = 9;
		lights.PauseLight(false);
		if(HeroAnimator != null){
			HeroAnimator.SetInteger ("Direction", 0);
		}
		LaT.HideLayout ();
		La.HideTexts ();

		SetFrameRate(-1);
	}

	/// <summary>
	/// Returns at once when Sounds is missing. Pausing sets Gt.tPaused and stops the elevator
	/// sound; music stops only when pausemusic is set, and Time.timeScale drops to 0 only when
	/// pausetime is set. Unpausing always restores Time.timeScale to 1. Coroutines waiting on
	/// WaitForSeconds stall while the scale is 0.
	/// </summary>
	public void SetPause(bool state, bool pausetime, bool pausemusic){
		if(Sounds == null){
			return;
		}
		if(state){
			if(pausemusic){
				Sounds.StopSoundActive();
			}
			Sounds.ElevatorStopNow ();
			Gt.tPaused = true;
			if(pausetime){
				Time.timeScale = 0;
			}
		}else{
			if(pausemusic){
				Sounds.StartSoundActive();
			}
			Gt.tPaused = false;
			Time.timeScale = 1;
		}
		if(IsPlaying){
			La.SetPause();
		}
	}

	/// <summary>
	/// Ignored while Gt.tPaused is set, so callers that resume play must clear the pause first. All
	/// six indicators are dimmed, then one pair is highlighted. Any speed other than 1 or 2 (3, or
	/// the developer speed 4) highlights the third pair.
	/// </summary>
	public void SetSpeed(int speed){
        if(Gt.tPaused) {
            return;
        }
		Gt.tSpeed = speed;

        tm1SPR.color = tm1TopSPR.color = tm2SPR.color = tm2TopSPR.color = tm3SPR.color = tm3TopSPR.color = Gc.CTimeNonActive;

        if(speed == 1){
            tm1SPR.color = tm1TopSPR.color = Gc.CTimeActive;
        }else if(speed == 2){
            tm2SPR.color = tm2TopSPR.color = Gc.CTimeActive;
        }else{
            tm3SPR.color = tm3TopSPR.color = Gc.CTimeActive;
        }

	}

	/// <summary>
	/// Records starting positions for ResetInitialPositions: every direct child of "Elements", then
	/// the main and background cameras. With 20 slots, more than 18 children would overflow the
	/// arrays.
	/// </summary>
	void SetInitialPositions(){
		int i = 0;
		ElementArray = new Transform[maxElementItems];
		ElementPosArray = new Vector3[maxElementItems];
		Transform myTransforms = GameObject.Find("Elements").transform;
		foreach (Transform tr in myTransforms)
		{
			ElementArray[i] = tr;
			ElementPosArray[i] = tr.position;
			i++;
		}
		ElementArray[i] = Camera.main.transform;
		ElementPosArray[i] = ElementArray[i].position;
		ElementCameraIndex = i;
		i++;
		ElementArray[i] = GameObject.Find("BackgroundCamera").GetComponent<Camera>().transform;
		ElementPosArray[i] = ElementArray[i].position;
		i++;
		maxElementItems = i;
	}

	/// <summary>
	/// Puts players, elevator and recorded elements back in place for a new day. It then updates
	/// background, lights and the cave to Gc.THoursMin and sets the local y of the main and
	/// background cameras to −87 and 3.
	/// </summary>
	public void ResetInitialPositions(){
		El.ResetElevator();
        HeroScript.ResetPlayer();
        HeroMove.ResetY();
        NPC1Script.ResetPlayer();
        NPC2Script.ResetPlayer();
		for(int i=0; i<= maxElementItems; i++){
			if(ElementArray[i] != null){
				ElementArray[i].position = ElementPosArray[i];
			}
		}
		Bg.UpdateBackground(Gc.THoursMin);
		lights.UpdateLights(Gc.THoursMin);
		LibCuv.ResetDay();

		Camera.main.transform.localPosition = new Vector3 (Camera.main.transform.localPosition.x, -87, Camera.main.transform.localPosition.z);
		Camera cuevaCam = GameObject.Find ("BackgroundCamera").GetComponent<Camera> ();
		cuevaCam.transform.localPosition = new Vector3 (cuevaCam.transform.localPosition.x, 3, cuevaCam.transform.localPosition.z);
	}

	/// <summary>
	/// Shows the floating text at a position and drifts it up by tamY. Outside tablet mode, alpha
	/// falls 0.02 per step (50 steps) while the text moves 10% of the way to the target each step,
	/// waiting a tenth of Time.fixedDeltaTime between steps. On a tablet it jumps straight to the
	/// end state. In both cases the text is deactivated afterwards.
	/// </summary>
	public IEnumerator MoveUpFadeOutTxt(Vector3 position, float tamY){
        Transform tText = La.txtFloating.transform;
        tText.gameObject.SetActive(true);
        tText.position = position;
		Vector3 DestPos = new Vector3 (position.x, position.y + tamY, position.z);
		if (!Gc.IsTablet) {
			float alpha5 = 1;
			while (alpha5 > 0) {
				alpha5 -= 0.02f;
				tText.position = Vector3.Lerp (tText.position, DestPos, 0.1f);
				La.txtFloating.color = new Color (1, 1, 1, alpha5);
				yield return new WaitForSeconds (0.1f * Time.fixedDeltaTime);
			}
		} else {
			tText.position = DestPos;
			La.txtFloating.color = new Color (1, 1, 1, 0);
		}
		tText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Raises alpha by 0.07 per step from the sprite's current alpha until it reaches the target.
	/// If the sprite is already exactly at the target, the fade restarts from 0. On a tablet the
	/// target color is set at once.
	/// </summary>
	public IEnumerator FadeInSprite(SpriteRenderer SP, float r, float g, float b, float spd, float alpha){
		if (!Gc.IsTablet) {
			float alpha5 = SP.color.a;
			WaitForSeconds waitSeconds = new WaitForSeconds (spd * Time.fixedDeltaTime);
			if (alpha5 == alpha) {
				alpha5 = 0f;
			}
			while (alpha5 < alpha) {
				alpha5 += 0.07f;
				SP.color = new Color (r, g, b, alpha5);
				yield return waitSeconds;
			}
		} else {
			SP.color = new Color (r, g, b, alpha);
		}
	}
	/// <summary>
	/// The mirror of FadeInSprite: alpha falls 0.07 per step down to the target, and a sprite
	/// already at the target restarts from 1.
	/// </summary>
	public IEnumerator FadeOutSprite(SpriteRenderer SP, float r, float g, float b, float spd, float alpha){
		if (!Gc.IsTablet) {
			float alpha5 = SP.color.a;
			WaitForSeconds waitSeconds = new WaitForSeconds (spd * Time.fixedDeltaTime);
			if (alpha5 == alpha) {
				alpha5 = 1;
			}
			while (alpha5 > alpha) {
				alpha5 -= 0.07f;
				SP.color = new Color (r, g, b, alpha5);
				yield return waitSeconds;
			}
		} else {
			SP.color = new Color (r, g, b, alpha);
		}
	}
	/// <summary>
	/// Like FadeInSprite, but each step adds 0.07 to the text's live alpha, so color changes made
	/// elsewhere during the fade carry into it.
	/// </summary>
	public IEnumerator FadeInTxt(TextMesh TM, float r, float g, float b, float spd, float alpha){
		if (!Gc.IsTablet) {
			float alpha5 = TM.color.a;
			WaitForSeconds waitSeconds = new WaitForSeconds (spd * Time.fixedDeltaTime);
			if (alpha5 == alpha) {
				alpha5 = 0f;
			}
			while (alpha5 < alpha) {
				alpha5 = TM.color.a + 0.07f;
				TM.color = new Color (r, g, b, alpha5);
				yield return waitSeconds;
			}
		} else {
			TM.color = new Color (r, g, b, alpha);
		}
	}

	/// <summary>
	/// Waits for the duration of three fixed time steps (scaled time) and then makes the text fully
	/// transparent.
	/// </summary>
	IEnumerator TabletHide(TextMesh TM){
		Debug.Log ("HIDE TABLET");
		yield return new WaitForSeconds (3 * Time.fixedDeltaTime);
		TM.color = new Color (1, 1, 1, 0);
	}
	/// <summary>
	/// Forces the text to full opacity, then fades it by 0.07 per step and finally sets the exact
	/// target alpha. If, after the first step, the text is found back at alpha 1 (reset elsewhere),
	/// the coroutine stops and leaves it visible. A spd of 0 or less hides the text at once; on a
	/// tablet, spd above 0 jumps straight to the target alpha.
	/// </summary>
	public IEnumerator FadeOutTxt(TextMesh TM, float r, float g, float b, float spd, float alpha){
		if (!Gc.IsTablet) {
			float alpha5 = TM.color.a;
			WaitForSeconds waitSeconds = new WaitForSeconds (spd * Time.fixedDeltaTime);
			bool step = false;
			if (alpha5 == alpha) {
				alpha5 = 1f;
			}
			TM.color = new Color (r, g, b, 1f);
			if (spd > 0) {
				while (alpha5 > alpha) {
					if (alpha5 == 1f && step) {
						yield break;
					} else {
						alpha5 = TM.color.a - 0.07f;
						TM.color = new Color (r, g, b, alpha5);
						yield return waitSeconds;
						step = true;
					}
				}
				TM.color = new Color (r, g, b, alpha);
			} else {
				TM.color = new Color (r, g, b, 0);
			}
		} else {
			if (spd > 0) {
				TM.color = new Color (r, g, b, alpha);
			} else {
				TM.color = new Color (r, g, b, 0);
			}
		}
	}

	/// <summary>
	/// beginGame true starts a new game; false continues a loaded one. Scripts are enabled and the
	/// game data built first. Mode, difficulty and mods are settled before SetHero, because
	/// SetHero's difficulty adjustments read Gc.GameDificulty and Gc.CustomMode.
	/// </summary>
	public void InitGame(bool beginGame){
		if(DebugMode){
			Debug.Log("INIT GAME " + beginGame);
		}
		EnableDisableInitScripts(true);
		Mo.initMovies();
		Wo.CreateWorkers();
		Re.CreateReporters();
		Ads.getAds();
		Mks.InitMarketings();
		Au.initBlocks();
		Au.initAudience();
		Ac.initActors();
		PEs.fillEvents();
		Up.InitUpgrades();
		Aw.initNPC();
		Ev.GenerateEvents();
		FIs.InitFidelitys();
		ATs.InitAntenas();

		gameFinished = false;
		lights.PauseLight(false);
		lights.CheckByFloor();
		SetSpeed(1);

		// An ActivePlayer or ActiveDifficulty of −1 means nothing was chosen, and slot 0 is used.
		if(menu.ActivePlayer == -1){
			//DEMO Mode or Test
			menu.ActivePlayer = 0;
		}
		if(menu.ActiveDifficulty == -1){
			menu.ActiveDifficulty = 0;
		}
		Gc.GameDificulty = menu.ActiveDifficulty;

		// Mode 1 is endless and mode 0 is the normal game; both reset the custom options. Endless
		// mode also replaces tutorial 0's five texts with tutorial 17's in the current language.
		// Any other mode is custom, where an option counts as on when its value is above −1.
		if(menu.ActiveMode == 1){
			for (int i = 0; i <= 4; i++) {
				Gts.TheTutorials [0, i, Gc.Lang] = Gts.TheTutorials [17, i, Gc.Lang];
			}
			Gc.EndlessMode = true;
			Gc.ResetCustomOptions();
		}else if(menu.ActiveMode == 0){
			Gc.EndlessMode = false;
			Gc.ResetCustomOptions();
		}else{
			Gc.CustomMode = true;
			//MODE PERSONALIZADO ACTIVADO
			if(Gc.CustomOptions[0] > -1){
				for (int i = 0; i <= 4; i++) {
					Gts.TheTutorials [0, i, Gc.Lang] = Gts.TheTutorials [17, i, Gc.Lang];
				}
				Gc.EndlessMode = true;
			}else if(Gc.CustomOptions[1] > -1){
				Gc.EndlessMode = false;
				Gc.MaxFame = Gc.CustomOptions[1];
			}else if(Gc.CustomOptions[2] > -1){
				Gc.EndlessMode = false;
				Gc.MaxAudience = Gc.CustomOptions [2 ];
			}
			if(Gc.CustomOptions[22] > -1){
				Au.RandomizeAudienceLikes (false);
			}else if(Gc.CustomOptions[23] > -1){
				Au.RandomizeAudienceLikes (true);
			}
			
			
			// Option 31 zeroes every ad penalty; option 33 halves every upgrade cost, rounded
			// down.
			if(Gc.CustomOptions[31] > -1){
				foreach (Ad ad in Gc.Ads){
					if(ad != null){
						ad.aPenalty = 0;
					}
				}
			}

			if(Gc.CustomOptions[33] > -1){
				foreach (Upgrade up in Gc.Upgrades){
					if(up != null){
						up.uCost = (int)Mathf.Floor(up.uCost * 0.5f);
					}
				}
			}

			// Options 34 to 36 override the menu difficulty with 0, 1 or 2; the first enabled one
			// wins.
			if(Gc.CustomOptions[34] > -1){
				Gc.GameDificulty = 0;
			}else if(Gc.CustomOptions[35] > -1){
				Gc.GameDificulty = 1;
			}else if(Gc.CustomOptions[36] > -1){
				Gc.GameDificulty = 2;
			}
		}


		for(int i=0; i<=2; i++){
			namesP[i, 0] = menu.namesP[i, 0];
			namesP[i, 1] = menu.namesP[i, 1];
		}


		Debug.Log ("IsTablet->" + Gc.IsTablet);
		if(DebugMode){
			Debug.Log("[MAINCLASS] LOAD ADDONS");
		}
		// Mods load only outside tablet mode. A new game uses the installed mods and a loaded game
		// uses the list stored in its save. The SortedList orders mod files by ascending
		// mPriority, and two enabled mods with the same priority make Add throw ArgumentException.
		if(!Gc.IsTablet){
			Mod theMod;
			SortedList<int, string> modFilesPriority = new SortedList<int, string> ();
			string addOnFile;
			List<Mod> theModS = new List<Mod>();
			
			if(beginGame){
				theModS = Gc.InstalledMods;
			}else{
				theModS = Gc.InstalledModsFromSavegame;
			}
			if(theModS != null){	//THIS NULL CHECK IS FOR GAMES WITH VERSION 1.0 THAT DOES NOT CONTAIN MODS VALUES
				for(int i=0; i<theModS.Count; i++){
					theMod = theModS[i];
					if (theMod != null && theMod.mEnabled) {
						modFilesPriority.Add (theMod.mPriority, theMod.mFile);
					}
				}
				if(modFilesPriority.Count > 0){
					for(int i=0; i<modFilesPriority.Count; i++){
						addOnFile = modFilesPriority.Values[i];
						// Content addons (movies, actors, ads, fidelitys) are read only for a new
						// game; image addons are processed in both cases.
						if(beginGame){
							Mo.getMoviesAddon(addOnFile);
							Ac.getActorsAddon(addOnFile);
							Ads.getAdsAddon(addOnFile);
							FIs.getFidelitysAddon(addOnFile);
						}
						Mods.ProcessImageAddons(addOnFile);
					}
				}
			}
		}
		if(!Gc.IsTablet){
			GameControl.control.SavePrefs (true);
		}

		SetHero(menu.ActivePlayer, true);

		// Custom option 37 sets the hero's upgrade slot 15.
		if(Gc.CustomMode && Gc.CustomOptions[37] > -1){
			HeroScript.pUpgrades[15] = true; //Resistencia a la Bomba AD
		}

		menu.HideMenu();
		Up.CheckUpgrades();
		Sounds.StopMainSound();
		if(beginGame){
			Sounds.DoBSO (-3);
		}
		// IsPlaying is still false when coming from the menu, so the day-0 state is built here.
		// For a new game, the NextDay call below then moves the clock on.
		if (!IsPlaying) {
			Ev.initEvents();
			Qu.initQuests ();
			Gt.tDay = 0;
			Wt.SetWeather ();
			Au.setDayAudience(2);
			Mo.ReplaceMovies();
			Ads.ReplaceAds();
			PEs.ReplaceEvents();
			Em.ReplaceEmails();
			FIs.ReplaceNews();
        }
		IsPlaying = true;
		InterfaceButtonArray[0].CheckItems(false);
		InterfaceButtonArray[2].CheckItems(false);
		InterfaceButtonArray[1].CheckItems(false);

		// A new game clears GameControl's data and starts the first day transition. A loaded game
		// relies on ShowMaskLoad instead.
		if(beginGame){
			GameControl.control.RemoveAll();
			NextDay();
		}
        Telephone.gameObject.SetActive(true);
        GL.gameObject.SetActive(true);
		La.RefreshFame();
		Aw.CreateAwards();

		// One call per news slot 0..2, each with its own identifier.
		WorkerNewsArray[0].DoNewsworker(197);
		WorkerNewsArray[1].DoNewsworker(198);
		WorkerNewsArray[2].DoNewsworker(199);
		
		CleanUnloadAssets ();

		if(DebugMode){
			Debug.Log("[MAINCLASS] INIT GAME FINISHED");
		}
	}

	/// <summary>
	/// Starts the day transition: closes any modal, blocks and stops the hero, shows the day mask
	/// and sets IsDayScreen. ShowMaskDay then fades in and runs BeginNewDay.
	/// </summary>
	public void NextDay(){
		if(IsModalScreen){
			HideModal ();
		}
		HeroScript.pBlocked = true;
		HeroMove.ResetTarget(true);
		daymask.gameObject.SetActive(true);
		IsDayScreen = true;
		StartCoroutine(ShowMaskDay());
	}

	/// <summary>
	/// Day screen for a loaded game. The mask is shown fully opaque at once, without text and
	/// without running BeginNewDay, and it is removed later by HideMaskDay. On a day event, the
	/// decoration is applied.
	/// </summary>
	public void ShowMaskLoad(){
		if(DebugMode){
			Debug.Log("ShowMaskLoad Begin");
		}
		IsDayScreen = true;
		Sounds.ElevatorStopNow();
		Sounds.StopMainSound();
		// An ActBlock of −1 plays the same background track that InitGame starts for a new game.
		if(Gc.ActBlock == -1){
			Sounds.DoBSO (-3);
		}
		Gt.tPaused = true;
		daymask.gameObject.SetActive(true);
		daymaskSPR.color = new Color(1, 1, 1, 1);
		daymaskScript.setText(false);
		TvPicture.TurnOffTv();

		Aw.CheckLoadNPC();
		Ev.CheckLoadNPC();
		Wt.WeatherGraph (true);
		if(Ev.IsDayEvent(Gt.tDay)){
			decoration.doDecoration ();
		}

		StartCoroutine(HideMaskDay());

		if(DebugMode){
			Debug.Log("ShowMaskLoad End");
		}
	}

	/// <summary>
	/// Fades the day mask in over about ten 0.1-second steps, then runs BeginNewDay. BeginNewDay
	/// starts HideMaskDay, which waits before checking anything, so Gt.NextDay and the re-pause
	/// here still run first.
	/// </summary>
	IEnumerator ShowMaskDay(){
		if(DebugMode){
			Debug.Log("ShowMaskDay Begin");
		}
		Sounds.ElevatorStopNow();
		StopCoroutine(HideMaskDayNow());
		daymaskScript.setText(true);
		TvPicture.TurnOffTv();
		HideBocadillos ();
		daymaskSPR.color = new Color(1, 1, 1, 0);
		float alpha = 0.0f;
		while (alpha < 1){
			alpha = alpha + 0.1f;
			daymaskSPR.color = new Color(1, 1, 1, alpha);
			yield return waitMask;
		}		
		BeginNewDay();
		if(!gameFinished){
			Gt.NextDay();
			Gt.tPaused = true;
		}

		if(DebugMode){
			Debug.Log("ShowMaskDay End");
		}
	}

	/// <summary>
	/// Runs the day rollover. Once Gt.tDay reaches Gc.MaxDaysTxt outside endless mode, the game is
	/// lost. Otherwise, from day 1 on, ads, loan interest and salaries are settled except on
	/// Gc.BankruptDay, money is normalised and automatic emails are deleted. If the game is not
	/// over, stats, awards and events are set up for the coming day (tDay + 1), offers are
	/// refreshed and the mask fade-out is scheduled.
	/// </summary>
	void BeginNewDay(){
		if(DebugMode){
			Debug.Log("BeginNewDay Begin");
		}
		ResetInitialPositions();
		if(Gt.tDay >= Gc.MaxDaysTxt && !Gc.EndlessMode){
			S_WinLose.Lose(1, 0);
		}else{
			if(Gt.tDay > 0){
				if(Gt.tDay != Gc.BankruptDay){
					Ads.CheckAds();
					HeroScript.InterestLoan();
					Wo.PaySalary();
				}
				HeroScript.NormalizePlayerMoney();
				// && binds tighter than ||: the negative-balance check runs in a normal
				// non-endless game, or in custom mode when option 3 equals 1.
				if (!Gc.EndlessMode && !Gc.CustomMode || Gc.CustomMode && Gc.CustomOptions[3] == 1){
					HeroScript.CheckNegativeBalance();
				}
				Em.DeleteAutomaticEmails();
			}
			if(!gameFinished){
				Gr.InsertMovement(HeroScript.pInt, Gt.tDay + 1, 30, HeroScript.pMoney);
				Aw.CheckDayAwards(Gt.tDay + 1);
				Ev.CheckDayEvents(Gt.tDay + 1);
				Wt.WeatherGraph (false);
				Mo.removeEventMovies ();
				S_Movies.redoArrMovies ();
				S_Ads.redoArrAds ();
				FIs.ResetAllNews();
				S_News.redoArrFidelitys();
				Wo.redoArrWorkers ();
				Ac.redoActors ();
				HeroScript.AssignBanPoints();
				if(DebugMode){
					Debug.Log("Next day loop continue");
				}
				StartCoroutine(HideMaskDay());
				for(int i=0; i<4; i++){
					InterfaceButtonArray[i].ResetItems ();
				}
			}
		}
		
		if(DebugMode){
			Debug.Log("BeginNewDay Ends");
		}
	}

	/// <summary>
	/// While the day screen is up, waits 160 fixed steps of time, or 210 when Gt.tDay is 1 or less.
	/// It then fades the mask out only if nothing, such as Escape, has closed the day screen in the
	/// meantime.
	/// </summary>
	IEnumerator HideMaskDay(){
		if(DebugMode){
			Debug.Log("HideMaskDay Begin Coroutine ++ Day " + Gt.tDay);
		}
		if(IsDayScreen){
			if(Gt.tDay > 1){
				yield return new WaitForSeconds(160 * Time.fixedDeltaTime);
			}else{
				yield return new WaitForSeconds(210 * Time.fixedDeltaTime);
			}
		}

		if(DebugMode){
			Debug.Log("HideMaskDay IsDayScreen->" + IsDayScreen);
		}

		if(IsDayScreen){
			StopCoroutine(HideMaskDayNow());
			StartCoroutine(HideMaskDayNow());
		}
		if(DebugMode){
			Debug.Log("HideMaskDay End Coroutine");
		}
	}

	/// <summary>
	/// Unblocks the hero, fades the mask out by 0.07 per step, then restarts TV, loan, email and
	/// porter state for the day. Gt.tPaused is cleared before SetSpeed because SetSpeed ignores
	/// calls while paused. It also clears IsDayScreen and may show tutorial 0 or, when money is
	/// below 75000, tutorial 16.
	/// </summary>
	IEnumerator HideMaskDayNow(){
        if(DebugMode){
			Debug.Log("HideMaskDayNow Begin Coroutine");
		}
        if(daymaskScript.gameObject.activeSelf){
            daymaskScript.removeText();
        }
		HeroMove.ResetTarget(true);
		HeroScript.pBlocked = false;
        float alpha = daymaskSPR.color.a;
        while(alpha > 0){
            alpha -= 0.07f;
            daymaskSPR.color = new Color(1, 1, 1, alpha);
            yield return new WaitForSeconds(0.1f * Time.fixedDeltaTime);
        }
        daymask.gameObject.SetActive(false);
        TvPicture.TurnOnTv();
		TvPicture.ResetChannel (false);
        Au.GetTipAudienceBonus ();
		HeroScript.CheckLoan();
		Telephone.CheckEmail();
		portero.dayTalked = 0;
		Gt.tPaused = false;
        if(!IsDeveloper) {
            SetSpeed(1);
        }
		IsDayScreen = false;
		El.ResetElevator();
		if(ConfigTutorial){
			S_Tutorial.ShowArrow();
			if(Gc.TutorialActive == -1){
				S_Tutorial.CheckTutorial(0);
			}
			if(HeroScript.pMoney < 75000){
				S_Tutorial.CheckTutorial(16);
			}
		}
		if(Gt.tDay < 1){ //BUG MEMORY SHARED WITH ANDROID LETS START BY A MINIMUM OF 1
			Gt.tDay = 1;
		}

		if(DebugMode){
			Debug.Log("HideMaskDayNow End Coroutine");
		}
	}

	/// <summary>
	/// Hides every modal screen, tip and the elevator map in one pass, whichever one is open, and
	/// then asks Unity to unload assets no longer referenced.
	/// </summary>
	public void HideModal(){
		ElevatorMapScript.Hide ();
		Pa.HideParrilla();
		S_HMovies.HideScreen ();
		S_Ads.HideScreen();
		S_Movies.HideScreen();
		S_Workers.HideScreen();
		S_WorkerWorking.HideScreen();
		S_Email.HideScreen();
		S_Newspaper.HideScreen();
		S_Script.HideScreen();
		S_Actors.HideScreen();
		S_Production.HideScreen();
		S_Premiere.HideScreen();
		S_Stats.HideScreen();
		S_Loan.HideScreen();
		S_Tech.HideScreen();
		S_AwardsMovies.HideScreen();
		S_Awards.HideScreen();
		S_Events.HideScreen();
		S_News.HideScreen();
		S_Antenas.HideScreen ();
		Confirm.Hide();
		WorkerTipText.HideTip ();
		WorkerTip.HideTip ();
		ActorTip.HideTip ();
		La.HideTexts();
		NameModalScreen = string.Empty;
		CleanUnloadAssets ();
	}

	/// <summary>
	/// Resources.UnloadUnusedAssets runs asynchronously and frees only assets no longer referenced.
	/// </summary>
	void CleanUnloadAssets(){
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Marks player index hero as human and caches its components; the other two become NPC1 and
	/// NPC2 in index order, with AI enabled. The hero is drawn at sorting order 100 and NPCs at 20.
	/// On initGame it also sets names, base audience, the channel theme bonus, starting items and
	/// the difficulty adjustments, and gives NPCs 999999999 money, which FormatGold shows as a
	/// text. AI state is initialised only on initGame or on the first call in this scene.
	/// </summary>
	public void SetHero(int hero, bool initGame){
        NPC1 = null;
        NPC2 = null;
		for(int i=0; i<=2; i++){
            Gc.Players[i].transform.gameObject.SetActive(true);
			if(i == hero){
                Gc.Players[i].isHuman = true;
                Gc.Players[i].playerRenderer.sortingOrder = 100;
                Gc.Players[i].pInt = i;
                Hero = Gc.Players[i].transform.gameObject;
                HeroAnimator = Hero.GetComponent<Animator>();
                HeroScript = Hero.GetComponent<Player>();
                HeroMove = Hero.GetComponent<MouseMove2D>();
                HeroTalk = Hero.transform.Find("npcTalk").transform;
                HeroTalk.gameObject.SetActive(false);
                HeroIA = Gc.Players[i].GetComponent<IA> ();

				for(int e=0; e<4; e++){
					InterfaceButtonArray[e].ResetItems();
				}

                if (initGame) {
                    MaxFameAdjustment();
                    Gc.Players[i].pName = menu.namesP[i, 0];
                    Gc.Players[i].pChannelName = menu.namesP[i, 1];
                    Gc.Players[i].pChannelAudience = Gc.PlayerAudienceBase;

					if (menu.ActiveChannel > -1){
						Gc.Players[i].pChannelGenre = menu.ActiveChannel;
						Gc.AudienceRandomize[FIs.getAudienceFromFidelity (menu.ActiveChannel)] += Gc.AudienceRandomizeBonusTheme;
						if(DebugMode){
							Debug.Log ("FOR THEME ->" + menu.ActiveChannel + " WE INCREASE BONUS TO THE GROUP " + FIs.getAudienceFromFidelity(menu.ActiveChannel));
						}
                    }else{
						Gc.Players[i].pChannelGenre = -1;
                    }
                    HeroScript.InitPlayer();
                    HeroScript.DoFreeMovies();
                    HeroScript.DoFreeAdsAndMakerting();
                    if(Gc.GameDificulty == 0){
						EasyDifficultyAdjustments(i);
                    }else if(Gc.GameDificulty == 1){
						MediumDifficultyAdjustments(i);
                    }else{
						HardDifficultyAdjustments(i);
                    }
                }

                if (initGame || GameInitiated == false) {
                    HeroIA.InitIA();
                }
                // Runs on every call, so a hero that was an NPC before loses its AI.
                HeroIA.enabled = false; //Garantize that the Player Hero dont have IA!
            }else{
                Gc.Players[i].isHuman = false;
                Gc.Players[i].playerRenderer.sortingOrder = 20;
                Gc.Players[i].pInt = i;
                if(initGame){
                    Gc.Players[i].pMoney = 999999999;
                    Gc.Players[i].pName = menu.namesP[i, 0];
                    Gc.Players[i].pChannelName = menu.namesP[i, 1];
                    Gc.Players[i].pChannelAudience = Gc.PlayerAudienceBase;
                }
                // NPC lookup goes through the object name "_Player" plus the index, so the players
                // must keep those names.
                if(NPC1 == null){
					NPC1 = GameObject.Find("_Player" + i);
                    NPC1.transform.Find("npcTalk").gameObject.SetActive(false); //IT IS USE JUST FOR THE TUTORIAL!
                    NPC1Script = NPC1.GetComponent<Player>();
                    NPC1IA = NPC1.GetComponent<IA>();
					NPC1IA.enabled = true;
                    if (initGame || GameInitiated == false) {
                        NPC1Script.InitPlayer();
                        NPC1IA.InitIA();
                    }
                }else{
                    NPC2 = GameObject.Find("_Player" + i);
                    NPC2.transform.Find("npcTalk").gameObject.SetActive(false); //IT IS USE JUST FOR THE TUTORIAL!
                    NPC2Script = NPC2.GetComponent<Player>();
                    NPC2IA = NPC2.GetComponent<IA>();
                    NPC2IA.enabled = true;
                    if (initGame || GameInitiated == false) {
                        NPC2Script.InitPlayer();
                        NPC2IA.InitIA();
                    }
                }
			}
            Gc.Players[i].RefreshAntenas(Gc.Players[i].pInt);
		}
		GameInitiated = true;
	}

	/// <summary>
	/// A positive numChars ends a cut text with "...", a negative one with "."; the absolute value
	/// is the limit. A text over 15 characters that starts with "&lt;SIZE" (any case) is cut
	/// without its opening tag and its last 7 characters, then rewrapped with the tag and
	/// "&lt;/SIZE&gt;". A long text is cut at the last space at or before the limit. Example:
	/// "Hello big world" with 10 ends as "Hello big...".
	/// </summary>
	public string CutTxt(string txt, int numChars){
        bool allowSmaller;
		string txtF = string.Empty;
		string firstLabel = string.Empty;
		int myLen;
		bool labeled = false;

		if (numChars > 0) {
			allowSmaller = true;
		} else {
			allowSmaller = false;
		}

        numChars = Mathf.Abs(numChars);
		myLen = txt.Length;
		if(myLen > 15 && txt.Substring(0, 5).ToUpper() == "<SIZE"){
			int iBrace = txt.IndexOf(">") + 1;
			firstLabel = txt.Substring(0, iBrace);
			if(iBrace < myLen - 7){
				txt = txt.Substring(iBrace, myLen - iBrace - 7);
				myLen = txt.Length;
				labeled = true;
			}
		}
		if(myLen > numChars){
			if(myLen > 0){
				// When no space is found between index numChars and 1, the cut stays at numChars.
				for (int i=numChars; i>0; i--){
					if(txt.Substring(i, 1) == " "){
						numChars = i;
						break;
					}
				}
			}
			txtF = txt.Substring(0, numChars);
			if(allowSmaller){
				txtF += "...";
			}else{
                txtF += ".";
			}
		}else{
			txtF = txt;
		}
		if(labeled){
			txtF = firstLabel + txtF;
			txtF += "</SIZE>";
		}
		return txtF;
	}

	/// <summary>
	/// Current game time as decimal hours, e.g. 14:30 gives 14.5.
	/// </summary>
	public float GetActHour(){
		return Gt.tHours + (Gt.tMinutes / 60f);
	}

	/// <summary>
	/// Puts a dot between every three digits from the right: 1234567 becomes "1.234.567".
	/// </summary>
	public string FormatAudience(int audience){
		string totalWith = audience.ToString();
		int lf = totalWith.Length;
		int cLen = 0;
		string cStr = string.Empty;
		for(int i=lf-1; i>=0; i--){
			if(cLen == 3){
				cStr = "." + cStr;
				cLen = 0;
			}
			cStr = totalWith[i] + cStr;
			cLen++;
		}
		return cStr; 
	}

	/// <summary>
	/// 999999999, the money SetHero gives NPCs, is shown as a text entry. Other values are grouped
	/// like FormatAudience, with the sign added back, e.g. −1500 becomes "-1.500".
	/// </summary>
	public string FormatGold(int gold){
        if(gold == 999999999){
			return Gts.TheTxt[519, Gc.Lang];
        }
        string totalWith = Mathf.Abs(gold).ToString();
        int lf = totalWith.Length;
        int cLen = 0;
        string cStr = string.Empty;
        for(int i=lf-1; i>=0; i--){
            if(cLen == 3){
                cStr = "." + cStr;
                cLen = 0;
            }
            cStr = totalWith[i] + cStr;
            cLen++;
        }
        if(gold < 0){
            cStr = "-" + cStr;
        }
        return cStr; 
	}

	/// <summary>
	/// h holds the minute part and d the hour part, each padded to two digits: 125 becomes "02:05".
	/// Hours above 99 are printed in full.
	/// </summary>
	public string FormatTimeMin2Str(int min){
		int h = min % 60;
		int d = (min - (min % 60)) / 60;
		string hh;
		if(h > 9){
			hh = h.ToString ();
		}else{
			hh = "0" + h.ToString ();
		}
		if(d > 9){
			return d.ToString () + ":" + hh;
		}else{
			return "0" + d.ToString () + ":" + hh;
		}
	}

	/// <summary>
	/// Only the minutes past the hour, padded to two digits: 75 becomes "15".
	/// </summary>
	public string FormatMin(int min){
		int h = min % 60;
		if(h > 9){
			return h.ToString ();
		}else{
			return "0" + h.ToString ();
		}
	}

	/// <summary>
	/// Refreshes the minute-driven systems: background, workers, scripts, email, loan and quest
	/// checks. Lights update every 3 minutes outside tablet mode, and the tram moves every 10
	/// minutes. In developer mode it also writes the fame and audience overlay, in upper case.
	/// </summary>
	public void UpdateTime() {
		if(!Gc.IsTablet){
			if(Gt.tMinutes % 3 == 0 || Gt.tMinutes == 0){
				lights.UpdateLights(GetActHour());
			}
		}
		Bg.UpdateBackground (GetActHour ());
		Wo.UpdateWorkers();
		Scs.UpdateScripts ();
		Telephone.CheckEmail ();
		if(Gt.tMinutes % 10 == 0){
			Tranvia.MoveTranvia();
		}
		HeroScript.CheckLoan();
		HeroScript.CheckQuest ();
		if(IsDeveloper){
			GameStatus.text = "Game difficulty: " + Gc.GameDificulty;
			GameStatus.text += "\nBL. Fame: " + Gc.Players [0].pFame + " | Status: " + Gc.Players [0].pStatus;
			GameStatus.text += "\nGR. Fame: " + Gc.Players [1].pFame + " | Status: " + Gc.Players [1].pStatus;
			GameStatus.text += "\nRD. Fame: " + Gc.Players [2].pFame + " | Status: " + Gc.Players [2].pStatus;
			GameStatus.text += "\n";
			for(int i=0; i<Gc.MaxAudiences; i++){
				if(Gc.CustomOptions[4 + i] != -1){
					GameStatus.text += "\n" + Gts.Text4Audience(i) + " AU: " + Gc.AudienceRandomize[i];
					if(Gc.ActBlock > 0 && Au.dayBlock [1, HeroScript.pInt, Gc.ActBlock].bMovie > -1){
						GameStatus.text += " | LIK: " + Gc.AVgGc[i, Gc.Movies[Au.dayBlock [1, HeroScript.pInt, Gc.ActBlock].bMovie].mGenre];
					}
				}
			}
			GameStatus.text = GameStatus.text.ToUpper();
		}

		// While the movie screen is closed, rolls 1..100, and 98 to 100 (3%) replaces one of movie
		// slots 0..9.
		if(!S_Movies.gameObject.activeSelf){ //TEMPORAL HACK (Strong movies in window preventing Free Channel for Tut)
			int rndV = Random.Range(1, 101);
			if(rndV > 97){
				S_Movies.isPirate = false;
				S_Movies.replaceArrMovies(Random.Range(0, 10), -1);
			}
		}

		// While the actor screen is closed, a roll of 99 or 100 (2%) replaces one of actor slots
		// 0..9.
		if(!S_Actors.gameObject.activeSelf){
			int rndV = Random.Range(1, 101);
			if(rndV > 98){
                Ac.ReplaceActor(Random.Range(0, 10));
			}
		}

		Aw.CheckNotification ();
		Mo.CheckSpeech();
		if(Ev.IsDayEvent(Gt.tDay)){
			if(Gc.ActEvent != null && Gc.ActEvent.ActionTaken && !Gc.ActEvent.EventDelivered){
				Ev.CheckEventDeliver();
			}
		}

		La.SetWarnings();
	}

	/// <summary>
	/// The cursor hotspot is the image's top-left corner.
	/// </summary>
	public void SetCursor(){
		Cursor.SetCursor(cursorNormal, Vector2.zero, cursorMode);
	}

	public void QuitToDesktop(){
		Application.Quit();
	}

	/// <summary>
	/// Pads to three digits: 7 becomes "007" and 42 becomes "042".
	/// </summary>
	public string NormalizeNumber100(int number){
		if(number < 10){
			return "00" + number;
		}else if(number < 100){
			return "0" + number;
		}else{
			return number.ToString();
		}
	}

	/// <summary>
	/// Random.Range(−1, len) on ints returns −1..len−1, so the result is 0..len with len included;
	/// GetRandom(10) can return 10.
	/// </summary>
	public int GetRandom(int len){
		return (int)Mathf.Floor(Random.Range(-1, len) + 1);
	}

	/// <summary>
	/// Turns a 0–10 value into a randomised rating, rounded to two decimals; rand −1 draws 0..10.
	/// rand 0 gives 0.2 × val, and rand 10 gives 9 + 0.1 × val. Up to 5, the result blends 0.6 ×
	/// val with 0.4 × rand (5 with rand 7 gives 5.8). Up to 8, it moves 0.4 per point of rand away
	/// from 5 (7 with rand 3 gives 6.2). Exactly 9 and values above 8 other than 9 centre on 9 and
	/// 9.1 with uneven steps.
	/// </summary>
	public float MagicFormula(float val, int rand){
		if(rand == -1){
			rand = GetRandom(10);
		}
		float retVal;
		if(rand == 0){
			retVal = 2 * val * 0.1f;
		}else if(rand == 10){
			retVal = 9 + (val * 0.1f);
		}else if(val <= 5){
            retVal = (val * 0.6f) + (rand * 0.4f);
		}else if(val <= 8){
			if(rand <= 5){
                retVal = val + (rand - 5) * 0.4f;
			}else{
                retVal = val + (rand - 5) * 0.4f;
			}
		}else if(val == 9){
			if(rand <= 5){
				retVal = val + (rand - 5) * 0.6f;
			}else{
				retVal = val + (rand - 5) * 0.1f;
			}
		}else{
			if(rand <= 5){
				retVal = 9.1f + (rand - 5) * 0.6f;
			}else{
				retVal = 9.1f + (rand - 5) * 0.2f;
			}
		}
		retVal = Mathf.Round(retVal * 100) / 100;
		return retVal;
	}


    /// <summary>
    /// Random.Range on ints excludes the maximum: level 1 gives 1..4, 2 gives 1..6, 3 gives 3..7, 4
    /// gives 6..9, and any other level gives 8..10.
    /// </summary>
    public int GiveRandomFromLevel(int level){
		if(level == 1){
			return Random.Range(1, 5);
		}else if(level == 2){
			return Random.Range(1, 7);
		}else if(level == 3){
			return Random.Range(3, 8);
		}else if(level == 4){
			return Random.Range(6, 10);
		}else{
			return Random.Range(8, 11);
		}
	}

	/// <summary>
	/// Maps total divided by Gc.MaxGenres to a level: up to 2.5 is 1, up to 4 is 2, up to 6.5 is 3,
	/// up to 7.5 is 4, and above is 5.
	/// </summary>
	public int GetLevelFromSkills(int total){
		float retAVG = total / Gc.MaxGenres;
		if(retAVG <= 2.5f){
			return 1;
		}else if(retAVG <= 4){
			return 2;
		}else if(retAVG <= 6.5f){
			return 3;
		}else if(retAVG <= 7.5f){
			return 4;
		}else{
			return 5;
		}
	}

	/// <summary>
	/// Decodes only the &amp;amp; entity; other entities stay as they are.
	/// </summary>
	public string FormatCleanString(string theStr){
 		theStr = theStr.Replace("&amp;", "&");
		return theStr;
	}
	/// <summary>
	/// Builds a fixed-width sort key that orders values in reverse: 5 becomes "000999999995" and 10
	/// becomes "000999999990". Equal-length digit strings compare like their numbers, so larger
	/// inputs from 0 to 1000000000 sort first.
	/// </summary>
	public string StringNumber(int number){
		string ret = (1000000000 - number).ToString();
		while(ret.Length < 12){
			ret = "0" + ret;
		}
		return ret;
	}

	/// <summary>
	/// Minutes elapsed since the start of day 1 at hour Gc.THoursMin, with (Gc.TotBlocks + 1) × 60
	/// minutes per day. Example: day 2, one hour after THoursMin, minute 15 gives (TotBlocks + 1) ×
	/// 60 + 75.
	/// </summary>
	public int TotalMinutesFromDHM(int day, int hour, int min){
		int retVal = 0;
		retVal += (day - 1) * ((Gc.TotBlocks + 1) * 60);
		retVal += (hour - Gc.THoursMin) * 60;
		retVal += min;
		return retVal;
	}

	public void HideBocadillos(){
		bocadillo.hideBocadillo();
		bocadilloAudience.hideBocadillo();
        bocadilloFloating.hideBocadillo();
	}

	/// <summary>
	/// Autosaves during play, except in endless mode while the win/lose screen is up.
	/// </summary>
	void OnApplicationQuit() {
		if(IsPlaying){
			if (Gc.EndlessMode && IsWinLoseScreen) {
				return;
			}
			GameControl.control.Save (false, false);
		}
	}

    void OnApplicationFocus(bool focusStatus){
        IsFocunOn = focusStatus;
    }

	/// <summary>
	/// The fame goal defaults to 600 only in a normal game with no goal set (0).
	/// </summary>
	public void MaxFameAdjustment(){
		if(Gc.MaxFame == 0 && !Gc.CustomMode && !Gc.EndlessMode){
            Gc.MaxFame = 600;
        }
	}

	/// <summary>
	/// Starting money comes from custom option 32 or Gc.GetMoneyInit(4). Movies cost 20% less,
	/// rounded down (1000 becomes 800). Ads pay 20% more, carry 20% less penalty and 10 less
	/// aPercent. Outside custom mode upgrades cost half; in custom mode option 33 handles that in
	/// InitGame. These edits change the shared lists in Gc.
	/// </summary>
	void EasyDifficultyAdjustments(int playerId){
		if(Gc.CustomMode){
			Gc.Players[playerId].pMoney = Gc.CustomOptions [32];
		}else{
			Gc.Players[playerId].pMoney = Gc.GetMoneyInit(4);
		}
		foreach (Movie mo in Gc.Movies){
			if(mo != null && mo.mCost > 0){
				mo.mCost -= (int)Mathf.Floor(mo.mCost * 0.2f);
			}
		}
		foreach (Ad ad in Gc.Ads){
			if(ad != null){
				ad.aGold += (int)Mathf.Floor(ad.aGold * 0.2f);
				ad.aPenalty -= (int)Mathf.Floor(ad.aPenalty * 0.2f);
				ad.aPercent -= 10;
			}
		}
		if(!Gc.CustomMode){ //In Custom Mode Increase Cost is -50%
			foreach (Upgrade up in Gc.Upgrades){
				if(up != null){
					up.uCost = (int)Mathf.Floor(up.uCost * 0.5f);
				}
			}
		}
	}

	/// <summary>
	/// Only the starting money changes, from option 32 or Gc.GetMoneyInit(3).
	/// </summary>
	void MediumDifficultyAdjustments(int playerId){
		if(Gc.CustomMode){
			Gc.Players[playerId].pMoney = Gc.CustomOptions [32];
		}else{
			Gc.Players[playerId].pMoney = Gc.GetMoneyInit(3);
		}
	}

	/// <summary>
	/// Starting money from option 32 or Gc.GetMoneyInit(2), and each ad's aAudience grows 10%,
	/// rounded down (5000 becomes 5500).
	/// </summary>
	void HardDifficultyAdjustments(int playerId){
		if(Gc.CustomMode){
			Gc.Players[playerId].pMoney = Gc.CustomOptions [32];
		}else{
			Gc.Players[playerId].pMoney = Gc.GetMoneyInit(2);
		}
		foreach (Ad ad in Gc.Ads){
			if(ad != null){
				ad.aAudience += (int)Mathf.Floor(ad.aAudience * 0.1f);
			}
		}
	}

	/// <summary>
	/// Continues after the win/lose screen in endless mode. After a loss by negative balance the
	/// next day starts at once; otherwise the game is saved.
	/// </summary>
	public void continueToEndless(){
		Gc.EndlessMode = true;
		gameFinished = false;
		S_WinLose.HideScreen();
		SetPause(false, false, true);
		Sounds.ResetToLoop();
		if(Gc.LoseByNegativeBalance){
			NextDay ();
		}else{
			GameControl.control.Save(false, false);
		}
	}

	/// <summary>
	/// Reads through Version1, which wraps the version field.
	/// </summary>
	public string Version{
		get{
			return Version1;
		}
	}

	public bool DebugMode{
		get{
			return debugMode;
		}set{
			debugMode = value;
		}
	}

	public string Version1{
		get {
			return version;
		}set {
			version = value;
		}
	}
	/// <summary>
	/// Acts only when Gc.Fidelitys exists but is empty: it gets a new list and is filled again by
	/// FIs.InitFidelitys. A null list is left as it is.
	/// </summary>
	public void RedoListsIfNull(){
		if(Gc.Fidelitys != null){
			if(Gc.Fidelitys.Count == 0){
				Gc.Fidelitys = new List<Fidelity>();
				FIs.InitFidelitys ();
			}
		}
	}

	/// <summary>
	/// Creates the save, addon, logo, resource and translation folders under persistentDataPath.
	/// When the logo folder is newly created, three copies of the transparent logo are written into
	/// it as PNG files. Existing folders and files are left as they are. Awake calls this before
	/// loading prefs.
	/// </summary>
	void CheckCreateDirectory(){
		if (!Directory.Exists (Application.persistentDataPath + "/" + Gc.FolderSaveGame)) {
			Directory.CreateDirectory (Application.persistentDataPath + "/" + Gc.FolderSaveGame);
		}
		if (!Directory.Exists(Application.persistentDataPath + "/" + Gc.FolderAddons)) {
			Directory.CreateDirectory (Application.persistentDataPath + "/" + Gc.FolderAddons);
		}
		if (!Directory.Exists(Application.persistentDataPath + "/" + Gc.FolderLogos)) {
			Directory.CreateDirectory (Application.persistentDataPath + "/" + Gc.FolderLogos);
			byte[] bytes = textureLogoTransparent.EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath + "/" + Gc.FolderLogos + "/" + Gc.LogoBlue, bytes);
			File.WriteAllBytes(Application.persistentDataPath + "/" + Gc.FolderLogos + "/" + Gc.LogoGreen, bytes);
			File.WriteAllBytes(Application.persistentDataPath + "/" + Gc.FolderLogos + "/" + Gc.LogoRed, bytes);
		}
		if (!Directory.Exists(Application.persistentDataPath + "/" + Gc.FolderResources)) {
			Directory.CreateDirectory (Application.persistentDataPath + "/" + Gc.FolderResources);
		}
		if (!Directory.Exists(Application.persistentDataPath + "/" + Gc.FolderTranslations)) {
			Directory.CreateDirectory (Application.persistentDataPath + "/" + Gc.FolderTranslations);
		}
	}

	/// <summary>
	/// Adds a final period if the text lacks one. An empty string makes Substring throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public string StringWithDot(string txt){
		if (txt.Substring (txt.Length - 1, 1) != ".") {
			txt += ".";
		}
		return txt;
	}
}
