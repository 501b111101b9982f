using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The schedule grid, the day clock with its audience and fame, the AI rivals, the stats screen and
/// the time controls.
/// </summary>
public class DayTests : GameTest
{
	/// <summary>
	/// Slots are found as Rows + block + "/" + part, so block 5's film slot is Rows +
	/// "5/parrillaFilm".
	/// </summary>
	const string Rows = "LayoutFloating/Parrilla/Parrillas/Parrilla_";

	/// <summary>A new game without the tutorial (its screens pause the clock).</summary>
	void StartDay(int speed = 4)
	{
		NewGameWithoutTutorial(speed);
	}

	/// <summary>Press on one object, move onto another (null: empty space) and release there.</summary>
	static void Drag(GameObject from, GameObject to)
	{
		// Press, hover and release each get their own frame, so the game sees them in separate
		// updates; with to null the release lands over empty space.
		EngineHost.Pointer = from;
		EngineHost.MouseDown(0);
		EngineHost.Frame();
		EngineHost.Pointer = to;
		EngineHost.Frame();
		EngineHost.MouseUp(0);
		EngineHost.Frame();
	}

	static GameObject Slot(int block, string part)
	{
		return GameObject.Find(Rows + block + "/" + part);
	}

	/// <summary>Runs frames until the clock reads the given hour and minute (same day).</summary>
	void RunTo(int hours, int minutes)
	{
		// Only moves forward within a day: at 9:00, RunTo(9, 6) asks for 546 - 540 = 6 minutes; an
		// earlier target makes RunMinutes run no frames at all.
		RunMinutes(hours * 60 + minutes - (Ma.Gt.tHours * 60 + Ma.Gt.tMinutes));
	}

