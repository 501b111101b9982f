using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// E-mails, live events, awards, quests and the newspaper. Days are reached through the game's own
/// day change (MainClass.NextDay); hours far ahead are reached by setting the clock to the end of
/// the hour before and letting it tick into the minute that matters.
/// </summary>
public class MailTests : GameTest
{
	void Start()
	{
		NewGameWithoutTutorial(4);
	}

	/// <summary>
	/// The clock's day change (Gametime pauses and calls MainClass.NextDay), run until the new day
	/// plays and past minute 7, by which the rivals have planned their day.
	/// </summary>
	void NextDay()
	{
		int day = Ma.Gt.tDay;
		Ma.Gt.tPaused = true;
		Ma.NextDay();
		RunUntil(() => Ma.Gt.tDay == day + 1 && !Ma.IsDayScreen);
		Ma.SetSpeed(4);
		RunMinutes(8);
	}

	/// <summary>
	/// Skips the clock to the last minute of the hour before, then lets it tick through the hour
	/// change (which opens that hour's block) up to hh:mm.
	/// </summary>
	void TickInto(int hours, int minutes)
	{
		Ma.Gt.tHours = hours - 1;
		Ma.Gt.tMinutes = 59;
		RunMinutes(1 + minutes);
		Assert.Equal(hours * 60 + minutes, Ma.Gt.tHours * 60 + Ma.Gt.tMinutes);
	}

	void RunUntil(Func<bool> done, int frames = 3000)
	{
		for (int f = 0; f < frames && !done(); f++)
			EngineHost.Frame();
		Assert.True(done());
	}

	GameObject MailItem(Email mail)
	{
		int index = Hero.pEmails.IndexOf(mail);
		return GameObject.FindGameObjectsWithTag("EmailCloned").Single(g => g.GetComponent<EmailItem>().emId == index);
	}

	void OpenPhone()
	{
		if (!Ma.Telephone.opened)
			EngineHost.Click(Ma.Telephone.gameObject);
		Assert.True(Ma.Telephone.opened);
	}

	/// <summary>The hero's film that airs in today's block (dayBlock[1, hero, block]).</summary>
	Movie AiringFilm(int block)
	{
		int id = Ma.Au.dayBlock[1, Hero.pInt, block].bMovie;
		Assert.True(id > 0);
		return Ma.Gc.Movies[id];
	}

