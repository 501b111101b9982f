// The game's two scenes, built in code in place of Unity's scene files ("loading" and "sceneGame").
// Only what the scripts need is made: the objects found by name or path, the named children that
// scripts bind in Awake/Start by walking their children, the prefabs they instantiate, the values
// the inspector would hold (indices, owners, floors) and the positions the code reads (floors,
// doors, desks). Everything else is left to the engine stand-in's fill rule (see the README's Layout section).
// Child specs are "path:KINDS": T TextMesh, S SpriteRenderer, C BoxCollider2D, M ItemMouseOver,
// A Animator; a path may hold '/' (missing parents are made plain).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// Child sets shared by several objects.
	const string WorkerPictureKids = "computer:SA body:S bodyW:SA bodyB:SA shirtS:S shirtL:S shirtDetail:S pants:S face:S mouth:S eyes:S faceDec:S glasses:S uniform:S uniformDetail:S hair:S hat:S skillDone:S skillStar:S skillBar/bar:S skillBar/bg:S skillBar/top:S skillTime:T";
	const string ActorPictureKids = "body:S face:S mouth:S eyes:S accesory:S uniform:S hair:S beard:S image:S clip:S";
	const string CardKids = "Bg:S Name:T Type:T Salary:T Stars:S";
	const string DragKids = "parrillaSpr:S parrillaTxt:T parrillaTxtS:T";
	const string BocadilloKids = "bI:S bC:S bD:S bTexto:T";
	const string ScriptButtonKids = "Bg:S Text:T Genre:T Corner:S IconGenre:S Delete:SCM DeleteText:T";
	const string ButtonKids = "Bg:S Text:T";

	// The roots the UI camera draws (MainClass.UICamera); the main camera draws the building.
	static readonly string[] UiRoots = { "Layout", "LayoutTop", "LayoutFloating", "Menu", "DayMask", "Telephone" };

	/// <summary>The camera an object is seen through: the UI camera for the HUD, menu and screens.</summary>
	public static Camera CameraFor(GameObject go)
	{
		if (Array.IndexOf(UiRoots, go.transform.root.name) >= 0)
			foreach (GameObject root in EngineHost.SceneRoots())
				if (root.name == "Cameras")
					foreach (Camera c in root.GetComponentsInChildren<Camera>(true))
						if (c.name == "UICamera")
							return c;
		return Camera.main;
	}

	public static void Register()
	{
		EngineHost.RegisterScene("loading", () => Obj("loading").AddComponent<loading>());
		EngineHost.RegisterScene("sceneGame", BuildGame);
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, GameObject parent = null, string kinds = "")
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (char k in kinds) {
			switch (k) {
				case 'T': go.AddComponent<TextMesh>(); break;
				case 'S': go.AddComponent<SpriteRenderer>(); break;
				case 'C': go.AddComponent<BoxCollider2D>(); break;
				case 'M': Overlay(go.AddComponent<ItemMouseOver>()); break;
				case 'A': go.AddComponent<Animator>(); break;
				default: throw new ArgumentException("kind " + k);
			}
		}
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		foreach (Transform t in parent.transform)
			if (t.name == name)
				return t.gameObject;
		return null;
	}

	/// <summary>Makes the child at "a/b/c:KINDS" (the parents plain when missing).</summary>
	static GameObject Kid(GameObject parent, string spec)
	{
		string[] parts = spec.Split(':');
		string[] path = parts[0].Split('/');
		GameObject at = parent;
		for (int i = 0; i < path.Length - 1; i++)
			at = Child(at, path[i]) ?? Obj(path[i], at);
		return Obj(path[path.Length - 1], at, parts.Length > 1 ? parts[1] : "");
	}

	static void Kids(GameObject parent, string specs)
	{
		foreach (string spec in specs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			Kid(parent, spec);
	}

	/// <summary>"fmt" for each i in from..to, space separated: Seq("TipCat{0}:S", 1, 12).</summary>
	static string Seq(string fmt, int from, int to)
	{
		List<string> l = new List<string>();
		for (int i = from; i <= to; i++)
			l.Add(string.Format(fmt, i));
		return string.Join(" ", l);
	}

	/// <summary>
	/// An ItemMouseOver as the scene holds it: an empty description (Unity stores "" for a
	/// string) and a hover overlay, a hidden child with a renderer (left empty, the engine would
	/// fill the field with a bare child, which the scripts that walk their children would take
	/// for one of theirs).
	/// </summary>
	static void Overlay(ItemMouseOver imo)
	{
		imo.description = string.Empty;
		GameObject o = Obj("overlay", imo.gameObject, "S");
		o.SetActive(false);
		imo.overlay = o;
	}

	/// <summary>
	/// A label the scene holds at "path": a text id (an int) that Translate fills in the player's
	/// language, or a fixed text where the translation file has no such words.
	/// </summary>
	static void Label(GameObject parent, string path, object label)
	{
		GameObject go = parent.transform.Find(path).gameObject;
		if (label is int id)
			Add<Translate>(go).id = id;
		else
			go.GetComponent<TextMesh>().text = (string)label;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>A child with a script and the children that script binds.</summary>
	static T Part<T>(GameObject parent, string spec, string kids = "") where T : Component
	{
		GameObject go = Kid(parent, spec);
		Kids(go, kids);
		return go.AddComponent<T>();
	}

	static GameObject Place(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
		return go;
	}

	/// <summary>The y a player stands at on a floor; NPCs, desks and doors sit there too.</summary>
	static float FloorY(int floor)
	{
		return -65.5f + floor * 96f;
	}

	static GameObject Prefab(string name, string kinds, string kids)
	{
		GameObject p = EngineHost.Prefab(name);
		foreach (char k in kinds) {
			if (k == 'S') p.AddComponent<SpriteRenderer>();
			else if (k == 'C') p.AddComponent<BoxCollider2D>();
			else if (k == 'M') Overlay(p.AddComponent<ItemMouseOver>());
		}
		Kids(p, kids);
		return p;
	}

	// ---------------------------------------------------------------- sceneGame

	static void BuildGame()
	{
		Camera uiCamera = Cameras();

		// GameControl.Awake sets GameControl.control, which MainClass.Awake uses.
		Add<GameControl>(Obj("GameControl"));

		// _Main holds the settings and texts first (GeneralTexts.Awake needs Ma and Ma.Gc).
		GameObject main = Obj("_Main");
		GeneralConfig gc = Add<GeneralConfig>(main);
		Add<GeneralTexts>(main);
		Add<ResourcesClass>(main);
		Add<Graph>(main);
		Add<SteamFunctions>(main);

		// Menu.Start hides the menu; it must run before MainClass.Start shows it, so Menu is made
		// before the MainClass component.
		Menu menu = BuildMenu(gc);

		// Player.Start fills the worker and inventory lists; it must run before MainClass.Start
		// switches the players off.
		Player[] players = new Player[3];
		for (int i = 0; i < 3; i++)
			players[i] = BuildPlayer(i);
		gc.Players = players;

		Audience au = Add<Audience>(Obj("Audience"));
		au.p0 = players[0];
		au.p1 = players[1];
		au.p2 = players[2];
		for (int i = 0; i < gc.MaxAudiences; i++) {
			GameObject a = Obj("Audience" + i, au.gameObject, "SA");
			Add<AudienceSprite>(a).audience = i;
			Add<Smile>(Kid(a, "Smile:S")).AudienceType = i;
		}

		Elevator el = Add<Elevator>(Obj("Elevator"));
		el.ElevatorGO = new GameObject[14];
		for (int f = -1; f <= 12; f++)
			el.ElevatorGO[f + 1] = Place(Obj("Elevator_" + f, null, "SCM"), 0, FloorY(f));

		GameObject layout = BuildLayout();
		GameObject floating = BuildFloating(gc);
		BuildWorld();
		GameObject dayMask = BuildDayMask();

		// Gametime's Start sets the day's start time; it runs before MainClass.Start switches it
		// off, so a loaded game keeps its saved time.
		Add<Gametime>(main);

		// MainClass comes last: its Start must follow the Start of the menu, the players and the
		// screens (which hide themselves), and its Awake only needs GameControl. Its fields of
		// script types are filled by the engine (one instance each); these are the others.
		MainClass ma = Add<MainClass>(main);
		ma.menu = menu;
		ma.LayoutMain = layout.transform;
		ma.LaF = floating;
		ma.LayoutFloating = floating.transform;
		ma.daymask = dayMask.transform;
		ma.UICamera = uiCamera;
	}

	/// <summary>The cameras; returns the UI camera.</summary>
	static Camera Cameras()
	{
		// Camera.main has a parent (MainClass.Awake reads it as AllCameras); the main and
		// background cameras sit at the local heights ResetInitialPositions gives them, the UI
		// camera stays on the parent.
		GameObject all = Obj("Cameras");
		GameObject cam = Place(Obj("Main Camera", all), 0, -87);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<Shake>(cam);
		Add<Camera>(Place(Obj("BackgroundCamera"), 0, 3));
		return Add<Camera>(Obj("UICamera", all));
	}

	static Player BuildPlayer(int i)
	{
		GameObject go = Obj("_Player" + i, null, "SA");
		Place(go, i == 0 ? -380 : (i == 1 ? -690 : 690), FloorY(0));
		Obj("npcTalk", go, "S");
		Player p = Add<Player>(go);
		p.pInt = i;
		Add<IA>(go);
		Add<MouseMove2D>(go);
		return p;
	}

	// ---------------------------------------------------------------- menu

	static Menu BuildMenu(GeneralConfig gc)
	{
		GameObject m = Obj("Menu");

		GameObject buttons = Obj("MenuButtons", m);
		for (int i = 1; i <= 8; i++)
			Part<MenuOption>(buttons, "op" + i + "Bot:TC", "flechaDer:S flechaIzq:S");
		Kids(buttons, "version:T notes:T Logotype:S");
		Part<MenuOption>(buttons, "credits:TC");
		foreach (Transform t in buttons.transform) {
			foreach (Transform arrow in t) {
				if (arrow.name == "flechaDer") Add<MenuFlechaOption>(arrow.gameObject).type = true;
				else if (arrow.name == "flechaIzq") Add<MenuFlechaOption>(arrow.gameObject).type = false;
			}
		}

		// New game: player, difficulty and mode choices, names.
		GameObject init = Obj("MenuInitGame", m);
		Kids(init, "Canvas/InputFieldP0 Canvas/InputFieldP0c Canvas/InputFieldP1 Canvas/InputFieldP1c Canvas/InputFieldP2 Canvas/InputFieldP2c TipDifficulty:T TxtDifficultyDesc:T");
		Add<CanvasScaler>(Child(init, "Canvas"));
		foreach (Transform t in Child(init, "Canvas").transform)
			Add<InputField>(t.gameObject);
		Add<Translate>(Child(init, "TxtDifficultyDesc"));
		Part<MenuOption>(init, "Back:TC");
		Part<MenuOption>(init, "Continue:TC");
		for (int i = 0; i < 3; i++)
			Part<MenuPlayerSelection>(init, "ItemPlayer" + i + ":C", "InitPlayer:SA SquarePlayer:S MaskPlayer:S").numPlayer = i;
		string[] difs = { "DifEasy", "DifMedium", "DifHard" };
		for (int i = 0; i < 3; i++)
			Part<MenuDifficultyButton>(init, difs[i] + ":SC", "DifTxt:T").numDifficulty = i;
		string[] modes = { "TxtModeArcade", "TxtModeEndless", "TxtModeCustom" };
		for (int i = 0; i < 3; i++)
			Part<MenuModeButton>(init, modes[i] + ":TC").ModeType = i;
		string[] difNames = { "Easy", "Normal", "Hard" }, modeNames = { "Normal mode", "Endless mode", "Custom mode" };
		for (int i = 0; i < 3; i++) {
			Label(init, difs[i] + "/DifTxt", difNames[i]);
			Label(init, modes[i], modeNames[i]);
		}

		// Channel theme: "Cat-1" (no genre) and one button per genre, then Begin.
		GameObject channel = Obj("MenuChannel", m);
		for (int k = -1; k < gc.MaxGenres; k++)
			Part<MenuChannelButton>(channel, "Cat" + k + ":C", "Text:T Icon:S").category = k;
		Part<MenuBeginButton>(channel, "Begin:SC", "BeginTxt:T");
		Part<MenuOption>(channel, "Back:TC");
		Kid(channel, "Bonus:T");

		GameObject stats = Obj("MenuStats", m);
		Kids(stats, "TxtStats1:T TxtStats2:T");
		Part<MenuOption>(stats, "Back:TC");
		Part<MenuOption>(stats, "Reset:TC");

		GameObject credits = Obj("MenuCredits", m);
		Kid(credits, "TxtCredits:T");
		Part<MenuOption>(credits, "Back:TC");

		// Custom game options.
		GameObject custom = Obj("MenuCustom", m);
		Part<MenuOption>(custom, "Back:TC");
		Part<MenuOption>(custom, "Continue:TC");
		string[] sections = { "TxtVictory", "TxtAudience", "TxtEconomy", "TxtOthers" };
		string[] sectionNames = { "Victory", "Audience", "Economy", "Others" };
		for (int i = 0; i < 4; i++) {
			Part<MenuCustomSectionButton>(custom, sections[i] + ":TC").ModeType = i;
			Label(custom, sections[i], sectionNames[i]);
			Obj("Group" + i, custom);
		}
		// Checkboxes: group child name, DoCheckbox group and option, label (the audience groups'
		// names are text ids 53-60).
		object[,] boxes = {
			{ 0, "victory0", 0, 0, "No goal (endless)" }, { 0, "victory1", 0, 1, "Reach a fame goal" }, { 0, "victory2", 0, 2, "Reach an audience goal" }, { 0, "negativeBalance", 1, 0, "Lose on a negative balance" },
			{ 1, "audience0", 2, 0, 53 }, { 1, "audience1", 2, 1, 54 }, { 1, "audience2", 2, 2, 55 }, { 1, "audience3", 2, 3, 56 },
			{ 1, "audience4", 2, 4, 57 }, { 1, "audience5", 2, 5, 58 }, { 1, "audience6", 2, 6, 59 }, { 1, "audience7", 2, 7, 60 },
			{ 1, "randomLike0", 3, 0, "Usual tastes" }, { 1, "randomLike1", 3, 1, "Shuffled tastes" }, { 1, "randomLike2", 3, 2, "Random tastes" },
			{ 1, "randomBlocks0", 4, 0, "Usual block audiences" }, { 1, "randomBlocks1", 4, 1, "Audiences follow the top genre" },
			{ 2, "penalty0", 7, 0, "No ad penalties" }, { 2, "upgrades0", 8, 0, "Upgrades at half price" },
			{ 3, "AIdif0", 9, 0, "Easy" }, { 3, "AIdif1", 9, 1, "Normal" }, { 3, "AIdif2", 9, 2, "Hard" }, { 3, "aicatch0", 5, 0, "Rivals catch up on antennas" },
			{ 3, "freshness0", 6, 0, "Always fresh" }, { 3, "freshness1", 6, 1, "Freshness returns fast" }, { 3, "freshness2", 6, 2, "Freshness returns normally" }, { 3, "freshness3", 6, 3, "Freshness returns slowly" },
			{ 3, "moviespecial0", 10, 0, "Special movies from the start" },
		};
		for (int i = 0; i < boxes.GetLength(0); i++) {
			MenuCheckbox box = Part<MenuCheckbox>(Child(custom, "Group" + boxes[i, 0]), (string)boxes[i, 1] + ":SC", "labelTxt:T");
			box.numGroup = (int)boxes[i, 2];
			box.numOption = (int)boxes[i, 3];
			Label(box.gameObject, "labelTxt", boxes[i, 4]);
		}
		// Value selectors: group, selector, MenuSelectArrow type.
		object[,] selectors = { { 0, "victory1Select", 0 }, { 0, "victory2Select", 1 }, { 1, "bansSelect", 2 }, { 2, "inimoneySelect", 3 } };
		for (int i = 0; i < selectors.GetLength(0); i++) {
			GameObject sel = Kid(Child(custom, "Group" + selectors[i, 0]), (string)selectors[i, 1]);
			Kid(sel, "numTxt:T");
			MenuSelectArrow next = Part<MenuSelectArrow>(sel, "arrowNext:SC");
			next.type = (int)selectors[i, 2];
			next.value = 1;
			MenuSelectArrow prev = Part<MenuSelectArrow>(sel, "arrowPrev:SC");
			prev.type = (int)selectors[i, 2];
			prev.value = -1;
		}

		// Mods (never shown on the tablet build, but bound in Awake and Start).
		GameObject mods = Obj("MenuMods", m);
		for (int i = 0; i < 4; i++)
			Part<ModCategoryBot>(mods, "ModCategory" + i + ":SC", "Text:T").category = i;
		Kid(mods, "Bg:S");
		GameObject installed = Obj("MenuModsInstalled", mods);
		Kids(installed, "ModList ModScript:S ModTitle:T ModDescription:T ModImage:S");
		ProdBotDirection up = Part<ProdBotDirection>(installed, "BotUp:SC");
		up.type = 2;
		up.direction = 1;
		ProdBotDirection down = Part<ProdBotDirection>(installed, "BotDown:SC");
		down.type = 2;
		Part<ModRefreshBot>(installed, "Refresh:C", ButtonKids);
		Part<ModEnableButton>(installed, "EnableBot:C", ButtonKids);
		Part<ModEnableButton>(installed, "DisableBot:C", ButtonKids);
		Part<ModUrlBot>(installed, "SteamLink:C", ButtonKids);
		Kid(mods, "MenuModsAvailable");
		GameObject form = Obj("MenuModsForm", mods);
		Kids(form, "Bg:S Canvas/InputTitle Canvas/InputDescription Canvas/InputFolder Canvas/InputImage ModUploadFolderBot:SM ModUploadImageBot:SM ModUploadProgress:T");
		foreach (Transform t in Child(form, "Canvas").transform)
			Add<InputField>(t.gameObject);
		for (int i = 0; i < 5; i++)
			Part<ModCheckbox>(form, "tag" + i + ":SC", "labelTxt:T");
		Part<ModSubmitButton>(form, "Submit:C", ButtonKids);
		Part<ModSubmitEditButton>(form, "SubmitEdit:C", ButtonKids);
		GameObject edit = Obj("MenuModsEdit", mods);
		Kids(edit, "ModSubheader:T Canvas/DropdownEdit");
		Add<Dropdown>(Child(Child(edit, "Canvas"), "DropdownEdit"));
		GameObject upload = Obj("MenuModsUpload", mods);
		Part<BotSteamWorkshopForum>(upload, "Forum:C", ButtonKids);

		Menu menu = Add<Menu>(m);
		menu.modPrefab = Prefab("ModItemPrefab", "SC", "itemIcon:S itemBg:S itemTxt:T itemTxtType:T itemTxtTags:T itemFoot:S itemPioUp:SC itemPioDown:SC itemEnabled:SCM");
		Add<ModItemPrefab>(menu.modPrefab);
		Add<ModPriorityBot>(Child(menu.modPrefab, "itemPioUp")).direction = true;
		Add<ModPriorityBot>(Child(menu.modPrefab, "itemPioDown")).direction = false;
		Add<ModEnableButton>(Child(menu.modPrefab, "itemEnabled"));
		return menu;
	}

	// ---------------------------------------------------------------- HUD

	static GameObject BuildLayout()
	{
		// Layout: the HUD. Its TextMesh fields (txtMoney, txtDay, ...) are filled as children named
		// after them; the ItemMouseOver fields are set here (there are many ItemMouseOver).
		GameObject lay = Obj("Layout");
		Kids(lay, "main:S main1024:S sofa:S");
		GameObject tv = Kid(lay, "tvPicture:S");
		Kids(tv, "tvPictureMask:S tvSonidoIcon:S tvPictureIcon:S tvPictureBgIcon:S");
		Add<TVPicture>(tv);
		string[] remote = { "tvSound", "tvNext", "tvPrev" };
		for (int i = 0; i < 3; i++)
			Add<TvControl>(Kid(tv, remote[i] + ":SC")).type = i;
		Add<TvADTipMask>(Kid(tv, "tvmask:CM"));
		Add<OptionsButton>(Kid(lay, "Options:SC"));
		for (int i = 1; i <= 3; i++)
			Add<TimeButton>(Kid(lay, "Time" + i + ":SC")).speed = i;
		for (int i = 1; i <= 4; i++)
			Part<InterfaceButton>(lay, "Interface" + i + ":SC", "Text:T Blink:S").index = i - 1;
		Layout la = Add<Layout>(lay);
		la.tFameMO = Kid(lay, "tFameMO:SCM").GetComponent<ItemMouseOver>();
		la.tStatsFame = Kid(lay, "tStatsFame:SCM").GetComponent<ItemMouseOver>();
		la.audienceTipIMO = Kid(lay, "audienceTip:SCM").GetComponent<ItemMouseOver>();
		la.audienceTipTopIMO = Kid(lay, "audienceTipTop:SCM").GetComponent<ItemMouseOver>();

		GameObject top = Obj("LayoutTop");
		Kids(top, "txtAudience:T txtDay:T txtMoney:T");
		for (int i = 1; i <= 3; i++)
			Add<TimeButton>(Kid(top, "Time" + i + ":SC")).speed = i;
		Add<LayoutTop>(top);
		return lay;
	}

	// ---------------------------------------------------------------- prefabs

	static GameObject parrillaItemPrefab, moviePrefab, adPrefab, fidelityPrefab, upgradePrefab, actorPrefab, workerPrefab, emailPrefab, antenaPrefab;

	static void BuildPrefabs()
	{
		// One grid item prefab carries the four item scripts; each list destroys the three it
		// does not use.
		parrillaItemPrefab = Prefab("ParrillaItemPrefab", "SC", "itemIcon:S itemBlock:S itemBgIcon:S itemPirate:S itemAward:S itemTxt:T itemTxtType:T itemFoot:S itemFreshness:S itemBg:S");
		Add<ParrillaFilmItem>(parrillaItemPrefab);
		Add<ParrillaAdItem>(parrillaItemPrefab);
		Add<ParrillaMarketingItem>(parrillaItemPrefab);
		Add<ParrillaFidelityItem>(parrillaItemPrefab);

		moviePrefab = Prefab("MovieItemPrefab", "SC", "itemIcon:S itemBlock:S itemBg:S itemBgIcon:S itemPirate:S itemAward:S itemTxt:T itemTxtType:T itemTxtPrice:T itemFoot:S itemFreshness:S itemPrice:S");
		Add<MovieItemPrefab>(moviePrefab);
		adPrefab = Prefab("AdItemPrefab", "SC", "itemIcon:S itemBlock:S itemBg:S itemBgIcon:S itemTxt:T itemTxtType:T itemTxtPrice:T itemFoot:S itemFreshness:S");
		Add<AdItemPrefab>(adPrefab);
		fidelityPrefab = Prefab("FidelityItemPrefab", "SC", "itemIcon:S itemBlock:S itemBg:S itemBgIcon:S itemTxt:T itemTxtPrice:T itemFoot:S itemPrice:S");
		Add<FidelityItemPrefab>(fidelityPrefab);
		upgradePrefab = Prefab("UpgradeItemPrefab", "SCM", "itemIcon:S itemBg:S itemBgIcon:S itemTxt:T itemTxtType:T itemTxtPrice:T itemFoot:S");
		Add<UpgradeItemPrefab>(upgradePrefab);

		actorPrefab = ActorCard(Prefab("ActorItemPrefab", "SCM", "")).gameObject;
		workerPrefab = WorkerCard(Prefab("WorkerItemPrefab", "SCM", "")).gameObject;

		emailPrefab = Prefab("EmailItemPrefab", "SCM", "emailSender:T emailSubject:T emailBg:S emailDelete:SCM");
		Add<TelephoneDelete>(Child(emailPrefab, "emailDelete"));
		Add<EmailItem>(emailPrefab);
		antenaPrefab = Prefab("AntenaButtonPrefab", "SC", "");
		Add<AntenaButton>(antenaPrefab);
	}

	/// <summary>
	/// A worker card: texts and sprites, and the picture as the one child without a renderer.
	/// </summary>
	static WorkerItem WorkerCard(GameObject card)
	{
		Kids(card, CardKids);
		Part<WorkerPicture>(card, "Picture", WorkerPictureKids);
		return Add<WorkerItem>(card);
	}

	static ActorItem ActorCard(GameObject card)
	{
		Kids(card, CardKids + " Photo:S");
		Part<ActorPicture>(card, "Picture", ActorPictureKids);
		return Add<ActorItem>(card);
	}

	static void ScriptButtons(GameObject screen)
	{
		for (int i = 1; i <= 5; i++)
			Add<ScriptDelete>(Child(Part<ScriptActorButton>(screen, "ScriptButtons/ButtonScript" + i + ":CM", ScriptButtonKids).gameObject, "Delete"));
	}

	/// <summary>Places a screen's film or ad lists so that a page of rows (ten) falls inside the band they show in.</summary>
	static void Lists(GameObject screen, params string[] names)
	{
		foreach (string name in names)
			Place(Child(screen, name), 0, 180);
	}

	/// <summary>The scroll buttons MoviesBot gives the grid, the film screen and the awards film list.</summary>
	static void MoviesBots(GameObject screen, string group)
	{
		Add<MoviesBot>(Kid(screen, group + "BotUp:SC")).isUp = true;
		Add<MoviesBot>(Kid(screen, group + "BotDown:SC")).isUp = false;
	}

	static void SortButtons(GameObject parent, string group, int from, int to, int firstCategory)
	{
		for (int i = from; i <= to; i++)
			Part<parrrillaSort>(parent, group + "/SortButton" + i + ":C", "tSort:T Bg:S").category = firstCategory + i - from;
	}

	// ---------------------------------------------------------------- screens, tips, dialogs

	static GameObject BuildFloating(GeneralConfig gc)
	{
		BuildPrefabs();
		GameObject lf = Obj("LayoutFloating");

		BuildParrilla(lf, gc);

		GameObject sm = Obj("ScreenMovies", lf, "S");
		Kids(sm, "TxtSellQ:T TxtSortBuy:T BgPirate:S BgPlain:S BgLeft:S BgRight:S TxtBuy:T TxtBuyPirate1:T TxtBuyPirate2:T MoviesExit:SCM Movies4Buy Movies4Sell Movies4BuyPirate Movies4BuyXXX");
		Lists(sm, "Movies4Buy", "Movies4Sell", "Movies4BuyPirate", "Movies4BuyXXX");
		MoviesBots(sm, "");
		Part<MoviesReroll>(sm, "MoviesReroll:C", ButtonKids);
		SortButtons(sm, "MoviesBuySort", 0, 3, 1);
		SortButtons(sm, "MoviesSellSort", 4, 7, 5);
		ScreenMovies movies = Add<ScreenMovies>(sm);
		movies.arrXXX = new int[0]; // a serialized array: empty, not null, in the scene
		movies.thePrefab = moviePrefab;

		GameObject sa = Obj("ScreenAds", lf, "S");
		Kids(sa, "TxtSellQ:T BgLeft:S BgRight:S AdsExit:SCM Ads4Buy Ads4Sell");
		Lists(sa, "Ads4Buy", "Ads4Sell");
		Part<AdsReroll>(sa, "AdsReroll:C", ButtonKids);
		SortButtons(sa, "AdsBuySort", 0, 3, 1);
		SortButtons(sa, "AdsSellSort", 4, 7, 5);
		ScreenAds ads = Add<ScreenAds>(sa);
		ads.thePrefab = adPrefab;

		GameObject sn = Obj("ScreenNews", lf, "S");
		Kids(sn, "BgLeft:S BgRight:S NewsExit:SCM Fidelitys4Buy Fidelitys4Sell");
		ScreenNews news = Add<ScreenNews>(sn);
		news.thePrefab = fidelityPrefab;

		// Workers: the hire list is ten cards placed in the scene.
		GameObject sw = Obj("ScreenWorkers", lf, "S");
		Kid(sw, "WorkersExit:SCM");
		GameObject hire = Obj("WorkersHire", sw);
		for (int i = 0; i < 10; i++)
			WorkerCard(Obj("worker_" + i, hire, "SCM"));
		ScreenWorkers workers = Add<ScreenWorkers>(sw);
		workers.thePrefab = workerPrefab;

		GameObject sww = Obj("ScreenWorkerWorking", lf, "S");
		Kids(sww, "WorkerWorkingExit:SCM Actions:T Worker");
		Part<Help>(sww, "Help:T", "Bg:S Text:T");
		// WorkerAction tests the mouse against its own box, so the options sit in two columns
		// apart from everything else on the screen (the script lists on the right, the exit and
		// Dismiss in the corners, ScreenScript's buttons below).
		for (int i = 1; i <= 6; i++)
			Place(Part<WorkerAction>(sww, "Op" + i + ":CM", "Bg:S Text:T Icon:S").gameObject, i % 2 == 1 ? -300 : -150, 150 - 120 * ((i - 1) / 2));
		Place(Child(sww, "WorkerWorkingExit"), 300, 250);
		Place(Part<WorkerDismiss>(sww, "Dismiss:SC", "Text:T").gameObject, 300, -250);
		GameObject wscript = Place(Obj("ScreenWorkerScript", sww), 250, 0);
		for (int g = 0; g < gc.MaxGenres; g++)
			Part<ScreenWorkingScriptButton>(wscript, "Cat" + g + ":C", "Text:T Icon:S").category = g;
		GameObject sequel = Place(Obj("ScreenWorkerScriptPreSequel", sww), 250, 0);
		GameObject library = Obj("Library", sequel);
		ProdBotDirection lup = Part<ProdBotDirection>(library, "BotUp:SC");
		lup.type = 1;
		lup.direction = 1;
		Part<ProdBotDirection>(library, "BotDown:SC").type = 1;
		Kid(sww, "ScriptButtons/ScriptsOwned:T");
		Place(Child(sww, "ScriptButtons"), 250, 0);
		ScriptButtons(sww);
		WorkerCard(Obj("worker_0", sww, "SCM"));
		ScreenWorkerWorking workerWorking = Add<ScreenWorkerWorking>(sww);
		workerWorking.thePrefab = workerPrefab;
		workerWorking.theMoviePrefab = moviePrefab;
		workerWorking.moviesLibrary = Kid(library, "moviesLibrary");
		Label(sww, "Dismiss/Text", "Dismiss");

		GameObject se = Obj("ScreenEmail", lf, "S");
		Kids(se, "Sender:T Date:T Body:T Answer:T Quest:T QuestReward:T EmailExit:SCM PortraitImage:S PortraitBg:S Delete:SC");
		Kids(se, "Production/Prod1:T Production/Prod1Score:T Production/Prod2:T Production/Prod2Score:T Production/Prod3:T Production/Rating:T Production/Bloc:S");
		Kids(se, "Bots/BotYesTxt:T Bots/BotYes:SC Bots/BotNoTxt:T Bots/BotNo:SC Bots/Bg:S");
		Label(se, "Bots/BotYesTxt", 151);
		Label(se, "Bots/BotNoTxt", 152);
		Kids(se, "BotsAwards/BotAwardsTxt:T BotsAwards/BotAwards:SC BotsAwards/Bg:S");
		Kids(se, "BotsEvent/BotOp1:SC BotsEvent/BotOp2:SC BotsEvent/BotOp3:SC BotsEvent/Bg:S");
		ScreenEmail email = Add<ScreenEmail>(se);
		string[] emailBots = { "Bots/BotNo", "Bots/BotYes", "BotsEvent/BotOp1", "BotsEvent/BotOp2", "BotsEvent/BotOp3", "BotsAwards/BotAwards", "Delete" };
		for (int i = 0; i < emailBots.Length; i++)
			Add<EmailButton>(se.transform.Find(emailBots[i]).gameObject).action = i;
		email.thePrefab = workerPrefab;
		email.theActorPrefab = actorPrefab;

		GameObject snp = Obj("ScreenNewspaper", lf, "S");
		Kids(snp, "newsHeadline:T newsBody:T numText:T newsBg:S weatherToday:SM weatherTomorrow:SM audienceText:T audienceBg:S newsTipBody:T NewspaperExit:SCM");
		Add<ScreenNewspaper>(snp);

		GameObject ss = Obj("ScreenScript", lf, "S");
		Kids(ss, "Canvas/InputField/Placeholder Canvas/InputBody Title:T Author:T Body:T Quality:T QualityImg:S OnlyEnglish:S ScreenScriptExit:SCM");
		Add<CanvasScaler>(Child(ss, "Canvas"));
		Add<InputField>(Child(Child(ss, "Canvas"), "InputField"));
		Add<InputFunctions>(Child(Child(ss, "Canvas"), "InputField"));
		Add<InputField>(Child(Child(ss, "Canvas"), "InputBody"));
		Add<InputFunctions>(Child(Child(ss, "Canvas"), "InputBody"));
		Add<Text>(Child(Child(Child(ss, "Canvas"), "InputField"), "Placeholder"));
		Add<ScriptButton>(Place(Kid(ss, "DismissBot:C"), -100, -250)).saveScript = false;
		Kid(ss, "DismissBot/Text:T");
		Add<ScriptButton>(Place(Kid(ss, "AcceptBot:C"), 100, -250)).saveScript = true;
		Kid(ss, "AcceptBot/Text:T");
		Add<ScreenScript>(ss);
		// After ScreenScript, whose Awake tells the buttons from the texts by their renderers.
		Overlay(Add<ItemMouseOver>(Child(ss, "DismissBot")));
		Overlay(Add<ItemMouseOver>(Child(ss, "AcceptBot")));
		Label(ss, "AcceptBot/Text", "Accept");
		Label(ss, "DismissBot/Text", "Discard");

		GameObject sac = Obj("ScreenActors", lf, "S");
		Kids(sac, "WindowArrowsLeft:S Available:S Amount:T Main:T Secondary:T SequelExplain:T ActorsExit:SCM AcceptBot/Text:T ActorsHire");
		Add<ActorPayButton>(Child(sac, "AcceptBot"));
		foreach (string role in new[] { "Main", "Secondary" }) {
			GameObject portrait = Kid(sac, "Portraits/" + role);
			Part<ActorPicture>(portrait, "Actor", ActorPictureKids);
			ActorCard(Obj("Bg", portrait, "SCM"));
			Add<RemoveActorButton>(Kid(portrait, "Remove:SCM")).num = role == "Main" ? 1 : 2;
		}
		Part<ActorsRestoreButton>(sac, "RestoreBot:C", ButtonKids);
		ScriptButtons(sac);
		ScreenActors actors = Add<ScreenActors>(sac);
		actors.thePrefab = actorPrefab;

		BuildProduction(lf);

		GameObject sp = Obj("ScreenPremiere", lf, "S");
		Kids(sp, "MovieTit:T MovieGenre:T RatingFinal:T PremiereExit:SCM TxtFeaturing:T TxtActor1:T TxtActor1right:T TxtActor1performance:T TxtActor1performanceRight:T TxtActor2:T TxtActor2right:T TxtActor2performance:T TxtActor2performanceRight:T TxtResource:T TxtResourceRight:T");
		for (int i = 1; i <= 5; i++)
			Part<RatingRow>(sp, "Rating" + i, "Rate:T RateText:T RateTextSub:T");
		Add<ScreenPremiere>(sp);

		GameObject sl = Obj("ScreenLoan", lf, "S");
		Kids(sl, "Message:T Loan1:T Loan2:T Loan3:T LoanExit:SCM");
		for (int i = 1; i <= 3; i++)
			Part<LoanBot>(sl, "Loan" + i + "Bot:SC", "Bg:S Text:T").type = i - 1;
		Add<ScreenLoan>(sl);

		BuildStats(lf, gc);

		GameObject st = Obj("ScreenTech", lf, "S");
		Kids(st, "TxtUpgradesWarning:T TechExit:SCM tUpgrades");
		ScreenTech tech = Add<ScreenTech>(st);
		tech.thePrefab = upgradePrefab;

		GameObject sam = Obj("ScreenAwardsMovies", lf, "S");
		Kids(sam, "TxtDescription:T AwardsMoviesExit:SCM Movies4Sell");
		Lists(sam, "Movies4Sell");
		MoviesBots(sam, "");
		ScreenAwardsMovies awardsMovies = Add<ScreenAwardsMovies>(sam);
		awardsMovies.thePrefab = moviePrefab;

		GameObject saw = Obj("ScreenAwards", lf, "S");
		Kids(saw, "txtTitle:T AwardsExit:SCM " + Seq("AwardsMask{0}:S", 1, 5));
		for (int i = 1; i <= 5; i++) {
			Kids(saw, "Award" + i + "/AwardDescription:T");
			Kids(saw, Seq("AwardWinner" + i + "/AwardW{0}:T", 1, 3));
		}
		Add<ScreenAwards>(saw);

		GameObject sev = Obj("ScreenEvents", lf, "S");
		Kids(sev, "TxtHeadline:T TxtDescription:T TxtBottom:T EventsExit:SCM");
		for (int i = 1; i <= 3; i++)
			Add<EventButton>(Kid(sev, "Reporter" + i + ":C")).reporter = i - 1;
		ScreenEvents events = Add<ScreenEvents>(sev);
		events.thePrefab = workerPrefab;

		GameObject swl = Obj("ScreenWinLose", lf, "S");
		Kids(swl, "TxtResult:T TxtResultSub:T TxtDescription1:T TxtDescription2:T TxtDescription3:T TxtScore:T BgWin:S BgLose:S BgEndless:S Face:S");
		Part<MenuOption>(swl, "BotMenu:TC");
		Part<MenuOption>(swl, "BotEndless:TC");
		Add<ScreenWinLose>(swl);

		GameObject stu = Obj("ScreenTutorial", lf, "S");
		Kids(stu, "TxtType:T TxtDescription1:T TxtDescription2:T TxtDescription3:T TxtFeatured:T TxtNum:T IconFeatured:S IconTutorial:SC Bg:S BgMask:S TutorialExit:SCM");
		Add<TutorialButton>(Child(stu, "IconTutorial"));
		Add<ScreenTutorial>(stu);

		GameObject smt = Obj("ScreenMiniTutorial", lf, "S");
		Kids(smt, "TxtFeatured:T IconFeatured:S Bg:S");
		Add<ScreenMiniTutorial>(smt);

		GameObject san = Obj("ScreenAntenas", lf, "S");
		Kids(san, "Background:SC Popup:S Popup/potencyTxt:T Popup/costTxt:T Popup/audience0:S Popup/audience1:S antenaIcon:S viewersTxt:T availableTxt:T antenaExplainTxt:T BgWindow:S AntenasExit:SCM");
		Add<AntenasMap>(Child(san, "Background"));
		ScreenAntenas antenas = Add<ScreenAntenas>(san);
		antenas.thePrefab = antenaPrefab;

		GameObject shm = Obj("ScreenHelpMovies", lf, "S");
		Kids(shm, "TxtType:T TxtDescription:T Bg:S BgMask:S HelpMoviesExit:SCM");
		Add<ScreenHelpMovies>(shm);

		// Dialogs, map and tips.
		GameObject cf = Obj("Confirm", lf);
		Kids(cf, "ConfirmText:T ConfirmBg:S ConfirmBgText:S");
		Add<ConfirmButton>(Kid(cf, "ConfirmOk:SC")).Status = 1;
		Add<ConfirmButton>(Kid(cf, "ConfirmKo:SC")).Status = 2;
		Add<Confirm>(cf);

		GameObject em = Obj("ElevatorMap", lf, "S");
		Kids(em, "elevatorMark:S elevatorMarkText:T elevatorFloors:T elevatorF0:S elevatorF1:S elevatorF2:S elevatorExit:SCM");
		for (int f = -1; f <= 12; f++)
			Add<elevatorFloor>(Kid(em, "elevatorFloor" + f + ":SC")).floor = f;
		Add<ElevatorMap>(em);

		Part<AdTip>(lf, "AdTip", "TipBg:S TipTitle:T TipDescription:T TipGold:T TipPenalty:T TipBlocks:T TipExpire:T TipAudience:T SprFace:S SprBlocks:S SprExpire:S Poster:S");
		Part<MovieTip>(lf, "MovieTip", "TipBg:S TipTitle:T TipGenre:T TipDescription:T TipRating:T TipTxtRating:T TipBlocks:S SprFreshness:S SprRating:S SprIcon:S TipTxtBlocks:T TipTxtFreshness:T TipTxtFreshnessExpl:T Poster:S");
		Part<MarketingTip>(lf, "MarketingTip", "TipBg:S TipTitle:T TipDescription:T");
		Part<FidelityTip>(lf, "FidelityTip", "TipBg:S TipTitle:T TipDescription:T TipBlocks:T TipExpire:T TipExplain:T SprFace:S SprFaceBg:S SprBlocks:S SprExpire:S");
		ActorTip actorTip = Part<ActorTip>(lf, "ActorTip", "TipBg:S TipTitleBg:S TipTitle:T TipLevelIzq:T TipLevelDer:T TipLevelIzqOver:T TipLevelDerOver:T TipStars:S " + Seq("TipCat{0}:S", 1, 12));
		actorTip.theBg = actorTip.transform.Find("TipBg");
		WorkerTip workerTip = Part<WorkerTip>(lf, "WorkerTip", "TipBg:S TipTitleBg:S TipTitle:T TipLevelIzq:T TipLevelDer:T TipStars:S " + Seq("TipCat{0}:S", 1, 12));
		workerTip.theBg = workerTip.transform.Find("TipBg");
		Part<StatsTip>(lf, "StatsTip", "Bg:S Movie:T Audience:T Rating:T Icon:S IconBg:S Arrow:S");
		Part<TvADTip>(lf, "TvADTip", "Bg:S Movie:T Audience:T Rating:T Icon:S Arrow:S");
		Part<Tip>(lf, "Tip", "TipBg:S TipTxt:T");
		Part<AdDrag>(lf, "AdDrag", DragKids);
		Part<MovieDrag>(lf, "MovieDrag", DragKids);
		Part<FidelityDrag>(lf, "FidelityDrag", DragKids);
		Part<MarketingDrag>(lf, "MarketingDrag", DragKids);
		Part<Bocadillo>(lf, "Bocadillo", BocadilloKids + " objTalk:S");
		Part<BocadilloFloating>(lf, "BocadilloFloating", BocadilloKids + " objTalk:S");
		Part<BocadilloAudience>(lf, "BocadilloAudience", BocadilloKids);
		Part<Emote>(lf, "Emote", "EmoteTxt:T EmoteBg:S");
		Part<GameLog>(lf, "GameLog:C", "Bg:S Text:T");

		GameObject tel = Obj("Telephone", null, "SCM");
		Telephone telephone = Add<Telephone>(tel);
		telephone.status = Kid(tel, "status:S").transform;
		telephone.statusOn = Kid(tel, "statusOn:S").transform;
		telephone.statusText = Kid(tel, "statusText:T").GetComponent<TextMesh>();
		telephone.statusNumText = Kid(tel, "statusNumText:T").GetComponent<TextMesh>();
		telephone.botUp = Kid(tel, "botUp:SCM").transform;
		Add<TelephoneButton>(telephone.botUp.gameObject).isUp = true;
		telephone.botDown = Kid(tel, "botDown:SCM").transform;
		Add<TelephoneButton>(telephone.botDown.gameObject).isUp = false;
		telephone.cloneContainer = Kid(tel, "cloneContainer");
		telephone.thePrefab = emailPrefab;

		GameObject sounds = Obj("Sounds");
		Kids(sounds, "Effects BSO");
		Add<Sounds>(sounds);

		Part<Bomb>(Obj("Bombs"), "Bomb", "Bomba:S Fire:S Left:T Explosion:S");
		return lf;
	}

	static GameObject BuildDayMask()
	{
		GameObject dm = Obj("DayMask", null, "S");
		Kids(dm, "titTxt:T actorTxt:T moveyTxt:T dayTxt:T DayMaskMask:SC");
		Add<DayMask>(dm);
		return dm;
	}

	static Parrilla BuildParrilla(GameObject lf, GeneralConfig gc)
	{
		GameObject pa = Obj("Parrilla", lf, "S");
		Kids(pa, "ParrillaExit:SCM PrimeTime1:S PrimeTime2:S PrimeTime3:S EarlyMorning1:S EarlyMorning2:S LateNight1:S LateNight2:S progress:S BgImage:S");
		Add<MoviesHelpButton>(Kid(pa, "MovieHelp:C"));
		Kids(pa, "BanBox/BanLeft:T MovieHelp/Text:T ParrillaFilmsSort/SortTxt:T ParrillaAdsSort/SortTxt:T");
		Label(pa, "MovieHelp/Text", 18);
		MoviesBots(pa, "BotsDesktop/");
		string[] days = { "ParrillaYesterday", "ParrillaToday", "ParrillaTomorrow" };
		for (int i = 0; i < 3; i++)
			Part<ParrillaButton>(pa, days[i] + ":C", "Bg:S Txt:T").parrillaDay = i;
		string[] cats = { "ParrillaCatMarketing", "ParrillaCatMovies", "ParrillaCatAds" };
		for (int i = 0; i < 3; i++)
			Part<ParrillaButtonCat>(pa, cats[i] + ":C", "Bg:S Txt:T").parrillaType = i + 1;

		// The lists of the player's films, ads and campaigns/loyalty deals.
		// Each list sits where a page of rows (nine) falls inside the band its rows show in.
		ParrillaFilms pf = Add<ParrillaFilms>(Place(Obj("ParrillaFilms", pa, "C"), 0, 260));
		pf.thePrefab = parrillaItemPrefab;
		ParrillaAds pad = Add<ParrillaAds>(Place(Obj("ParrillaAds", pa, "C"), 0, 260));
		pad.thePrefab = parrillaItemPrefab;
		ParrillaMarketings pm = Add<ParrillaMarketings>(Place(Obj("ParrillaMarketings", pa, "C"), 0, 260));
		pm.thePrefab = parrillaItemPrefab;
		pm.thePrefabFidelity = parrillaItemPrefab;
		SortButtons(pa, "ParrillaFilmsSort", 1, 3, 1);
		SortButtons(pa, "ParrillaAdsSort", 1, 3, 1);
		GameObject fs = Child(pa, "ParrillaFilmsSort"), ads = Child(pa, "ParrillaAdsSort");
		pf.Sort1 = Child(fs, "SortButton1").GetComponent<parrrillaSort>();
		pf.Sort2 = Child(fs, "SortButton2").GetComponent<parrrillaSort>();
		pf.Sort3 = Child(fs, "SortButton3").GetComponent<parrrillaSort>();
		pad.Sort1 = Child(ads, "SortButton1").GetComponent<parrrillaSort>();
		pad.Sort2 = Child(ads, "SortButton2").GetComponent<parrrillaSort>();
		pad.Sort3 = Child(ads, "SortButton3").GetComponent<parrrillaSort>();

		// One row per block (Parrilla reads rows 0..TotBlocks).
		GameObject rows = Obj("Parrillas", pa);
		const string itemKids = "parrillaSpr:S parrillaSprHover:S parrillaTxt:T parrillaTxtS:T parrillaNumTxt:T parrillaNumTxtS:T parrillaQuest:SM";
		for (int i = 0; i <= gc.TotBlocks; i++) {
			GameObject row = Obj("Parrilla_" + i, rows);
			Place(row, 0, 270 - 32 * i);
			foreach (string item in new[] { "parrillaMarketing", "parrillaFilm", "parrillaAd" })
				Part<ParrillaItem>(row, item + ":CM", itemKids);
			GameObject aud = Obj("parrillaAudience", row);
			Kid(aud, "bg:S");
			for (int b = 1; b <= 3; b++)
				Part<parrillaAudienceFace>(aud, "bloque" + b + ":SCM", "ban:S fidelity:S");
			Add<ParrillaAudience>(aud);
		}

		Parrilla p = Add<Parrilla>(pa);
		p.PF = pf;
		p.PA = pad;
		p.PM = pm;
		p.parrillaEnabled = true; // as the scene saves it: Start's HideParrilla (before any hero) closes the grid
		return p;
	}

	static ScreenProduction BuildProduction(GameObject lf)
	{
		GameObject sp = Obj("ScreenProduction", lf, "S");
		Kids(sp, "bgmain:S bgwindow:S EstimatedText:T CostText:T Available:S 2ndText:T MovieTit:T MovieGenre:T MovieFeaturing:T ProductionExit:SCM");
		Add<ProdBot>(Kid(sp, "ProdBot1:SC")).category = 1;
		Kid(sp, "ProdBot1/Text:T");
		Add<ProdBot>(Kid(sp, "ProdBot2:SC")).category = 2;
		Kid(sp, "ProdBot2/Text:T");
		for (int i = 1; i <= 6; i++)
			Part<ProductionTypeButton>(sp, "BotType" + i + ":C", "TypeTit:T TypeDesc:T").theType = i;
		for (int i = 1; i <= 11; i++) {
			GameObject cat = Kid(sp, i <= 10 ? "CategoryMovie" + i : "CategoryMovieTot");
			Kids(cat, "Points:T Category:T");
			Add<ProductionCategoryButton>(cat).theCategory = i - 1;
			if (i <= 10) {
				Add<ProductionCategoryAssign>(Kid(cat, "Less:SC")).isMore = false;
				Add<ProductionCategoryAssign>(Kid(cat, "More:SC")).isMore = true;
			}
		}
		Part<ProductionAdvancedButton>(sp, "ContinueBot:C", ButtonKids);
		ScriptButtons(sp);
		Part<ActorPicture>(sp, "MainActor", ActorPictureKids);
		Part<ActorPicture>(sp, "SecondaryActor", ActorPictureKids);
		GameObject adv = Obj("AdvancedOptions", sp);
		Kids(adv, "txtExplainSub:T EstimatedText:T CostText:T txtBeginMovie:T AcceptBot/Bg:S AcceptBot/Text:T AcceptBot/Mask:S");
		Add<ProductionStartButton>(Child(adv, "AcceptBot"));
		for (int i = 0; i < 6; i++)
			Part<ProductionSpecialCheckbox>(adv, "special" + i + ":SCM", "labelTxt:T descriptionTxt:T audience:S").numOption = i;
		GameObject lib = Obj("Library", sp);
		Kids(lib, "txtExplain:T txtScores:T txtScoresScore:T txtTitle:T txtFeaturing:T txtAwards:T iconActor:S iconAward:S CopyBot/Bg:S CopyBot/Fit:T");
		Add<ProductionCopyValuesButton>(Child(lib, "CopyBot"));
		ProdBotDirection up = Part<ProdBotDirection>(lib, "BotUp:SCM");
		up.type = 0;
		up.direction = 1;
		Part<ProdBotDirection>(lib, "BotDown:SCM").type = 0;
		Kids(sp, "NotAvailable/txtWarning:T NotAvailable/Bg:S");
		Label(sp, "ContinueBot/Text", 326);
		for (int i = 1; i <= 10; i++)
			Label(sp, "CategoryMovie" + i + "/Category", 122 + i);
		ScreenProduction s = Add<ScreenProduction>(sp);
		s.thePrefab = moviePrefab;
		s.moviesLibrary = Kid(sp, "moviesLibrary");
		return s;
	}

	static ScreenStats BuildStats(GameObject lf, GeneralConfig gc)
	{
		GameObject ss = Obj("ScreenStats", lf, "S");
		Kid(ss, "StatsExit:SCM");
		for (int i = 1; i <= 3; i++)
			Part<StatsBot>(ss, "StatsBot" + i + ":SC", "Text:T").category = i;
		GameObject au = Obj("Audiences", ss);
		Kids(au, "Bg:S Hours:T HoursS:T AudienceLimit1:T AudienceLimit2:T AudienceLimit3:T AudienceLimit4:T CharGains:T BestMovie:T BestChar:T BestBonus:T Weather:SM WeatherTxt:T AwardsTxt:T AwardsIcon:S");
		for (int b = 0; b < gc.TotBlocks; b++) {
			GameObject bar = Obj("Audience" + b, au);
			for (int k = 0; k < 3; k++)
				Add<StatsBar>(Kid(bar, "Bar" + k + ":SCM"));
			Kids(bar, "FameBg:SM FameArrow:S Population0:SM Population1:SM Population2:SM");
			Add<ScreenStatsBar>(bar);
		}
		GameObject fan = Obj("Fan", ss);
		Kid(fan, "Bg:S");
		for (int g = 0; g < gc.MaxGenres; g++)
			Part<ScreenStatsFanBar>(fan, "Fan" + g, "Bar0:SM Bar1:SM Bar2:SM PopulationTxt:T Population:S PopulationDelete:S");
		Kids(fan, Seq("IconLH{0}", 1, 4));
		Kids(ss, "Economy/Bg:S Economy/Concepts:T Economy/MoneyIncome:T Economy/MoneyOutcome:T Economy/MoneyIncomeBalance:T Economy/MoneyOutcomeBalance:T Economy/Balance:T Days/Day:T");
		Label(ss, "Economy/Concepts", "Movies\nNew movie lists\nSalaries\nHiring and dismissals\nStaff jobs\nAds\nNew ad lists\nProductions\nProduction events\nActors\nAwards\nLive events\nUpgrades and antennas\nMissions and gifts\nFines\nLoans\nLoyalty deals");
		Add<StatsDayButton>(Kid(ss, "Days/DayI:SC")).isIzq = true;
		Add<StatsDayButton>(Kid(ss, "Days/DayD:SC")).isIzq = false;
		return Add<ScreenStats>(ss);
	}

	// ---------------------------------------------------------------- the building

	static GameObject At(GameObject parent, string spec, float x, int floor)
	{
		return Place(Kid(parent, spec), x, FloorY(floor));
	}

	/// <summary>
	/// A WorkerPicture holder ("Working") under a desk. A desk's picture starts switched off (it
	/// shows once a worker sits there; WorkerPicture.Remove relies on that), the news desks' are on.
	/// </summary>
	static void Working(GameObject desk, bool active)
	{
		Part<WorkerPicture>(desk, "Working", WorkerPictureKids).gameObject.SetActive(active);
	}

	static void BuildWorld()
	{
		// Elements: the backgrounds MainClass moves with the camera.
		GameObject elements = Obj("Elements");
		Kids(elements, "backgroundNight:S backgroundDay:S backgroundBlack:S background/clouds");

		// Each player owns floors 1-3 (+4 per player): schedule computer, stats board and news desk
		// on the first, four worker desks on the second, director and actors on the third. The
		// shared floors: -1 films, 0 street, 4 tech and antennas, 8 ads, 12 loans. The x of each
		// spot is where IA sends the rivals (destineNPCpositions), less the approach offset
		// MouseMove2D adds.
		GameObject items = Obj("Items");
		float[] deskX = { -235, -83, 89, 233 };
		for (int p = 0; p < 3; p++) {
			int f = 4 * p;
			At(null, "Computer_" + p + ":SCM", 150, f + 1).GetComponent<ItemMouseOver>().owner = p;
			At(null, "Corcho_" + p + ":SCM", 250, f + 1).GetComponent<ItemMouseOver>().owner = p;
			GameObject news = At(items, "News/News_" + p + ":SCM", -200, f + 1);
			news.GetComponent<ItemMouseOver>().owner = p;
			Working(news, true);
			Security sec = Add<Security>(At(items, "Security/Security_" + p + ":S", -300, f + 1));
			sec.floor = f + 1;
			sec.owner = p;

			GameObject desks = Obj("Workers_" + p);
			for (int y = 0; y < 4; y++) {
				GameObject desk = Place(Obj("Worker_" + y, desks, "SCM"), deskX[y], FloorY(f + 2));
				desk.GetComponent<ItemMouseOver>().owner = p;
				WorkerScript ws = Add<WorkerScript>(desk);
				ws.owner = p;
				ws.index = y;
				ws.floor = f + 2;
				Working(desk, false);
			}

			GameObject director = At(items, "Director/Director_" + p + ":SCM", -120, f + 3);
			director.GetComponent<ItemMouseOver>().owner = p;
			Kids(director, "skillDone:S skillBar/bar:S skillTime:T productionEmail:S productionTable:S");
			Add<DirectorPicture>(director);
			At(items, "Actor/Actor_" + p + ":SCM", 120, f + 3).GetComponent<ItemMouseOver>().owner = p;
			At(items, "Croma/Croma_" + p + ":S", 200, f + 3);
			At(items, "ProductionTable/ProductionTable_" + p + ":S", 0, f + 3);
			At(items, "Studio/Studio_" + p + ":S", -200, f + 3);
		}

		GameObject npcs = Kid(items, "NPCs");
		Add<Portero>(At(npcs, "NPC_portero:SCM", -280, 0));
		Add<NPC_Events>(At(npcs, "NPC_events:SCM", 100, 0));
		Add<NPC_Awards>(At(npcs, "NPC_awards:SCM", 200, 0));
		Add<Pirata>(At(npcs, "NPC_pirata:SCM", 400, 0));
		At(npcs, "NPC_films:SCM", 260, -1);
		Add<NPC_Doc>(At(npcs, "NPC_tech:SCM", -108, 4));
		Add<Cortocircuito>(At(npcs, "NPC_antenas:SCM", 150, 4));
		At(npcs, "NPC_ads:SCM", 202, 8);
		NPC_Sloth sloth = Add<NPC_Sloth>(At(npcs, "NPC_sloth:SCMA", 0, -2));
		sloth.NPCFloor = -2;
		Add<Vincent>(At(items, "Vincent:SCM", 150, 12)).floor = 12;
		At(items, "Maletin:SCM", 250, 12);

		// The cave (tablet builds switch it off) and the bookcase with its stairs.
		Obj("caverna");
		Obj("cavernaCoverBottom", null, "S");
		Obj("cavernaOff", null, "S");
		GameObject lib = At(null, "LibreriaCueva:SCA", 300, -1);
		Kid(lib, "Escalera:SC");
		Add<LibreriaCueva>(lib);
	}
}
