/*
 * Exercises the game's system features through the main menu and files under DataDir: save files,
 * autosaves, the language option, add-on folders merged into the data tables, the bundled data and
 * the elevator. Helpers find shown menu options by their action, run frames until a condition
 * holds, and write files straight to disk to fake corrupted saves or mod data. Saving and
 * quitting, applying a language and RestartGame reload the scene and replace MainClass, so
 * AfterRestart must run before Ma is used again. Tests that call neither Play nor NewGame act from
 * the main menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Save and load, autosaves, options, mods, the bundled data and the elevator.
/// </summary>
public class SystemTests : GameTest
{
	/// <summary>
	/// Saves live in the FolderSaveGame folder under the test data directory.
	/// </summary>
	string SaveDir { get { return Path.Combine(DataDir, Ma.Gc.FolderSaveGame); } }

	/// <summary>Clicks the shown main-menu entry that carries this action (MenuOption.OnMouseUp).</summary>
	void ClickOption(string action)
	{
		// Only entries active in the hierarchy count, so the option must be on the shown screen;
		// First throws InvalidOperationException otherwise.
		MenuOption op = GameObject.Find("Menu/MenuButtons").GetComponentsInChildren<MenuOption>()
			.First(o => o.gameObject.activeInHierarchy && o.action == action);
		EngineHost.Click(op.gameObject);
	}

	string OptionText(string action)
	{
		MenuOption op = GameObject.Find("Menu/MenuButtons").GetComponentsInChildren<MenuOption>()
			.First(o => o.gameObject.activeInHierarchy && o.action == action);
		// Reads the label of the shown option, such as the language name on changeLang.
		return op.GetComponent<TextMesh>().text;
	}

	/// <summary>The scene was reloaded (restart): the test follows the new MainClass.</summary>
	void AfterRestart()
	{
		// The old instance is kept to detect the replacement. The helper waits up to 5 s, then one
		// more second, before binding Ma to the new _Main component.
		MainClass old = Ma;
		Assert.True(RunUntil(() => GameObject.Find("_Main").GetComponent<MainClass>() != old, 5f));
		EngineHost.RunSeconds(1f);
		Ma = GameObject.Find("_Main").GetComponent<MainClass>();
	}

	/// <summary>The hero's films and ads in the three days of the grid.</summary>
	string Grid()
	{
		// dayBlock is indexed by day, player and block, and only the hero's plane is read.
		Block[,,] b = Ma.Au.dayBlock;
		string s = string.Empty;
		for (int d = 0; d < b.GetLength(0); d++)
			for (int k = 0; k < b.GetLength(2); k++)
				s += b[d, Hero.pInt, k].bMovie + "/" + b[d, Hero.pInt, k].bAd + " ";
		// Each block adds "movie/ad ", so two grids compare as plain strings.
		return s;
	}

	void Garbage(string path)
	{
		// The directory is created first so the write works on a fresh data directory; the sixteen
		// bytes are not a save.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
	}

	/// <summary>Runs frames until cond holds or the game time runs out.</summary>
	bool RunUntil(Func<bool> cond, float seconds)
	{
		// At a frame time of 0.02 s, 5 s allow up to 250 frames; cond is checked once more after
		// time runs out, so a change in the last frame counts.
		for (float t = 0; t < seconds; t += EngineHost.FrameTime) {
			if (cond()) return true;
			EngineHost.Frame();
		}
		return cond();
	}

	/// <summary>A child of row i of the installed-mods list.</summary>
	GameObject ModRow(int i, string child)
	{
		return GameObject.Find("Menu/MenuMods/MenuModsInstalled/ModList/mod_x_" + i + "/" + child);
	}

	/// <summary>
	/// Each data tag keeps its content in a value attribute.
	/// </summary>
	static void SetValue(XmlElement movie, string tag, string value)
	{
		((XmlElement)movie[tag]).SetAttribute("value", value);
	}

	string[] ModNames()
	{
		// Names come in the list's current order, which the tests read as priority order.
		return Ma.Gc.InstalledMods.Select(m => m.mName).ToArray();
	}

	/// <summary>A new game with the tutorial off (its screens pause the clock and block the hero).</summary>
	void Play()
	{
		NewGameWithoutTutorial();
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void SaveAndQuitThenContinueRestoresTheGame()
	{
		Play();
		// The first catalogue film the hero can afford is bought; buyMovie returns 0 on success.
		int film = Ma.S_Movies.arrMovies.First(m => Ma.Gc.Movies[m].mCost <= Hero.pMoney);
		Assert.Equal(0, Ma.Mo.buyMovie(Hero.pInt, film));
		int day = Ma.Gt.tDay, money = Hero.pMoney;
		List<int> films = new List<int>(Hero.pMovies);
		// The film is placed in block 10 of day 1 of the hero's grid, and the grid snapshot is
		// taken after.
		Ma.Au.setBlock(1, Hero.pInt, 10, -1, film, -1);
		Assert.Equal(film, Ma.Au.dayBlock[1, Hero.pInt, 10].bMovie);
		string grid = Grid();
		// The clock is set before saving, and only the hour is checked after loading.
		Ma.Gt.tHours = 9;
		Ma.Gt.tMinutes = 16;

		// savequit writes saveGame-0.etv and reloads the scene to the menu.
		Ma.menu.DoAction("savequit");
		Assert.True(File.Exists(Path.Combine(SaveDir, "saveGame-0.etv")));
		AfterRestart();
		Assert.True(Ma.IsMenu);
		Assert.False(Ma.IsPlaying);

		ClickOption("resumeload");
		EngineHost.RunSeconds(3f);
		Assert.True(Ma.IsPlaying);
		Assert.Equal(day, Ma.Gt.tDay);
		Assert.Equal(9, Ma.Gt.tHours);
		Assert.Equal(money, Hero.pMoney);
		Assert.Equal(films, Hero.pMovies);
		Assert.Equal(grid, Grid());
		Assert.Equal(film, Ma.Au.dayBlock[1, Hero.pInt, 10].bMovie);
		NoErrors();
	}

	[Fact]
	public void ANewDayAutosavesAndKeepsTheFiveNewest()
	{
		Play();
		// Six older autosaves, oldest first.
		for (int i = 0; i < 6; i++) {
			string f = Path.Combine(SaveDir, "saveGame-autoDay" + (90 + i) + ".etv");
			File.WriteAllBytes(f, new byte[] { 0 });
			File.SetLastWriteTime(f, DateTime.Now.AddDays(-10 + i));
		}
		// What the clock calls at THoursMax: the day mask, the day's end, then Gametime.NextDay.
		Ma.NextDay();
		EngineHost.RunSeconds(3f);
		Assert.Equal(2, Ma.Gt.tDay);
		// Eight auto files compete (the six fakes plus autoDay1 and autoDay2), so keeping five
		// drops the three oldest fakes; the test checks 90 and 91.
		string[] autos = Directory.GetFiles(SaveDir, "saveGame-auto*.etv").Select(Path.GetFileName).ToArray();
		Assert.Equal(5, autos.Length);
		Assert.Contains("saveGame-autoDay2.etv", autos);
		Assert.Contains("saveGame-autoDay1.etv", autos);
		Assert.DoesNotContain("saveGame-autoDay90.etv", autos);
		Assert.DoesNotContain("saveGame-autoDay91.etv", autos);
		NoErrors();
	}

	[Fact]
	public void TheOnScreenEscapeClosesATutorialThenOpensTheInGameMenu()
	{
		NewGame();
		// NewGame keeps the tutorial, and after three seconds its screen is up.
		EngineHost.RunSeconds(3f);
		Assert.True(Ma.IsTutorialScreen);
		GameObject escape = GameObject.Find("Layout/Options");
		// The same button acts twice: the first press only closes the tutorial, the second opens
		// the menu.
		EngineHost.Click(escape);
		Assert.False(Ma.IsTutorialScreen);
		Assert.False(Ma.IsMenu);
		EngineHost.Click(escape);
		Assert.True(Ma.IsMenu);
		NoErrors();
	}

	[Fact]
	public void TheRemoteSwitchesTheTvChannelBothWays()
	{
		Play();
		int channel = Ma.TvPicture.playerAct;
		EngineHost.Click(GameObject.Find("Layout/tvPicture/tvNext"));
		// Channels cycle over three: from channel 2, next gives 0, and two steps back give 1,
		// which is (2 + 2) % 3.
		Assert.Equal((channel + 1) % 3, Ma.TvPicture.playerAct);
		EngineHost.Click(GameObject.Find("Layout/tvPicture/tvPrev"));
		EngineHost.Click(GameObject.Find("Layout/tvPicture/tvPrev"));
		Assert.Equal((channel + 2) % 3, Ma.TvPicture.playerAct);
		NoErrors();
	}

	[Fact]
	public void ACorruptedSaveOffersToDeleteIt()
	{
		string save = Path.Combine(SaveDir, "saveGame-0.etv");
		// With no game started, a file that is not a save is placed at the regular save path.
		Garbage(save);
		// Back from the options the main menu is redrawn, now with Continue.
		ClickOption("options");
		ClickOption("goprev");
		ClickOption("resumeload");
		EngineHost.RunSeconds(1f);
		// The load fails: nothing is playing, and the menu switches to screen 7, whose
		// corrupteddelete entry removes the file.
		Assert.False(Ma.IsPlaying);
		Assert.Equal(7, Ma.menu.MenuScreenAct);
		ClickOption("corrupteddelete");
		Assert.False(File.Exists(save));
		NoErrors();
	}

	[Fact]
	public void OptionsChangeTheLanguage()
	{
		Assert.Equal(0, Ma.Gc.Lang);
		ClickOption("options");
		ClickOption("language");
		// The label steps from TheLangs[0] to TheLangs[1], both shown in upper case.
		Assert.Equal(Ma.Gts.TheLangs[0].ToUpper(), OptionText("changeLang"));
		ClickOption("changeLang");
		Assert.Equal(Ma.Gts.TheLangs[1].ToUpper(), OptionText("changeLang"));
		ClickOption("applylang");

		// applylang writes cfgData.etv and reloads the scene; afterwards the language index and
		// its label show the change persisted.
		Assert.True(File.Exists(Path.Combine(DataDir, "cfgData.etv")));
		AfterRestart();
		Assert.Equal(1, Ma.Gc.Lang);
		ClickOption("options");
		ClickOption("language");
		Assert.Equal(Ma.Gts.TheLangs[1].ToUpper(), OptionText("changeLang"));
		NoErrors();
	}

	[Fact]
	public void AnAddonIsListedSwitchedOnMovedFirstAndApplied()
	{
		// Two add-on folders, listed by the mods menu; the second is switched on and moved first.
		string addons = Path.Combine(DataDir, Ma.Gc.FolderAddons);
		string bMod = Path.Combine(addons, "bMod");
		// Folders are listed in name order, aMod in row 0 and bMod in row 1, and both start
		// disabled.
		Directory.CreateDirectory(Path.Combine(addons, "aMod"));
		Directory.CreateDirectory(bMod);
		Ma.menu.DoAction("mods");
		EngineHost.Click(GameObject.Find("Menu/MenuMods/ModCategory1"));
		Assert.Equal(new[] { "aMod", "bMod" }, ModNames());
		Assert.False(Ma.Gc.InstalledMods[1].mEnabled);
		EngineHost.Click(ModRow(1, "itemEnabled"));
		Assert.True(Ma.Gc.InstalledMods[1].mEnabled);
		EngineHost.Click(ModRow(1, "itemPioUp"));
		// itemPioUp on row 1 puts bMod first, and priorities are renumbered 0 and 1 to follow the
		// list.
		Assert.Equal(new[] { "bMod", "aMod" }, ModNames());
		Assert.Equal(new[] { 0, 1 }, Ma.Gc.InstalledMods.Select(m => m.mPriority));

		// The game's start writes the templates; bMod gets the Movies one with film 3 renamed and
		// a copy of it appended with an empty Id.
		NewGame();
		// The new game writes template XML for four tables into FolderResources. The Movies
		// template holds one Movie element per non-null film.
		string res = Path.Combine(DataDir, Ma.Gc.FolderResources);
		foreach (string f in new[] { "Movies.xml", "Actors.xml", "Ads.xml", "News.xml" })
			Assert.True(File.Exists(Path.Combine(res, f)), f);
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(res, "Movies.xml"));
		XmlNodeList movies = doc.GetElementsByTagName("Movie");
		Assert.Equal(Ma.Gc.Movies.Count(m => m != null), movies.Count);
		XmlElement third = (XmlElement)movies[3];
		SetValue(third, "Name", "Renamed By Mod");
		XmlElement extra = (XmlElement)third.CloneNode(true);
		SetValue(extra, "Id", string.Empty);
		SetValue(extra, "Name", "Mod Film");
		third.ParentNode.AppendChild(extra);
		doc.Save(Path.Combine(bMod, "Movies.xml"));

		// The merge a desktop start runs for the first enabled mod (the tablet build skips it).
		int count = Ma.Gc.Movies.Count;
		// InstalledMods[0] is bMod after the move.
		Ma.Mo.getMoviesAddon(Ma.Gc.InstalledMods[0].mFile);
		// The entry with an Id is renamed in place. The entry with an empty Id is appended at the
		// old count, takes that index as its id and gets a positive cost.
		Assert.Equal("Renamed By Mod", Ma.Gc.Movies[3].mName);
		Assert.Equal(count + 1, Ma.Gc.Movies.Count);
		Movie added = Ma.Gc.Movies[count];
		Assert.Equal("Mod Film", added.mName);
		Assert.Equal(count, added.mId);
		Assert.True(added.mCost > 0);
		NoErrors();
	}

	[Fact]
	public void TheBundledDataIsLoadedWithItsValues()
	{
		NewGame();
		// Fixed entries of the bundled data are checked field by field: film 552, actor 2 and ad
		// 8.
		Movie m = Ma.Gc.Movies[552];
		Assert.Equal("The Treasure Cave", m.mName);
		Assert.Equal("1985", m.mYear);
		Assert.Equal(10, m.mGenre);
		Assert.Equal(7.8f, m.mRating);
		Assert.Equal(1, m.mCult);
		Assert.Equal(2, m.mBlocks);
		Assert.True(m.mCost > 0);
		// Every genre from 0 to 11 is used by at least one film.
		Assert.Equal(Enumerable.Range(0, 12), Ma.Gc.Movies.Where(x => x != null).Select(x => x.mGenre).Distinct().OrderBy(g => g));

		Actor a = Ma.Gc.Actors[2];
		Assert.Equal("BEN PARKER", a.aTotalName);
		Assert.Equal(2, a.aLevel);
		// Actors carry twelve skill values, one per genre.
		Assert.Equal(new float[] { 4, 1, 3, 3, 1, 3, 4, 1, 1, 1, 4, 3 }, a.skCat);
		Assert.True(a.aSalary > Ma.Gc.Actors[0].aSalary);

		Ad ad = Ma.Gc.Ads[8];
		Assert.Equal("Super Soap", ad.aName);
		Assert.Equal(7, ad.aTarget);
		// Enumerable.Range(-1, 9) yields -1 through 7, so ad targets span exactly these nine
		// values.
		Assert.Equal(Enumerable.Range(-1, 9), Ma.Gc.Ads.Where(x => x != null).Select(x => x.aTarget).Distinct().OrderBy(t => t));

		// Each of the twelve targets has exactly four fidelity entries.
		for (int g = 0; g < 12; g++)
			Assert.Equal(4, Ma.Gc.Fidelitys.Count(f => f != null && f.fTarget == g));
		Assert.Equal(5, Ma.Gc.Fidelitys[1].fBonus);
		NoErrors();
	}

	[Fact]
	public void TheElevatorCarriesTheHeroToThePickedFloor()
	{
		Play();
		int from = Hero.pFloor;
		// The hero must start off floor 5, or the ride would not move.
		Assert.NotEqual(5, from);
		EngineHost.Click(GameObject.Find("Elevator_" + from));
		GameObject map = GameObject.Find("LayoutFloating/ElevatorMap");
		// Both the hero's entry and the floor map take time, so the test polls for up to 20 s.
		Assert.True(RunUntil(() => Ma.El.HeroInElevator && map.activeInHierarchy, 20f));

		EngineHost.Click(GameObject.Find("LayoutFloating/ElevatorMap/elevatorFloor5"));
		Assert.True(RunUntil(() => !Ma.El.HeroInElevator, 20f));
		Assert.Equal(5, Hero.pFloor);
		// The height follows the floor index: with a floorHeight of 20, floor 5 sits at y = 34.5,
		// checked to one decimal place.
		Assert.Equal(-65.5f + 5 * Ma.floorHeight, Hero.transform.position.y, 1);
		NoErrors();
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void ACorruptedSaveFallsBackToTheNewestAutosave()
	{
		Play();
		// The new day writes autoDay2, and autoDay1 is moved an hour back so that autoDay2 is
		// clearly the newest.
		Ma.NextDay();
		EngineHost.RunSeconds(3f);
		Assert.Equal(2, Ma.Gt.tDay);
		File.SetLastWriteTime(Path.Combine(SaveDir, "saveGame-autoDay1.etv"), DateTime.Now.AddHours(-1));
		// The main save is corrupted before the restart to the menu.
		Garbage(Path.Combine(SaveDir, "saveGame-0.etv"));
		Ma.RestartGame();
		AfterRestart();

		ClickOption("resumeload");
		EngineHost.RunSeconds(3f);
		Assert.True(Ma.IsPlaying);
		// Continue loads day 2 from the autosave, and the corrupted-save screen 7 is not shown.
		Assert.Equal(2, Ma.Gt.tDay);
		Assert.NotEqual(7, Ma.menu.MenuScreenAct);
		NoErrors();
	}

	[Fact]
	public void ModPrioritiesStayUniqueAfterMovesAndRefresh()
	{
		string addons = Path.Combine(DataDir, Ma.Gc.FolderAddons);
		foreach (string n in new[] { "a", "b", "c" })
			Directory.CreateDirectory(Path.Combine(addons, n));
		Ma.menu.DoAction("mods");
		// Moves take a mod's file, so this local function looks it up by folder name.
		string ModFile(string n) { return Ma.Gc.InstalledMods.First(m => m.mName == n).mFile; }

		// Starting from a, b, c: two moves up give a, c, b and then c, a, b. The third up and b's
		// move down change nothing. Moving a down gives c, b, a.
		Ma.Mods.MoveModPriority(ModFile("c"), true);
		Ma.Mods.MoveModPriority(ModFile("c"), true);
		Ma.Mods.MoveModPriority(ModFile("c"), true);   // already first
		Ma.Mods.MoveModPriority(ModFile("b"), false);  // already last
		Ma.Mods.MoveModPriority(ModFile("a"), false);
		Assert.Equal(new[] { "c", "b", "a" }, ModNames());
		Assert.Equal(new[] { 0, 1, 2 }, Ma.Gc.InstalledMods.Select(m => m.mPriority));

		// A refresh keeps the order and adds a new folder last, though it sorts first on disk.
		Directory.CreateDirectory(Path.Combine(addons, "0new"));
		Ma.menu.RefreshMods();
		Assert.Equal(new[] { "c", "b", "a", "0new" }, ModNames());
		Assert.Equal(new[] { 0, 1, 2, 3 }, Ma.Gc.InstalledMods.Select(m => m.mPriority));
		NoErrors();
	}

	[Fact]
	public void AnAddonEntryWithAnEmptyIdIsAppendedAndOneOutOfRangeIsIgnored()
	{
		NewGame();
		int count = Ma.Gc.Movies.Count;
		string mod = Path.Combine(DataDir, Ma.Gc.FolderAddons, "m");
		Directory.CreateDirectory(mod);
		// The first entry has an empty Id plus a name, year and genre. The second's Id is the
		// count followed by the digit 0, so a count of 600 gives "6000", far past the end.
		File.WriteAllText(Path.Combine(mod, "Movies.xml"),
			"<Movies><Movie><Id value=\"\"/><Name value=\"New One\"/><Year value=\"1990\"/><Genre value=\"2\"/></Movie>" +
			"<Movie><Id value=\"" + count + "0\"/><Name value=\"Ghost\"/></Movie></Movies>");
		// The out-of-range Id ends the file (Movies.getMoviesAddon returns there).
		Ma.Mo.getMoviesAddon(mod);
		// Exactly one film is added, at index count with genre 2, and the Ghost entry appears
		// nowhere.
		Assert.Equal(count + 1, Ma.Gc.Movies.Count);
		Assert.Equal("New One", Ma.Gc.Movies[count].mName);
		Assert.Equal(2, Ma.Gc.Movies[count].mGenre);
		Assert.DoesNotContain(Ma.Gc.Movies, x => x != null && x.mName == "Ghost");

		int actors = Ma.Gc.Actors.Count;
		// An actor Id equal to Actors.Count, one past the last, is ignored; the check looks for
		// the upper-case name.
		File.WriteAllText(Path.Combine(mod, Ma.Mods.ModFileActors),
			"<Actors><Actor><Id value=\"" + actors + "\"/><Name value=\"Ghost\"/></Actor></Actors>");
		Ma.Ac.getActorsAddon(mod);
		Assert.Equal(actors, Ma.Gc.Actors.Count);
		Assert.DoesNotContain(Ma.Gc.Actors, x => x.aName == "GHOST");
		NoErrors();
	}
}
