using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game the way the host does (scene "loading", which loads "sceneGame") in a fresh data
/// folder, and drives it with clicks and frames.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir;
	protected MainClass Ma;

	protected GameTest()
	{
		DataDir = Path.Combine(Path.GetTempPath(), "tvgame-test-" + Guid.NewGuid().ToString("N"));
		UnityEngine.Random.InitState(1234);
		EngineHost.Reset(DataDir);
		Scenes.Register();
		EngineHost.LoadScene("loading");
		EngineHost.RunSeconds(1f);
		Ma = GameObject.Find("_Main").GetComponent<MainClass>();
	}

	public void Dispose()
	{
		EngineHost.Reset(DataDir);
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}

	protected Player Hero { get { return Ma.HeroScript; } }

	/// <summary>The menu's new-game path: New game, player 0, normal difficulty, normal mode, continue, no theme, Begin.</summary>
	protected void NewGame()
	{
		Ma.menu.DoAction("newgame");
		Ma.menu.SelectPlayer(0);
		Ma.menu.SelectDifficulty(1);
		Ma.menu.SelectMode(0);
		Ma.menu.DoAction("newgamecontinue");
		Ma.menu.SetTheme(-1);
		Ma.menu.DoBegin();
		EngineHost.RunSeconds(8f);
		Assert.True(Ma.IsPlaying);
	}

	/// <summary>A new game with the tutorial switched off in the options (its screens pause the clock), at that speed.</summary>
	protected void NewGameWithoutTutorial(int speed = 1)
	{
		Ma.menu.DoAction("tutorial");
		NewGame();
		Ma.SetSpeed(speed);
	}

	/// <summary>Runs game minutes of the day clock.</summary>
	protected void RunMinutes(int minutes)
	{
		int target = Ma.Gt.tHours * 60 + Ma.Gt.tMinutes + minutes;
		int guard = 0;
		while (Ma.Gt.tHours * 60 + Ma.Gt.tMinutes < target && guard++ < minutes * 1000)
			EngineHost.Frame();
	}

	protected void NoErrors()
	{
		Assert.True(EngineHost.Errors.Count == 0, EngineHost.Errors.Count == 0 ? "" : EngineHost.Errors[0].ToString());
	}
}
