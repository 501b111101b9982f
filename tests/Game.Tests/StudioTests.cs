/*
 * Drives the studio side of the game end to end through EngineHost clicks, frames and simulated
 * minutes. It then checks the hero's money, desks, scripts and films in Ma.Gc. The helpers build
 * on each other in the game's own order: Seat puts a worker at a desk without charge, ReadyScript
 * writes and saves a script, CastScript hires its two actors, Produce starts production and Rate
 * forces a finished film. That is why calls nest as Produce(CastScript(ReadyScript(1)), 2). Every
 * test starts with StartGame and ends by asserting NoErrors.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The studio jobs: workers (hire, dismiss, jobs), writing a script, casting, production and the
/// premiere.
/// </summary>
public class StudioTests : GameTest
{
	[Fact]
	public void AnEmptyDeskOpensTheHireListOfAvailableWorkers()
	{
		StartGame();
		Desk(1).DoWorker();
		// Opening the hire list pauses the game clock and records which desk asked for it.
		Assert.True(Ma.S_Workers.screenEnabled);
		Assert.Equal(1, Ma.S_Workers.Desk);
		Assert.True(Ma.Gt.tPaused);
		// Card i must show the worker held in slot i of AvailableWorkers, checked by id and by the
		// TextMesh under its Name child.
		for (int i = 0; i < Ma.Gc.MaxAvailableWorkers; i++) {
			WorkerItem card = Card(i);
			Assert.Equal(Ma.Gc.AvailableWorkers[i], card.workerId);
			Assert.Equal(Ma.Gc.Workers[card.workerId].wTotalName, card.transform.Find("Name").GetComponent<TextMesh>().text);
		}
		NoErrors();
	}

	[Fact]
	public void HiringFromTheListPaysTheSalaryAndSeatsTheWorker()
	{
		StartGame();
		// Money is read before the hire, so the expected balance is exactly one salary less.
		int money = Hero.pMoney;
		Desk(2).DoWorker();
		int id = Card(3).workerId;
		// Cards act on the second tap, and the hire then waits on the confirm dialog answered
		// below.
		TapTwice(Card(3).gameObject);
		Assert.True(Ma.IsConfirmScreen);
		Answer(true);
		Assert.Equal(money - Ma.Gc.Workers[id].wSalary, Hero.pMoney);
		// The worker takes the hero's slot 2 in pWorkers and is owned by the hero's index. It
		// leaves the hire list, and the list screen closes.
		Assert.Equal(id, Hero.pWorkers[2]);
		Assert.Equal(Hero.pInt, Ma.Gc.Workers[id].wOwner);
		Assert.Equal(id, Desk(2).workerId);
		Assert.DoesNotContain(id, Ma.Gc.AvailableWorkers);
		Assert.False(Ma.S_Workers.screenEnabled);
		NoErrors();
	}

	[Fact]
	public void DismissingAWorkerCostsOneSalaryAndEmptiesTheDesk()
	{
		StartGame();
		// Seat charges nothing, so the balance read after it isolates the cost of the dismissal.
		int id = Seat(1, 1);
		int money = Hero.pMoney;
		Desk(1).DoWorker();
		Assert.True(Ma.S_WorkerWorking.gameObject.activeSelf);
		// An occupied desk opens the working screen instead of the hire list, and Dismiss is
		// clicked directly rather than through UiClick.
		EngineHost.Click(Ma.S_WorkerWorking.transform.Find("Dismiss").gameObject);
		Answer(true);
		Assert.Equal(money - Ma.Gc.Workers[id].wSalary, Hero.pMoney);
		// -1 marks emptiness in all three places: the hero's desk list, the worker's owner and the
		// desk object.
		Assert.Equal(-1, Hero.pWorkers[1]);
		Assert.Equal(-1, Ma.Gc.Workers[id].wOwner);
		Assert.Equal(-1, Desk(1).workerId);
		NoErrors();
	}

	[Fact]
	public void AConfirmedJobChargesItsCostAndKeepsTheWorkerBusy()
	{
		StartGame();
		int id = Seat(1, 1);
		Worker w = Ma.Gc.Workers[id];
		int money = Hero.pMoney;
		Desk(1).DoWorker();
		// UiClick is needed here because this screen tests the pointer against the button's
		// collider itself; Op1 starts job type 1.
		UiClick(Ma.S_WorkerWorking.transform.Find("Op1").gameObject);
		Assert.True(Ma.IsConfirmScreen);
		Answer(true);
		Assert.Equal(1, w.wWorking);
		Assert.Equal(1, w.wWorkingType);
		// The cost is read at wLevel - 1, so a level-1 worker pays entry 0 and a level-3 worker
		// entry 2.
		Assert.Equal(money - Ma.Gc.CostWorkingLevelUp[w.wLevel - 1], Hero.pMoney);
		Assert.False(Ma.S_WorkerWorking.gameObject.activeSelf);

		// A refused campaign (one the channel runs from the start) takes no part in the next
		// job's answer.
		Worker influencer = Ma.Gc.Workers.First(x => x.wType == 4 && x.wLevel >= 4 && x.wOwner == -1);
		// The influencer is seated straight into desk 2; the First call above throws if no unowned
		// type-4 worker of level 4 or more exists.
		Ma.Wo.HireWorker(Hero.pInt, influencer.wId, 2, true);
		Desk(2).DoWorker();
		UiClick(Ma.S_WorkerWorking.transform.Find("Op3").gameObject);
		// Op3 raises no confirm dialog, while Op5 does and is accepted.
		Assert.False(Ma.IsConfirmScreen);
		UiClick(Ma.S_WorkerWorking.transform.Find("Op5").gameObject);
		Answer(true);
		// The stored job type folds in the hero's index: 6 + 5 * pInt gives 6 for hero 0 and 11
		// for hero 1.
		Assert.Equal(6 + 5 * Hero.pInt, influencer.wWorkingType);
		NoErrors();
	}

	[Fact]
	public void AWritersFinishedJobShowsTheScriptAndAcceptingSavesIt()
	{
		StartGame();
		int id = Seat(0, 1);
		Worker w = Ma.Gc.Workers[id];
		int genre = 3;
		Desk(1).DoWorker();
		UiClick(Ma.S_WorkerWorking.transform.Find("Op1").gameObject);
		// For the type-0 worker, Op1 opens the genre picker of ScreenWorkerScript rather than a
		// confirm dialog; genre 3 maps to its Cat3 button.
		Assert.True(Ma.S_WorkerWorking.transform.Find("ScreenWorkerScript").gameObject.activeSelf);
		EngineHost.Click(Ma.S_WorkerWorking.transform.Find("ScreenWorkerScript/Cat" + genre).gameObject);
		Answer(true);
		Assert.Equal(1, w.wWorking);
		// The wait is the writing time for the writer's skill in that genre plus one minute, so
		// the job has surely run out and wWorkingFinished is set.
		RunMinutes(Ma.Wo.CalcTimeScript(w.skCat[genre]) + 1);
		Assert.Equal(1, w.wWorkingFinished);

		// Opening a desk whose script is done shows the script screen; the newest entry of
		// Ma.Gc.Scripts is the script just written.
		Desk(1).DoWorker();
		Assert.True(Ma.S_Script.screenEnabled);
		Script s = Ma.Gc.Scripts.Last();
		Assert.Equal(genre, s.sGenre);
		Assert.NotEqual("", s.sBody);
		// The body field shows the generated body in upper case, and the body is never empty.
		Assert.Equal(s.sBody.ToUpper(), ScriptInput("Canvas/InputBody").text);

		ScriptInput("Canvas/InputField").text = "Night Of The Test";
		UiClick(Ma.S_Script.transform.Find("AcceptBot").gameObject);
		// The tap reaches no option of the writer's screen behind it.
		Assert.False(Ma.S_WorkerWorking.transform.Find("ScreenWorkerScript").gameObject.activeSelf);
		// Accepting with a title adds the script to pScripts, marks it ready, stores the title and
		// frees the writer.
		Assert.Contains(s.sId, Hero.pScripts);
		Assert.True(s.sReady);
		Assert.Equal("Night Of The Test", s.sName);
		Assert.False(Ma.S_Script.screenEnabled);
		Assert.Equal(0, w.wWorking);
		NoErrors();
	}

	[Fact]
	public void DeletingAScriptFromTheWritersListDropsIt()
	{
		StartGame();
		// ReadyScript also seats a writer at desk 1, so the desk opens the working screen that can
		// delete the script.
		int sid = ReadyScript(2);
		Desk(1).DoWorker();
		Ma.S_WorkerWorking.DeleteScript(sid);
		Answer(true);
		// Deleting drops the id from pScripts and sets sOwner to -1, while the entry itself stays
		// at index sid of Ma.Gc.Scripts.
		Assert.DoesNotContain(sid, Hero.pScripts);
		Assert.Equal(-1, Ma.Gc.Scripts[sid].sOwner);
		NoErrors();
	}

	[Fact]
	public void CastingALeadAndASecondAndPayingReadiesTheScript()
	{
		StartGame();
		int sid = ReadyScript(1);
		Ma.S_Actors.ShowScreen();
		Assert.True(Ma.S_Actors.screenEnabled);
		// The casting screen picks up the script just saved.
		Assert.Equal(sid, Ma.S_Actors.theScript.sId);
		// Only actors whose fame does not exceed the hero's are taken, and the test needs two of
		// them.
		ActorItem[] cards = GameObject.FindGameObjectsWithTag("ActorCloned").Select(g => g.GetComponent<ActorItem>())
			.Where(a => Ma.Gc.Actors[a.actorId].aFame <= Hero.pFame).Take(2).ToArray();
		Assert.Equal(2, cards.Length);
		TapTwice(cards[0].gameObject);
		Answer(true);
		TapTwice(cards[1].gameObject);
		Answer(true);
		Script s = Ma.Gc.Scripts[sid];
		// The lead can be taken off again and recast.
		EngineHost.Click(Ma.S_Actors.transform.Find("Portraits/Main/Remove").gameObject);
		Assert.Equal(-1, s.sActor1);
		TapTwice(cards[0].gameObject);
		Answer(true);
		// Each confirmed pick fills the empty slot: first the lead, then the second, and after
		// Remove the lead again.
		Assert.Equal(cards[0].actorId, s.sActor1);
		Assert.Equal(cards[1].actorId, s.sActor2);

		int money = Hero.pMoney;
		EngineHost.Click(Ma.S_Actors.transform.Find("AcceptBot").gameObject);
		// AcceptBot charges both salaries at once, marks the cast ready and closes the screen.
		Assert.Equal(money - Ma.Gc.Actors[s.sActor1].aSalary - Ma.Gc.Actors[s.sActor2].aSalary, Hero.pMoney);
		Assert.True(s.sReadyActors);
		Assert.False(Ma.S_Actors.screenEnabled);
		NoErrors();
	}

	[Fact]
	public void ConfirmedProductionPaysTheTypeCostAndStartsTheClock()
	{
		StartGame();
		// The script must be cast first, or the production screen offers nothing (see
		// ProductionNeedsActorsATypeEnoughPointsAndMoney).
		int sid = CastScript(ReadyScript(1));
		Script s = Ma.Gc.Scripts[sid];
		int money = Hero.pMoney;
		Ma.S_Production.ShowScreen();
		Assert.True(Ma.S_Production.screenEnabled);
		Assert.Equal(sid, Ma.S_Production.theScript.sId);
		// SetType(2) is stored as sProductionType 1, and the cost and time tables are read at row
		// 1 as well.
		Ma.S_Production.SetType(2);
		// Two points into category 0 and one through the CategoryMovie5 More button give
		// sProductionValues[0] = 2 and sProductionValues[4] = 1.
		Ma.S_Production.PointsOperation(true, 0);
		Ma.S_Production.PointsOperation(true, 0);
		EngineHost.Click(Ma.S_Production.transform.Find("CategoryMovie5/More").gameObject);
		Ma.S_Production.ConfirmGotoAdvanced();
		Ma.S_Production.ConfirmProduction();
		Answer(true);
		// The cost row follows the type, and the column comes from rangeFromRating of the script's
		// quality.
		Assert.Equal(money - Ma.Gc.CostProductionMovies[1, Ma.Scs.rangeFromRating(s.sQuality)], Hero.pMoney);
		Assert.True(s.sInProduction);
		Assert.Equal(1, s.sProductionType);
		Assert.Equal(2, s.sProductionValues[0]);
		Assert.Equal(1, s.sProductionValues[4]);
		Assert.Equal(Ma.Gc.TimeProductionMovies[1], s.sProductionTimeTotal);
		Assert.False(Ma.S_Production.screenEnabled);
		NoErrors();
	}

	[Fact]
	public void AFinishedProductionBecomesTheHerosFilm()
	{
		StartGame();
		int sid = Produce(CastScript(ReadyScript(1)), 2);
		Script s = Ma.Gc.Scripts[sid];
		int guard = 0;
		// The guard caps the loop at 100000 frames, so a production that never finishes fails the
		// assertion instead of hanging the run.
		while (!s.sProductionFinished && guard++ < 100000) {
			EngineHost.Frame();
			// Production pauses on an event mail, and AnswerEvent replies so the clock runs on.
			if (s.sProductionPaused)
				AnswerEvent(s);
		}
		Assert.True(s.sProductionFinished);
		int films = Hero.pMovies.Count;
		// Showing the production screen after the finish turns the script into a film. The film is
		// added to pMovies, owned by the hero, marked as made by the player and rated
		// sFinalRating. The script leaves pScripts.
		Ma.S_Production.ShowScreen();
		Assert.Equal(films + 1, Hero.pMovies.Count);
		Movie m = Ma.Gc.Movies[Hero.pMovies.Last()];
		Assert.Equal(s.sName, m.mName);
		Assert.Equal(Hero.pInt, m.mOwner);
		Assert.True(m.mByplayer);
		Assert.Equal(s.sFinalRating, m.mRating);
		Assert.False(s.sInProduction);
		Assert.DoesNotContain(sid, Hero.pScripts);
		NoErrors();
	}

	[Fact]
	public void ThePremiereShowsFiveReviewsAveragingTheFinalScore()
	{
		StartGame();
		int sid = Produce(CastScript(ReadyScript(1)), 2);
		Script s = Ma.Gc.Scripts[sid];
		// finishScript settles the final rating without waiting, so the following ShowScreen opens
		// the premiere instead.
		Ma.Scs.finishScript(sid);
		Ma.S_Production.ShowScreen();
		Assert.True(Ma.S_Premiere.screenEnabled);
		Assert.True(Ma.IsPremiereScreen);
		// Twelve seconds let the premiere reveal all five reviews and the final score and leave
		// its premiere state.
		EngineHost.RunSeconds(12f);
		float sum = 0;
		for (int i = 1; i <= 5; i++) {
			// Reviews are parsed with the invariant culture and must lie in 0..10.
			float r = float.Parse(Premiere("Rating" + i + "/Rate").text, CultureInfo.InvariantCulture);
			Assert.InRange(r, 0f, 10f);
			sum += r;
		}
		// The five must average to the final rating within 0.06; for a final score of 7.0 the mean
		// may range from 6.94 to 7.06.
		Assert.InRange(sum / 5f, s.sFinalRating - 0.06f, s.sFinalRating + 0.06f);
		Assert.Equal(s.sName, Premiere("MovieTit").text);
		Assert.True(Premiere("RatingFinal").gameObject.activeSelf);
		// The shown final score matches sFinalRating to one decimal place.
		Assert.Equal(s.sFinalRating, float.Parse(Premiere("RatingFinal").text, CultureInfo.InvariantCulture), 1);
		Assert.False(Ma.IsPremiereScreen);
		NoErrors();
	}

	// ---- rules ----

	[Fact]
	public void HiringWithTooLittleMoneyIsRefused()
	{
		StartGame();
		Desk(1).DoWorker();
		int id = Card(0).workerId;
		// One unit below the salary makes the hire fail by the smallest margin.
		Hero.pMoney = Ma.Gc.Workers[id].wSalary - 1;
		TapTwice(Card(0).gameObject);
		Answer(true);
		// The refused hire leaves everything as it was: the money, the empty desk 1, the unowned
		// worker still on the list, and no open confirm dialog.
		Assert.Equal(Ma.Gc.Workers[id].wSalary - 1, Hero.pMoney);
		Assert.Equal(-1, Hero.pWorkers[1]);
		Assert.Equal(-1, Ma.Gc.Workers[id].wOwner);
		Assert.Contains(id, Ma.Gc.AvailableWorkers);
		Assert.False(Ma.IsConfirmScreen);
		NoErrors();
	}

	[Fact]
	public void ALevelUpCostsAndLastsWhatTheTablesSayAndABusyWorkerTakesNoOtherJob()
	{
		StartGame();
		int id = Seat(1, 1);
		Worker w = Ma.Gc.Workers[id];
		int level = w.wLevel;
		int money = Hero.pMoney;
		// Job 1 is started directly, bypassing the screen. Cost and duration come from the same
		// level - 1 entry of the two tables.
		Ma.Wo.DoWorking(id, 1);
		Assert.Equal(money - Ma.Gc.CostWorkingLevelUp[level - 1], Hero.pMoney);
		Assert.Equal(Ma.Gc.TimeWorkingLevelUp[level - 1], w.wWorkingTimeLeft);

		Ma.Wo.DoWorking(id, 1);
		// The second call on the busy worker takes no money, so the job is refused.
		Assert.Equal(money - Ma.Gc.CostWorkingLevelUp[level - 1], Hero.pMoney);

		// Two minutes short of the job time the level is unchanged; three more minutes, one past
		// the total, raise it by one and end the job.
		RunMinutes(Ma.Gc.TimeWorkingLevelUp[level - 1] - 2);
		Assert.Equal(level, w.wLevel);
		RunMinutes(3);
		Assert.Equal(level + 1, w.wLevel);
		Assert.Equal(0, w.wWorking);
		NoErrors();
	}

	[Fact]
	public void AScriptWithoutATitleIsNotSaved()
	{
		StartGame();
		int id = Seat(0, 1);
		// The genre is set before DoWorking(id, 2) starts the writing job, and skCat[1] uses that
		// genre to size the wait.
		Ma.Gc.Workers[id].wWorkingScriptGenre = 1;
		Ma.Wo.DoWorking(id, 2);
		RunMinutes(Ma.Wo.CalcTimeScript(Ma.Gc.Workers[id].skCat[1]) + 1);
		Desk(1).DoWorker();
		Script s = Ma.Gc.Scripts.Last();
		// A title of only spaces is refused like an empty one: the screen stays open and the
		// script is neither ready nor in pScripts.
		ScriptInput("Canvas/InputField").text = "  ";
		Ma.S_Script.AcceptScript(true);
		Assert.True(Ma.S_Script.screenEnabled);
		Assert.False(s.sReady);
		Assert.DoesNotContain(s.sId, Hero.pScripts);
		NoErrors();
	}

	[Fact]
	public void ProductionNeedsActorsATypeEnoughPointsAndMoney()
	{
		StartGame();
		int sid = ReadyScript(1);
		Script s = Ma.Gc.Scripts[sid];
		// Without cast actors the script is not offered.
		Ma.S_Production.ShowScreen();
		// The uncast script brings up NotAvailable, and no script is chosen.
		Assert.True(Ma.S_Production.transform.Find("NotAvailable").gameObject.activeSelf);
		Assert.Null(Ma.S_Production.theScript);
		Ma.S_Production.HideScreen();
		// HireActors returns 3 for this script with no actors set, while CastScript expects 0 once
		// both slots are filled.
		Assert.Equal(3, Ma.Ac.HireActors(Hero.pInt, sid));

		CastScript(sid);
		Ma.S_Production.ShowScreen();
		// No type chosen: nothing to confirm.
		Ma.S_Production.ConfirmProduction();
		Assert.False(Ma.IsConfirmScreen);
		// Points stop at level 10 and at the budget: of the 60 base points, ten levels of one
		// category take 55, and the 5 left buy two levels (1+2) of another but not a third.
		Ma.S_Production.SetType(2);
		// Twelve presses on category 0 stop at 10 and three on category 1 stop at 2, the limits
		// worked out above.
		for (int i = 0; i < 12; i++)
			Ma.S_Production.PointsOperation(true, 0);
		for (int i = 0; i < 3; i++)
			Ma.S_Production.PointsOperation(true, 1);
		Ma.S_Production.ConfirmGotoAdvanced();
		// Too little money: refused, nothing produced.
		Hero.pMoney = Ma.Gc.CostProductionMovies[1, Ma.Scs.rangeFromRating(s.sQuality)] - 1;
		Ma.S_Production.ConfirmProduction();
		Answer(true);
		Assert.False(s.sInProduction);
		Assert.Equal(Ma.Gc.CostProductionMovies[1, Ma.Scs.rangeFromRating(s.sQuality)] - 1, Hero.pMoney);
		// With ample money the same confirm goes through and keeps the points set above.
		Hero.pMoney = 1000000;
		Ma.S_Production.ConfirmProduction();
		Answer(true);
		Assert.True(s.sInProduction);
		Assert.Equal(10, s.sProductionValues[0]);
		Assert.Equal(2, s.sProductionValues[1]);
		NoErrors();
	}

	[Fact]
	public void AFilmsRatingIsClampedToZeroAndTen()
	{
		StartGame();
		int top = CastScript(ReadyScript(1));
		// Best inputs give exactly 10, in the resources rating as well as in the film that
		// finishProduction appends to pMovies.
		Assert.Equal(10f, Rate(top, true));
		Assert.Equal(10f, Ma.Gc.Scripts[top].sResourcesRating);
		Assert.Equal(10f, Ma.Gc.Movies[Hero.pMovies.Last()].mRating);
		// The second call returns a new script id, and worst inputs give exactly 0.
		int flop = CastScript(ReadyScript(1));
		Assert.NotEqual(top, flop);
		Assert.Equal(0f, Rate(flop, false));
		Assert.Equal(0f, Ma.Gc.Movies[Hero.pMovies.Last()].mRating);
		NoErrors();
	}

	// ---- helpers ----

	void StartGame()
	{
		// Every test here starts through NewGameWithoutTutorial with the argument 3.
		NewGameWithoutTutorial(3);
	}

	/// <summary>
	/// Desks are indexed by hero and desk number.
	/// </summary>
	WorkerScript Desk(int index) { return Ma.WorkerScriptArray[Hero.pInt, index]; }

	WorkerItem Card(int i)
	{
		// Hire cards are named worker_0, worker_1 and so on under WorkersHire.
		return Ma.S_Workers.transform.Find("WorkersHire/worker_" + i).GetComponent<WorkerItem>();
	}

	InputField ScriptInput(string path) { return Ma.S_Script.transform.Find(path).GetComponent<InputField>(); }

	TextMesh Premiere(string path) { return Ma.S_Premiere.transform.Find(path).GetComponent<TextMesh>(); }

	/// <summary>The tablet build acts on the second tap of a card.</summary>
	void TapTwice(GameObject go)
	{
		EngineHost.Click(go);
		EngineHost.Click(go);
	}

	/// <summary>A click on a button that tests the pointer itself against its collider in UI-camera space.</summary>
	void UiClick(GameObject go)
	{
		// The pointer and mouse position come from the UI camera's projection. Press and release
		// each get their own frame, so the button sees down and up in separate frames.
		EngineHost.Pointer = go;
		EngineHost.MousePosition = Ma.UICamera.WorldToScreenPoint(go.transform.position);
		EngineHost.MouseDown(0);
		EngineHost.Frame();
		EngineHost.MouseUp(0);
		EngineHost.Frame();
	}

	void Answer(bool ok)
	{
		// One frame after the click lets the answer take effect before the caller asserts.
		EngineHost.Click(Ma.Confirm.transform.Find(ok ? "ConfirmOk" : "ConfirmKo").gameObject);
		EngineHost.Frame();
	}

	/// <summary>Seats the first available worker of a type at a hero's desk (setup, no charge).</summary>
	int Seat(int type, int desk)
	{
		// Empty slots (-1) are skipped; at least one available worker of the type is required, or
		// pos is -1 and the lookup below fails.
		int pos = System.Array.FindIndex(Ma.Gc.AvailableWorkers, w => w > -1 && Ma.Gc.Workers[w].wType == type);
		int id = Ma.Gc.AvailableWorkers[pos];
		Ma.Wo.HireWorker(Hero.pInt, id, desk, true);
		Ma.Wo.ReplaceWorker(pos);
		return id;
	}

	/// <summary>A saved script of the genre, written by the writer at desk 1 (seated if the desk is empty).</summary>
	int ReadyScript(int genre)
	{
		// The desk-1 worker is reused if present, so repeated calls in one test, as in
		// AFilmsRatingIsClampedToZeroAndTen, share one writer.
		int writer = Hero.pWorkers[1] > -1 ? Hero.pWorkers[1] : Seat(0, 1);
		int sid = Ma.Scs.createScript(Hero.pInt, writer, genre, -1);
		// The writer's wWorkingScriptId is reset to -1 right after createScript; the script is
		// then titled "Test Film <id>" and saved.
		Ma.Gc.Workers[writer].wWorkingScriptId = -1;
		Ma.Scs.nameScript("Test Film " + sid, sid);
		Ma.Scs.saveScript(sid);
		return sid;
	}

	/// <summary>Hires the two cheapest actors the hero's fame allows for the script.</summary>
	int CastScript(int sid)
	{
		Script s = Ma.Gc.Scripts[sid];
		// The two cheapest actors within the hero's fame are taken, so at least two must qualify.
		var cast = Ma.Gc.Actors.Where(a => a.aFame <= Hero.pFame).OrderBy(a => a.aSalary).Take(2).ToArray();
		s.sActor1 = cast[0].aId;
		s.sActor2 = cast[1].aId;
		Assert.Equal(0, Ma.Ac.HireActors(Hero.pInt, sid));
		// HireActors must succeed with 0, and sReadyActors is then set directly instead of through
		// the casting screen's AcceptBot.
		s.sReadyActors = true;
		return sid;
	}

	/// <summary>Starts production of the script with the production type (1..6) and a few points.</summary>
	int Produce(int sid, int type)
	{
		// The screen opens on the cast script. Each production gets the given type and one point
		// in category 0, and is confirmed.
		Ma.S_Production.ShowScreen();
		Ma.S_Production.SetType(type);
		Ma.S_Production.PointsOperation(true, 0);
		Ma.S_Production.ConfirmGotoAdvanced();
		Ma.S_Production.ConfirmProduction();
		Answer(true);
		Assert.True(Ma.Gc.Scripts[sid].sInProduction);
		return sid;
	}

	/// <summary>
	/// Finishes the script's production with every input at its best (all luck 10, quality 10,
	/// all points, the best actors, the +0.2 special event) or at its worst, and returns the rating.
	/// </summary>
	float Rate(int sid, bool best)
	{
		Script s = Ma.Gc.Scripts[sid];
		// Every luck value is forced to 10 or to 0.
		for (int i = 0; i < Hero.pRandom10.Length; i++) Hero.pRandom10[i] = best ? 10 : 0;
		// Actors are sorted by skill in the script's genre, ascending: best takes the top two,
		// worst the bottom two.
		var byGenre = Ma.Gc.Actors.OrderBy(a => a.skCat[s.sGenre]).ToArray();
		s.sActor1 = best ? byGenre[byGenre.Length - 1].aId : byGenre[0].aId;
		s.sActor2 = best ? byGenre[byGenre.Length - 2].aId : byGenre[1].aId;
		s.sQuality = best ? 10f : 0f;
		for (int i = 0; i < 10; i++) s.sProductionValues[i] = best ? 10 : 0;
		s.sEvent1 = s.sEvent2 = -1;
		// Events 1 and 2 are cleared. Event 3 is the first type-3 event worth +0.2 on yes and -0.2
		// on no, answered yes for best and no for worst.
		s.sEvent3 = Ma.Gc.ProductionEvents.FindIndex(e => e.peType == 3 && e.peBonusEspYes == 0.2f && e.peBonusEspNo == -0.2f);
		s.sEvent3Answer = best;
		// finishScript computes the final rating; finishProduction then creates the film the
		// caller reads.
		Ma.Scs.finishScript(sid);
		Ma.Scs.finishProduction(sid);
		return s.sFinalRating;
	}

	/// <summary>Answers the production e-mail that paused the script (yes, or no when yes is unaffordable).</summary>
	void AnswerEvent(Script s)
	{
		// The elapsed time identifies which event paused production: with a total of 100 and 60
		// left, elapsed is 40, and an sEvent1Time of 40 selects type 1.
		float elapsed = s.sProductionTimeTotal - s.sProductionTimeLeft;
		int type = s.sEvent1Time == elapsed ? 1 : s.sEvent2Time == elapsed ? 2 : 3;
		// Yes is tried first; if it is refused, no must be accepted.
		if (!Ma.Scs.ScriptAction(s.sId, type, true))
			Assert.True(Ma.Scs.ScriptAction(s.sId, type, false));
	}
}