	Block HeroBlock(int block)
	{
		// First index 1 is today's grid, second the hero's player slot.
		return Ma.Au.dayBlock[1, Hero.pInt, block];
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void FilmAndAdDroppedOnTheGridAreScheduledAndALiftedFilmIsReleased()
	{
		StartDay();
		// No drag is on at the start, so no drag preview shows.
		Assert.False(Ma.fidelityDrag.gameObject.activeSelf);
		Ma.Pa.ShowParrilla(1);
		EngineHost.Frame();

		GameObject film = GameObject.FindGameObjectsWithTag("FilmCloned").First();
		Drag(film, Slot(5, "parrillaFilm"));
		// The film tip's id is taken to be the film just dragged, and must now be scheduled as
		// part 1 of block 5.
		int movie = Ma.MovieTip.idMovie;
		Assert.Contains(movie, Hero.pMovies);
		Assert.Equal(movie, HeroBlock(5).bMovie);
		Assert.Equal(1, HeroBlock(5).bNumeral);

		// Switching the grid to its ads category is what clones the AdCloned items found next.
		EngineHost.Click(GameObject.Find("LayoutFloating/Parrilla/ParrillaCatAds"));
		GameObject ad = GameObject.FindGameObjectsWithTag("AdCloned").First();
		Drag(ad, Slot(5, "parrillaAd"));
		Assert.Contains(HeroBlock(5).bAd, Hero.pAds);
		Assert.Equal(Ma.AdTip.idAd, HeroBlock(5).bAd);

		// Lifting the film off the grid and letting it go over empty space frees the block.
		Drag(Slot(5, "parrillaFilm"), null);
		Assert.Equal(-1, HeroBlock(5).bMovie);
		Assert.Equal(Ma.AdTip.idAd, HeroBlock(5).bAd);
		NoErrors();
	}

	[Fact]
	public void TheClockRatesTheThreeChannelsRecordsTheBlockAndBeginsTheNextDay()
	{
		StartDay();
		int aired = HeroBlock(0).bMovie;
		// Six minutes into the day block 0 is airing, and all three channels already have an
		// audience there.
		RunTo(9, 6);
		Assert.Equal(0, Ma.Gc.ActBlock);
		for (int p = 0; p < 3; p++)
			Assert.True(Ma.Au.dayBlock[1, p, 0].bAudienceNum > 0, "channel " + p + " has no audience");

		// By minute 56 the block is recorded in DayPlayerAudience: last index 0 holds the
		// audience, 1 the film.
		RunTo(9, 56);
		for (int p = 0; p < 3; p++) {
			Assert.Equal(Ma.Au.dayBlock[1, p, 0].bAudienceNum, Ma.Gc.DayPlayerAudience[0, p, 0, 0]);
			Assert.Equal(Ma.Au.dayBlock[1, p, 0].bMovie, Ma.Gc.DayPlayerAudience[0, p, 0, 1]);
		}

		// Runs until day 2 plays with its day screen closed; the 20000-frame guard makes a stuck
		// clock fail on the asserts instead of hanging.
		for (int guard = 0; (Ma.Gt.tDay < 2 || Ma.IsDayScreen) && guard < 20000; guard++)
			EngineHost.Frame();
		Assert.Equal(2, Ma.Gt.tDay);
		Assert.Equal(Ma.Gc.THoursMin, Ma.Gt.tHours);
		// The ledger entry [hero, 2, 30] must equal the hero's money once day 2 begins.
		Assert.Equal(Hero.pMoney, Ma.Gr.moneyMovement[Hero.pInt, 2, 30]);
		// Today's grid became yesterday's.
		Assert.Equal(aired, Ma.Au.dayBlock[0, Hero.pInt, 0].bMovie);
		Assert.Equal(-1, HeroBlock(0).bMovie);
		NoErrors();
	}

	[Fact]
	public void TheRivalsBuyFilmsAndScheduleTheirNextBlocks()
	{
		StartDay();
		// By 9:51 both rivals own films and have filled blocks 0 and 1 with films they own.
		RunTo(9, 51);
		for (int p = 1; p <= 2; p++) {
			Assert.NotEmpty(Ma.Gc.Players[p].pMovies);
			for (int b = 0; b <= 1; b++) {
				int movie = Ma.Au.dayBlock[1, p, b].bMovie;
				Assert.True(movie > -1, "rival " + p + " has no film in block " + b);
				Assert.Equal(p, Ma.Gc.Movies[movie].mOwner);
			}
		}
		NoErrors();
	}

	[Fact]
	public void TheStatsBoardOpensOnAudienceAndItsTabsShowTheLedger()
	{
		StartDay();
		EngineHost.Click(GameObject.Find("Corcho_0"));
		// The stats board opens some frames after the click, so this waits up to 1500 frames for
		// it.
		for (int guard = 0; !Ma.S_Stats.gameObject.activeSelf && guard < 1500; guard++)
			EngineHost.Frame();
		Assert.True(Ma.S_Stats.gameObject.activeSelf);
		Assert.Equal("stats", Ma.NameModalScreen);

		EngineHost.Click(Ma.S_Stats.transform.Find("StatsBot2").gameObject);
		int began = Ma.Gr.moneyMovement[Hero.pInt, 1, 30];
		Assert.Equal(Ma.Gc.GetMoneyInit(3), began);
		Assert.Contains(Ma.FormatGold(began), Ma.S_Stats.transform.Find("Economy/Balance").GetComponent<TextMesh>().text);
		Assert.True(Ma.S_Stats.transform.Find("Economy").gameObject.activeSelf);

		EngineHost.Click(Ma.S_Stats.transform.Find("StatsBot3").gameObject);
		Assert.True(Ma.S_Stats.transform.Find("Fan").gameObject.activeSelf);
		Assert.False(Ma.S_Stats.transform.Find("Economy").gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TimeButtonsSetTheSpeedAndPauseStopsTheClock()
	{
		StartDay(1);
		EngineHost.Click(GameObject.Find("Layout/Time3"));
		Assert.Equal(3, Ma.Gt.tSpeed);
		EngineHost.RunSeconds(1f);
		Assert.True(Ma.Gt.tMinutes >= 3);

		// FunctionSpaceBar toggles pause: the first call pauses, the second one below resumes.
		Ma.FunctionSpaceBar();
		Assert.True(Ma.Gt.tPaused);
		int minutes = Ma.Gt.tMinutes;
		EngineHost.RunSeconds(1f);
		Assert.Equal(minutes, Ma.Gt.tMinutes);
		// The speed cannot change while paused.
		EngineHost.Click(GameObject.Find("Layout/Time1"));
		Assert.Equal(3, Ma.Gt.tSpeed);

		Ma.FunctionSpaceBar();
		Assert.False(Ma.Gt.tPaused);
		EngineHost.RunSeconds(1f);
		Assert.True(Ma.Gt.tMinutes > minutes);
		NoErrors();
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void AFilmMustFitTheDayBeOwnedAndReplacesTheShowItOverlaps()
	{
		StartDay();
		Ma.Pa.ShowParrilla(1);
		int last = Ma.Gc.TotBlocks - 1;
		// First throws if the hero has no one- or three-block film, so this test relies on the
		// starting catalogue having both.
		int three = Hero.pMovies.First(m => Ma.Gc.Movies[m].mBlocks == 3);
		int one = Hero.pMovies.First(m => Ma.Gc.Movies[m].mBlocks == 1);
		int notOurs = Enumerable.Range(0, Ma.Gc.Movies.Count).First(m => Ma.Gc.Movies[m] != null && Ma.Gc.Movies[m].mOwner != Hero.pInt);

		// Too long for the blocks left: refused.
		Ma.Pa.setBlock(last - 1, -1, three, -1);
		// From last - 1 a three-block film needs blocks last - 1, last and last + 1, one past the
		// grid, so neither slot changes.
		Assert.Equal(-1, HeroBlock(last - 1).bMovie);
		Assert.Equal(-1, HeroBlock(last).bMovie);
		// Not the hero's film: refused.
		Ma.Pa.setBlock(4, -1, notOurs, -1);
		Assert.Equal(-1, HeroBlock(4).bMovie);

		// Exactly fits: parts 1..3.
		Ma.Pa.setBlock(last - 2, -1, three, -1);
		// From last - 2 the film fills last - 2, last - 1 and last, numbered 1, 2 and 3.
		for (int k = 0; k < 3; k++) {
			Assert.Equal(three, HeroBlock(last - 2 + k).bMovie);
			Assert.Equal(k + 1, HeroBlock(last - 2 + k).bNumeral);
		}

		// A film dropped on the middle part removes the whole show it overlaps.
		Ma.Pa.setBlock(last - 1, -1, one, -1);
		// Dropping onto part 2 clears parts 1 and 3 as well, leaving only the new one-block film.
		Assert.Equal(-1, HeroBlock(last - 2).bMovie);
		Assert.Equal(one, HeroBlock(last - 1).bMovie);
		Assert.Equal(-1, HeroBlock(last).bMovie);
		NoErrors();
	}

	[Fact]
	public void AnAiringShowIsLockedInTheGrid()
	{
		StartDay();
		int show = HeroBlock(0).bMovie;
		// The starting schedule puts a two-block show in block 0, which the lock checks below rely
		// on.
		Assert.Equal(2, Ma.Gc.Movies[show].mBlocks);
		RunTo(9, 6);
		Ma.Pa.ShowParrilla(1);
		int other = Hero.pMovies.First(m => m != show && Ma.Gc.Movies[m].mBlocks == 1);

		// Block 0 is airing at 9:06, so this call leaves the show in place.
		Ma.Pa.setBlock(0, -1, other, -1);
		Assert.Equal(show, HeroBlock(0).bMovie);
		// Its second part, still to come, cannot be lifted either.
		Drag(Slot(1, "parrillaFilm"), Slot(5, "parrillaFilm"));
		Assert.Equal(show, HeroBlock(1).bMovie);
		Assert.Equal(-1, HeroBlock(5).bMovie);
		// A later block is still free to change.
		Ma.Pa.setBlock(2, -1, other, -1);
		Assert.Equal(other, HeroBlock(2).bMovie);
		NoErrors();
	}

	[Fact]
	public void FameFollowsTheBlockRankAndAnEmptyChannelLosesFame()
	{
		StartDay();
		Ma.Pa.ShowParrilla(1);
		// Emptying block 0 leaves the hero's channel with nothing on air; fame is then set to 10.
		Drag(Slot(0, "parrillaFilm"), null);
		Assert.Equal(-1, HeroBlock(0).bMovie);
		Ma.Pa.HideParrilla();
		Hero.pFame = 10;

		RunTo(9, 56);
		int a1 = Ma.Gc.DayPlayerAudience[0, 1, 0, 0], a2 = Ma.Gc.DayPlayerAudience[0, 2, 0, 0];
		Assert.Equal(0, Ma.Gc.DayPlayerAudience[0, 0, 0, 0]);
		// The better-rated rival gains 3, the other 2, and the empty channel loses 2, so the hero
		// goes from 10 to 8.
		Assert.Equal(a1 > a2 ? 3 : 2, Ma.Gc.DayPlayerAudienceIncrements[0, 1, 0]);
		Assert.Equal(a1 > a2 ? 2 : 3, Ma.Gc.DayPlayerAudienceIncrements[0, 2, 0]);
		Assert.Equal(-2, Ma.Gc.DayPlayerAudienceIncrements[0, 0, 0]);
		Assert.Equal(8, Hero.pFame);
		Assert.Equal(Ma.Gc.DayPlayerAudienceIncrements[0, 1, 0], Ma.Gc.Players[1].pFame);
		Assert.Equal(Ma.Gc.DayPlayerAudienceIncrements[0, 2, 0], Ma.Gc.Players[2].pFame);
		NoErrors();
	}

	[Fact]
	public void TheLastDayEndsInALossOutsideEndlessMode()
	{
		StartDay();
		// The clock is set two minutes before the end of the last day, so a few frames reach the
		// day end.
		Ma.Gt.tDay = Ma.Gc.MaxDaysTxt;
		Ma.Gt.tHours = Ma.Gc.THoursMax - 1;
		Ma.Gt.tMinutes = 58;
		for (int guard = 0; !Ma.gameFinished && guard < 2000; guard++)
			EngineHost.Frame();
		Assert.True(Ma.gameFinished);
		Assert.True(Ma.IsWinLoseScreen);
		Assert.Equal(Ma.Gc.MaxDaysTxt, Ma.Gt.tDay);
		// After the loss the clock must stay on the last day rather than start another one.
		EngineHost.RunSeconds(2f);
		Assert.Equal(Ma.Gc.MaxDaysTxt, Ma.Gt.tDay);
		NoErrors();
	}

	[Fact]
	public void ABanDropsTheGroupFromALaterBlockButABlockAlreadyAiredCannotBeBanned()
	{
		StartDay();
		Ma.Pa.ShowParrilla(1);
		// Counts the audience groups of block b, the entries of dayAudience1[b, 0..2] above -1.
		System.Func<int, int> groups = b => Enumerable.Range(0, 3).Count(i => Ma.Au.dayAudience1[b, i] > -1);
		// Picks the first of blocks 1 to 3 with at least two groups; First throws if none has.
		int block = Enumerable.Range(1, 3).First(b => groups(b) >= 2);
		int bans = Hero.bansLeft;
		Assert.True(bans > 1);
		GameObject face = Slot(block, "parrillaAudience/bloque1");
		int group = face.GetComponent<parrillaAudienceFace>().audienceType;
		Assert.True(group > -1);

		// A second click takes the ban back.
		EngineHost.Click(face);
		// The first click bans the face's group on that block and spends one ban.
		Assert.Equal(group, HeroBlock(block).bBanAudience1);
		Assert.Equal(bans - 1, Hero.bansLeft);
		EngineHost.Click(face);
		Assert.Equal(-1, HeroBlock(block).bBanAudience1);
		Assert.Equal(bans, Hero.bansLeft);
		// A third click sets the ban again so the block airs with it.
		EngineHost.Click(face);

		// The test expects block b to air from hour 9 + b, with ActBlock equal to b at minute 1.
		RunTo(9 + block, 1);
		Assert.Equal(block, Ma.Gc.ActBlock);
		Assert.DoesNotContain(group, Enumerable.Range(0, 3).Select(i => Ma.Au.dayAudience1[block, i]));

		// A block before the current one has already aired, so a click there changes neither the
		// ban nor the count.
		int aired = Enumerable.Range(0, block).First(b => groups(b) >= 2);
		EngineHost.Click(Slot(aired, "parrillaAudience/bloque1"));
		Assert.Equal(-1, HeroBlock(aired).bBanAudience1);
		Assert.Equal(bans - 1, Hero.bansLeft);
		NoErrors();
	}
}
