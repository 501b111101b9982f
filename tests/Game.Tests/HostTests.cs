/*
 * Runs the real host entry, Program.Main, with its console swapped for scripted input and captured
 * output, and with GAME_DATA_PATH pointed at a fresh temporary folder. Each test sends typed
 * commands such as show, click, type, drag, wait and quit, then checks the printed "path: text"
 * lines. It also checks the static scene that is left behind. Dispose puts the console and the
 * environment variable back and removes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: the host boots to the main menu and a typed session begins a game whose first day runs.</summary>
public class HostTests : IDisposable
{
	/// <summary>
	/// A new GUID per test instance keeps saves from one test out of the next test's folder.
	/// </summary>
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "tvgame-host-" + Guid.NewGuid().ToString("N"));
	readonly TextReader oldIn = Console.In;
	readonly TextWriter oldOut = Console.Out;

	public void Dispose()
	{
		// The console and the variable are restored before the delete, so a failed delete cannot
		// leave them redirected. DirectoryNotFoundException derives from IOException, so a folder
		// that was never made is ignored as well.
		Console.SetIn(oldIn);
		Console.SetOut(oldOut);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	string Run(params string[] commands)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataDir);
		StringWriter output = new StringWriter();
		// The trailing newline makes the last command, usually quit, a complete line. Main reads
		// this input until it returns.
		Console.SetIn(new StringReader(string.Join("\n", commands) + "\n"));
		Console.SetOut(output);
		Program.Main(new string[0]);
		Console.SetOut(oldOut);
		return output.ToString();
	}

	[Fact]
	public void ATypedSessionStartsANewGameFromTheMenu()
	{
		string output = Run(
			"show Menu/MenuButtons",
			"click Menu/MenuButtons/op2Bot",
			"click Menu/MenuInitGame/ItemPlayer0",
			"click Menu/MenuInitGame/DifEasy",
			"click Menu/MenuInitGame/TxtModeArcade",
			"type Menu/MenuInitGame/Canvas/InputFieldP0c Alice TV",
			"click Menu/MenuInitGame/Continue",
			"click Menu/MenuChannel/Cat0",
			"click Menu/MenuChannel/Begin",
			"wait 10",
			"click LayoutFloating/ScreenTutorial/TutorialExit",
			"wait 30",
			"show Layout/txtDay",
			"show Layout/txtTime",
			"show Layout/txtMoney",
			"quit");
		Assert.Contains("Menu/MenuButtons/op2Bot: NEW GAME", output);
		Assert.Contains("Layout/txtDay: Day 1", output);
		Assert.Contains("Layout/txtMoney: 500.000", output);
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("error:", output);
		MainClass ma = GameObject.Find("_Main").GetComponent<MainClass>();
		// Minutes since midnight above the first game hour show that the clock ran after the
		// tutorial was closed.
		Assert.True(ma.Gt.tHours * 60 + ma.Gt.tMinutes > ma.Gc.THoursMin * 60);
		// quit saved the running game.
		Assert.True(File.Exists(Path.Combine(dataDir, ma.Gc.FolderSaveGame, "saveGame-0.etv")));
	}

	[Fact]
	public void TypedDragsPlaceMoveAndDropAFilmOffTheGrid()
	{
		const string grid = "LayoutFloating/Parrilla/Parrillas/";
		const string block3 = grid + "Parrilla_3/parrillaFilm", block10 = grid + "Parrilla_10/parrillaFilm";
		string[] lines = Run(
			"click Menu/MenuButtons/op2Bot",
			"click Menu/MenuInitGame/ItemPlayer0",
			"click Menu/MenuInitGame/DifEasy",
			"click Menu/MenuInitGame/TxtModeArcade",
			"click Menu/MenuInitGame/Continue",
			"click Menu/MenuChannel/Cat0",
			"click Menu/MenuChannel/Begin",
			"wait 10",
			"click LayoutFloating/ScreenTutorial/TutorialExit",
			"click Computer_0",
			"wait 6",
			"drag LayoutFloating/Parrilla/ParrillaFilms/film_0 " + block3,
			"show " + block3 + "/parrillaTxt",
			"drag " + block3 + " " + block10,
			"show " + block3 + "/parrillaTxt",
			"show " + block10 + "/parrillaTxt",
			"drag " + block10 + " -",
			"show " + block10 + "/parrillaTxt",
			"quit").Split('\n');
		// This is the first show of block 3, after the film was dropped there. The next three
		// lines must be the later shows in order, so the drags between them must print nothing.
		int at = Array.FindIndex(lines, l => l.StartsWith(block3 + "/parrillaTxt: "));
		// What follows the "path: " prefix is the film's title, which is compared after the move.
		string film = lines[at].Substring((block3 + "/parrillaTxt: ").Length);
		Assert.NotEqual("<Empty>", film);
		Assert.Equal(block3 + "/parrillaTxt: <Empty>", lines[at + 1]);
		Assert.Equal(block10 + "/parrillaTxt: " + film, lines[at + 2]);
		Assert.Equal(block10 + "/parrillaTxt: <Empty>", lines[at + 3]);
		Assert.DoesNotContain(lines, l => l.Contains("error:") || l.Contains("Exception"));
	}
}