	/// <summary>A film the hero made (the end of a production: a finished script becomes a film).</summary>
	Movie ProduceFilm(int genre, float rating)
	{
		Script s = new Script();
		s.sId = Ma.Gc.Scripts.Count;
		s.sOwner = Hero.pInt;
		s.sName = "Test film " + s.sId;
		s.sGenre = genre;
		s.sProductionType = 1;
		s.sActor1 = 0;
		s.sActor2 = 1;
		s.sFinalRating = s.sQuality = s.sActor1Rating = s.sActor2Rating = s.sResourcesRating = rating;
		Ma.Gc.Scripts.Add(s);
		Ma.Mo.createMovie(s.sId);
		return Ma.Gc.Movies[Hero.pMovies.Last()];
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void TelephoneDeliversMailThatOpensReadAndIsDeleted()
	{
		Start();
		Ma.Em.SendEmailAdsWarning();
		Email mail = Hero.pEmailsUnsent.Last();
		Assert.DoesNotContain(mail, Hero.pEmails);

		RunMinutes(1);
		Assert.DoesNotContain(mail, Hero.pEmailsUnsent);
		Assert.Contains(mail, Hero.pEmails);
		Assert.True(mail.eSent);
		int unread = Ma.Telephone.emailUnread;
		Assert.True(unread > 0);

		OpenPhone();
		EngineHost.Click(MailItem(mail));
		Assert.True(Ma.S_Email.screenEnabled);
		Assert.True(mail.eOpened);
		Assert.Equal(unread - 1, Ma.Telephone.emailUnread);
		Assert.Equal(mail.eSender.ToUpper(), GameObject.Find("LayoutFloating/ScreenEmail/Sender").GetComponent<TextMesh>().text);

		int total = Ma.Telephone.emailTotal;
		EngineHost.Click(MailItem(mail).transform.Find("emailDelete").gameObject);
		Assert.True(mail.eDeleted);
		Assert.False(Ma.S_Email.screenEnabled);
		Assert.Equal(total - 1, Ma.Telephone.emailTotal);
		NoErrors();
	}

	[Fact]
	public void ProductionMailIsAnsweredYesOrNo()
	{
		Start();
		// A script in production whose first event (one that costs money on "yes") falls due on the
		// next tick.
		ProductionEvent ev = Ma.Gc.ProductionEvents.First(e => e.peMoneyYes < 0);
		Script s = new Script();
		s.sId = Ma.Gc.Scripts.Count;
		s.sOwner = Hero.pInt;
		s.sName = "Test production";
		s.sActor1 = 0;
		s.sActor2 = 1;
		s.sInProduction = true;
		s.sProductionTimeTotal = s.sProductionTimeLeft = 100;
		s.sEvent1 = Ma.Gc.ProductionEvents.IndexOf(ev);
		s.sEvent1Time = 1;
		Ma.Gc.Scripts.Add(s);
		RunMinutes(2);
		Email mail = Hero.pEmails.Single(m => m.eActionProduction == s.sId);
		Assert.True(s.sProductionPaused);

		OpenPhone();
		EngineHost.Click(MailItem(mail));
		Assert.True(Ma.S_Email.screenEnabled);

		// "Yes" with too little money is refused and the mail keeps its buttons.
		int money = Hero.pMoney;
		Hero.pMoney = -ev.peMoneyYes - 1;
		Ma.S_Email.DoAction(true);
		Assert.False(mail.eActionAnswered);
		Assert.True(s.sProductionPaused);
		Hero.pMoney = money;

		EngineHost.Click(GameObject.Find("LayoutFloating/ScreenEmail/Bots/BotYes"));
		Assert.True(mail.eActionAnswered);
		Assert.True(mail.eActionAnswerValue);
		Assert.True(s.sEvent1Answer);
		Assert.False(s.sProductionPaused);
		Assert.Equal(money + ev.peMoneyYes, Hero.pMoney);
		NoErrors();
	}

	[Fact]
	public void LiveEventPaysTheReporterAndDeliversAnEventFilm()
	{
		Start();
		NextDay();
		NextDay();
		Assert.Equal(3, Ma.Gt.tDay);
		Event ev = Ma.Gc.ActEvent;
		Assert.NotNull(ev);
		Assert.True(Ma.Ev.npcEvents.gameObject.activeSelf);

		EngineHost.Click(GameObject.Find("Items/NPCs/NPC_events"));
		RunUntil(() => Ma.S_Events.gameObject.activeSelf);
		Reporter reporter = Ma.Gc.Reporters[ev.Reporter2];
		int money = Hero.pMoney;
		EngineHost.Click(GameObject.Find("LayoutFloating/ScreenEvents/Reporter2"));
		Assert.Equal(reporter.wId, ev.ReporterAssigned);
		Assert.Equal(money - reporter.wSalary, Hero.pMoney);
		Assert.Equal(reporter.wSalary, Ma.Gr.moneyMovement[Hero.pInt, 3, 23]);
		Assert.False(Ma.S_Events.gameObject.activeSelf);

		// The reporter's mail comes two hours later and offers the three options.
		Email mail = Hero.pEmailsUnsent.Single(m => m.eActionEvent);
		TickInto(mail.eHour, mail.eMinute);
		Assert.Contains(mail, Hero.pEmails);
		OpenPhone();
		EngineHost.Click(MailItem(mail));
		EngineHost.Click(GameObject.Find("LayoutFloating/ScreenEmail/BotsEvent/BotOp2"));
		Assert.True(ev.ActionTaken);
		Assert.Equal(ev.Option2, ev.OptionSelected);
		Assert.True(mail.eActionAnswered);
		Ma.S_Email.HideScreen();

		int films = Hero.pMovies.Count;
		TickInto(19, 5);
		Assert.True(ev.EventDelivered);
		Assert.Equal(films + 1, Hero.pMovies.Count);
		Movie film = Ma.Gc.Movies[Hero.pMovies.Last()];
		Assert.True(film.mEventMovie);
		Assert.Equal(ev.eGenre, film.mGenre);

		// Once every event has come round, the list refills and each event starts afresh.
		Ma.Gc.EventsSorted.Clear();
		Ma.Ev.SetEvent(true);
		Assert.Equal(-1, ev.ReporterAssigned);
		Assert.False(ev.ActionTaken || ev.EventDelivered);
		NoErrors();
	}

	[Fact]
	public void AwardEntryWinsFameAndGold()
	{
		Start();
		NextDay();
		Assert.Equal(2, Ma.Gt.tDay);
		Award award = Ma.Gc.Awards[2];
		Assert.True(Ma.Aw.npcAwards.gameObject.activeSelf);
		Movie film = ProduceFilm(award.aGenre, 10f);

		EngineHost.Click(GameObject.Find("Items/NPCs/NPC_awards"));
		RunUntil(() => Ma.S_AwardsMovies.gameObject.activeSelf);
		GameObject item = GameObject.FindGameObjectsWithTag("FilmCloned").Single();
		// The list shows its items from the next frame; on a tablet the first tap selects, the
		// second enters the film.
		EngineHost.Frame();
		EngineHost.Click(item);
		EngineHost.Click(item);
		Assert.Equal(film.mId, award.player0Movie);
		Assert.Equal(2, film.mAwardDay);
		Assert.False(Ma.S_AwardsMovies.gameObject.activeSelf);

		// Minute 55 of the awards block (the block the hour change opened) runs FinishAwards.
		int money = Hero.pMoney, fame = Hero.pFame;
		Ma.Gc.ActBlock = Ma.Gc.BlockAwards;
		Ma.Aw.FinishAwards();
		int status = award.aStatus;
		int gold = 0;
		for (int i = 0; i < 5; i++)
			gold += (int)Ma.Gc.AwardValues[status, 3 * i];
		Assert.Equal(Hero.pInt, award.aBMovieOwner[0]);
		Assert.Equal(money + gold, Hero.pMoney);
		Assert.Equal(fame + Ma.Gc.AwardFame.Sum(), Hero.pFame);
		Assert.Equal(5, film.mAwards);
		Assert.Contains(Hero.pEmailsUnsent, m => m.eActionAward);
		NoErrors();
	}

	[Fact]
	public void QuestIsMailedAndPaidWhenTheAiringFilmMatches()
	{
		Start();
		Quest quest = Ma.Gc.Quests[Hero.pQuests[0]];
		Movie film = AiringFilm(0);
		// Today's quest: mailed a minute from now, due at block 0, for a film like the one airing
		// there.
		quest.qHourlaunch = Ma.Gt.tHours;
		quest.qMinutelaunch = Ma.Gt.tMinutes + 1;
		quest.qTime = Ma.Gc.THoursMin + 1;
		quest.qGenre = film.mGenre;
		quest.qRating = film.mRating;
		quest.qMinYear = quest.qMaxYear = int.Parse(film.mYear);

		RunMinutes(1);
		Assert.Equal(Hero.pQuests[0], Hero.pQuestActive);
		Email mail = Hero.pEmailsUnsent.Concat(Hero.pEmails).Single(m => m.eQuest);
		Assert.Equal(quest.qId, mail.eSenderId);

		int fame = Hero.pFame;
		RunMinutes((Ma.Gc.THoursMin + 1) * 60 + 55 - (Ma.Gt.tHours * 60 + Ma.Gt.tMinutes));
		Assert.Equal(quest.qRewardGold, Ma.Gr.moneyMovement[Hero.pInt, 1, 8]);
		Assert.True(Hero.pFame >= fame + quest.qRewardFame);
		Assert.Equal(-1, Hero.pQuestActive);
		NoErrors();
	}

	[Fact]
	public void PorterOpensTheNewspaper()
	{
		Start();
		EngineHost.Click(GameObject.Find("Items/NPCs/NPC_portero"));
		RunUntil(() => Ma.S_Newspaper.screenEnabled);
		Transform np = Ma.S_Newspaper.transform;
		Assert.Equal(Ma.Gts.TheTxt[255, Ma.Gc.Lang], np.Find("newsHeadline").GetComponent<TextMesh>().text);
		Assert.Equal("weather" + (Ma.Gc.Weather[0] - 1), np.Find("weatherToday").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Ma.Gts.TheTxt[295 + Ma.Gc.Weather[1], Ma.Gc.Lang], np.Find("weatherTomorrow").GetComponent<ItemMouseOver>().description);
		Assert.True(Ma.Gt.tPaused);
		NoErrors();
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void AutomaticMailsAreDeletedAtDayEnd()
	{
		Start();
		Ma.Qu.BeginQuest(Hero.pQuests[0]);
		Ma.Em.SendEmailAdsWarning();
		RunMinutes(2);
		Email quest = Hero.pEmails.Single(m => m.eQuest);
		Email plain = Hero.pEmails.Last(m => !m.eQuest);
		Assert.False(quest.eDeleted);

		NextDay();
		Assert.True(quest.eDeleted);
		Assert.False(plain.eDeleted);
		NoErrors();
	}

	[Fact]
	public void UnchosenEventActionIsPickedAtTheLimitHour()
	{
		Start();
		NextDay();
		NextDay();
		Event ev = Ma.Gc.ActEvent;
		Ma.Ev.AssignReporter(0);
		Assert.True(ev.ReporterAssigned > -1);
		Assert.False(ev.ActionTaken);

		TickInto(Ma.Gc.LimitActionHourEvent - 1, 59);
		Assert.False(ev.ActionTaken);
		RunMinutes(1);
		Assert.True(ev.ActionTaken);
		Assert.Contains(ev.OptionSelected, new[] { ev.Option1, ev.Option2, ev.Option3 });
		Assert.Equal(19, ev.HourDeliver);
		Assert.True(Hero.pEmails.Single(m => m.eActionEvent).eActionAnswered);
		NoErrors();
	}

	[Fact]
	public void UnmetQuestPaysNothing()
	{
		Start();
		Quest quest = Ma.Gc.Quests[Hero.pQuests[0]];
		Movie film = AiringFilm(0);
		// Today's quest, due at block 0, asks for a better film than the one airing there.
		Ma.Qu.BeginQuest(Hero.pQuests[0]);
		quest.qTime = Ma.Gc.THoursMin + 1;
		quest.qGenre = -1;
		quest.qRating = film.mRating + 0.5f;
		quest.qMinYear = 0;
		quest.qMaxYear = 2100;

		RunMinutes((Ma.Gc.THoursMin + 1) * 60 + 55 - (Ma.Gt.tHours * 60 + Ma.Gt.tMinutes));
		Assert.Equal(0, Ma.Gr.moneyMovement[Hero.pInt, 1, 8]);
		Assert.Equal(-1, Hero.pQuestActive);
		NoErrors();
	}

	[Fact]
	public void OnlyOneFilmPerPlayerPerAward()
	{
		Start();
		NextDay();
		Award award = Ma.Gc.Awards[2];
		Movie first = ProduceFilm(award.aGenre, 6f);
		Movie second = ProduceFilm(award.aGenre, 7f);
		Ma.S_AwardsMovies.ShowScreen();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("FilmCloned").Length);
		Ma.S_AwardsMovies.HideScreen();
		Ma.Aw.SendMovie(Hero.pInt, first.mId);
		Assert.Equal(first.mId, award.player0Movie);

		// Once a film is entered, the screen no longer opens for a second one.
		Ma.S_AwardsMovies.ShowScreen();
		Assert.False(Ma.S_AwardsMovies.gameObject.activeSelf);
		Assert.Equal(first.mId, award.player0Movie);
		Assert.Equal(-1, second.mAwardDay);
		NoErrors();
	}
}
