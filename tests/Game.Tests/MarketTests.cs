using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The markets: film dealer, ads, loyalty deals, loans, upgrades and antennas, driven through the
/// screens' rows and buttons (tablet build: a row buys on the second tap).
/// </summary>
public class MarketTests : GameTest
{
	const string Floating = "LayoutFloating/";

	/// <summary>A started game with the tutorial switched off in the options (it pauses the clock).</summary>
	void Play()
	{
		NewGameWithoutTutorial();
	}

	static List<GameObject> Rows(string list)
	{
		var rows = new List<GameObject>();
		foreach (Transform t in GameObject.Find(Floating + list).transform) rows.Add(t.gameObject);
		return rows;
	}

	/// <summary>A row shows (and takes taps) from the frame after its list is built.</summary>
	static void Tap(GameObject row)
	{
		EngineHost.Frame();
		EngineHost.Click(row);
		EngineHost.Click(row);
	}

	static int Added(List<int> before, List<int> after) { return after.Except(before).Single(); }

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void AFilmIsBoughtAtTheDealerAndOneSoldBack()
	{
		Play();
		Ma.S_Movies.ShowScreen(false);
		var offered = Ma.S_Movies.arrMovies.ToList();
		var owned = Hero.pMovies.ToList();
		int money = Hero.pMoney;
		// Every row of a page takes taps: the tenth offer, and the last owned film once scrolled to.
		Tap(Rows("ScreenMovies/Movies4Buy")[9]);

		int film = Added(owned, Hero.pMovies);
		Assert.Contains(film, offered);
		Assert.Equal(Hero.pInt, Ma.Gc.Movies[film].mOwner);
		Assert.Equal(money - Ma.Gc.Movies[film].mCost, Hero.pMoney);

		var resale = Hero.pMovies.ToDictionary(m => m, m => Ma.Mo.calcResell(m));
		owned = Hero.pMovies.ToList();
		money = Hero.pMoney;
		EngineHost.Frame();
		EngineHost.Click(GameObject.Find(Floating + "ScreenMovies/BotDown"));
		EngineHost.Click(GameObject.Find(Floating + "ScreenMovies/BotDown"));
		Tap(Rows("ScreenMovies/Movies4Sell").Last());
		int sold = Added(Hero.pMovies, owned);
		Assert.Equal(money + resale[sold], Hero.pMoney);
		Assert.Equal(-1, Ma.Gc.Movies[sold].mOwner);

		// Sorted by length, the list still holds every film of the dealer's kind when a pirate
		// copy (named so that it is not last by name) is owned too.
		Movie copy = Ma.Gc.Movies.First(m => m != null && m.mPirate == 1 && m.mOwner == -1);
		copy.mName = "0" + copy.mName;
		copy.mOwner = Hero.pInt;
		Hero.pMovies.Add(copy.mId);
		EngineHost.Click(GameObject.Find(Floating + "ScreenMovies/MoviesSellSort/SortButton4"));
		EngineHost.Frame();
		Assert.Equal(Hero.pMovies.Select(m => Ma.Gc.Movies[m]).Count(m => !m.mBlocked && !m.mEventMovie && m.mPirate != 1 && m.mSpecial != 2),
			Rows("ScreenMovies/Movies4Sell").Count);
		NoErrors();
	}

	[Fact]
	public void AnAdBoughtAtTheAgencyPaysOnceAiredItsBlocks()
	{
		Play();
		Ma.S_Ads.ShowScreen();
		var owned = Hero.pAds.ToList();
		int money = Hero.pMoney;
		Tap(Rows("ScreenAds/Ads4Buy")[0]);
		int id = Added(owned, Hero.pAds);
		Ad ad = Ma.Gc.Ads[id];
		Assert.Equal(Hero.pInt, ad.aOwner);
		Assert.Equal(money, Hero.pMoney);

		// Each airing that met the ad's terms reaches successAd (Audience.setRunningBlockAd).
		for (int i = 1; i < ad.aBlocks; i++) Ma.Ads.successAd(id, Hero.pInt);
		Assert.Equal(money, Hero.pMoney);
		int pay = ad.aGold + (int)Mathf.Round(0.01f * ad.aGold * Ma.Wo.GetBonusAdsMoney(Hero.pInt));
		Ma.Ads.successAd(id, Hero.pInt);
		Assert.Equal(money + pay, Hero.pMoney);
		Assert.DoesNotContain(id, Hero.pAds);
		Assert.Equal(-1, ad.aOwner);
		NoErrors();
	}

	[Fact]
	public void ALoyaltyDealIsBoughtAtTheNewsDesk()
	{
		Play();
		Ma.S_News.ShowScreen();
		var owned = Hero.pFidelitys.ToList();
		int money = Hero.pMoney;
		Tap(Rows("ScreenNews/Fidelitys4Buy")[0]);
		int id = Added(owned, Hero.pFidelitys);
		Assert.Equal(Hero.pInt, Ma.Gc.Fidelitys[id].fOwner);
		Assert.Equal(money - Ma.Gc.Fidelitys[id].fGold, Hero.pMoney);
		NoErrors();
	}

	[Fact]
	public void ALoanPaysOutAndIsRepaidAtItsDeadline()
	{
		Play();
		// The fastest clock, and a deadline past the day's first minute (that one falls on the day start).
		EngineHost.Click(GameObject.Find("Layout/Time3"));
		RunMinutes(2);
		Ma.S_Loan.ShowScreen();
		int money = Hero.pMoney;
		int day = Ma.Gt.tDay;
		int amount = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, Hero.pStatus, 7];
		EngineHost.Click(GameObject.Find(Floating + "ScreenLoan/Loan1Bot"));
		Assert.Equal(money + amount, Hero.pMoney);
		Assert.Equal(Hero.pStatus, Hero.pLoanStatus);
		Assert.Equal(day + 3, Hero.pLoanExpireDay);
		Assert.False(Ma.S_Loan.screenEnabled);

		// Jump the calendar to one minute before the deadline and let the clock reach it.
		money = Hero.pMoney;
		int deadline = Hero.pLoanExpireHour * 60 + Hero.pLoanExpireMinutes - 1;
		Ma.Gt.tDay = Hero.pLoanExpireDay;
		Ma.Gt.tHours = deadline / 60;
		Ma.Gt.tMinutes = deadline % 60;
		RunMinutes(1);
		Assert.Equal(money - amount, Hero.pMoney);
		Assert.Equal(-1, Hero.pLoanStatus);
		Assert.Equal(Ma.Gt.tDay + 2, Hero.pLoanUnblockDay);
		NoErrors();
	}

	[Fact]
	public void AnUpgradeIsBoughtAtTheTechShop()
	{
		Play();
		Ma.S_Tech.ShowScreen();
		int money = Hero.pMoney;
		// Upgrade 0 (the chroma) has the lowest shop order, so it is the first row.
		Tap(GameObject.Find(Floating + "ScreenTech/tUpgrades/upgrade_0"));
		Assert.True(Hero.pUpgrades[0]);
		Assert.Equal(money - Ma.Gc.Upgrades[0].uCost, Hero.pMoney);
		NoErrors();
	}

	[Fact]
	public void AnAntennaIsPlacedOnTheMap()
	{
		Play();
		Hero.pFame = Ma.Gc.AntenaFame * 2;
		Ma.S_Antenas.ShowScreen();
		Antena cell = Ma.Gc.AntenaMap[0, 0];
		Assert.Equal(-1, cell.owner);
		int money = Hero.pMoney;
		int audience = Hero.pChannelAudience;
		int cost = Ma.ATs.GetAntenaCost(Hero.pInt, cell);
		int potency = Ma.ATs.GetAntenaPotency(Hero.pInt, cell);

		ClickMapCell(0, 0);
		Assert.True(Ma.IsConfirmScreen);
		EngineHost.Click(GameObject.Find(Floating + "Confirm/ConfirmOk"));
		Assert.Equal(Hero.pInt, cell.owner);
		Assert.Equal(money - cost, Hero.pMoney);
		Assert.Equal(audience + potency, Hero.pChannelAudience);
		Assert.Equal(1, Ma.ATs.GetOwnedAntenas(Hero.pInt));
		NoErrors();
	}

	/// <summary>Points at a cell of the antenna map (the map's origin is its top-left corner) and presses there.</summary>
	void ClickMapCell(int x, int y, bool press = true)
	{
		float w = Ma.Gc.AntenaMapWidth / Ma.Gc.AntenaMapX, h = Ma.Gc.AntenaMapHeigt / Ma.Gc.AntenaMapY;
		EngineHost.Pointer = GameObject.Find(Floating + "ScreenAntenas/Background");
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(new Vector3((x + 0.5f) * w - 430f, 421.5f - (y + 0.5f) * h, 0));
		EngineHost.Frame();
		if (!press) return;
		EngineHost.MouseDown(0);
		EngineHost.Frame();
		EngineHost.MouseUp(0);
		EngineHost.Frame();
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void PurchasesBeyondTheMoneyAreRefusedAndChargeNothing()
	{
		Play();
		Movie film = Ma.Gc.Movies.First(m => m != null && m.mOwner == -1);
		Hero.pMoney = film.mCost - 1;
		Assert.Equal(2, Ma.Mo.buyMovie(Hero.pInt, film.mId));
		Assert.Equal(film.mCost - 1, Hero.pMoney);
		Assert.DoesNotContain(film.mId, Hero.pMovies);
		Assert.Equal(-1, film.mOwner);

		Fidelity deal = Ma.Gc.Fidelitys.First(f => f != null && f.fOwner == -1);
		Hero.pMoney = deal.fGold - 1;
		Assert.Equal(2, Ma.FIs.buyFidelity(deal.fId, Hero.pInt));
		Assert.Equal(deal.fGold - 1, Hero.pMoney);
		Assert.DoesNotContain(deal.fId, Hero.pFidelitys);

		Hero.pMoney = Ma.Gc.Upgrades[0].uCost - 1;
		Assert.Equal(4, Ma.Up.BuyUpgrade(Hero.pInt, 0));
		Assert.Equal(Ma.Gc.Upgrades[0].uCost - 1, Hero.pMoney);
		Assert.False(Hero.pUpgrades[0]);
		NoErrors();
	}

	[Fact]
	public void ASecondLoanIsRefusedWhileOneIsRunning()
	{
		Play();
		Ma.S_Loan.ShowScreen();
		EngineHost.Click(GameObject.Find(Floating + "ScreenLoan/Loan1Bot"));
		int money = Hero.pMoney;
		int due = Hero.pLoanMoney;

		// Reopening only repeats the deadline; a loan asked for anyway is refused.
		Ma.S_Loan.ShowScreen();
		Assert.False(Ma.S_Loan.screenEnabled);
		Ma.S_Loan.GetLoan(Hero.pStatus, 2);
		Assert.Equal(money, Hero.pMoney);
		Assert.Equal(0, Hero.pLoanType);
		Assert.Equal(due, Hero.pLoanMoney);
		NoErrors();
	}

	[Fact]
	public void AnUpgradeOwnedOrMissingItsPrerequisiteIsRefused()
	{
		Play();
		Assert.Equal(0, Ma.Up.BuyUpgrade(Hero.pInt, 1));
		int money = Hero.pMoney;
		Assert.Equal(1, Ma.Up.BuyUpgrade(Hero.pInt, 1));
		Assert.Equal(money, Hero.pMoney);

		// Upgrade 3 needs fame 150 and upgrade 0.
		Assert.Equal(2, Ma.Up.BuyUpgrade(Hero.pInt, 3));
		Hero.pFame = Ma.Gc.Upgrades[3].uReqFame;
		Assert.Equal(3, Ma.Up.BuyUpgrade(Hero.pInt, 3));
		Assert.False(Hero.pUpgrades[3]);
		Assert.Equal(money, Hero.pMoney);
		NoErrors();
	}

	[Fact]
	public void ResalePriceFallsWithFreshness()
	{
		Play();
		int film = Hero.pMovies[0];
		Movie m = Ma.Gc.Movies[film];
		m.mFresh = Ma.Gc.MaxFreshness;
		int fresh = Ma.Mo.calcResell(film);
		Assert.Equal((int)Mathf.Floor(m.mCost * 0.75f), fresh);
		m.mFresh = Ma.Gc.MaxFreshness - 40;
		int stale = Ma.Mo.calcResell(film);
		// 0.5% of the cost per missing point: 40 points take off another 20%.
		Assert.InRange(fresh - stale, (int)(m.mCost * 0.2f) - 1, (int)(m.mCost * 0.2f) + 1);

		int money = Hero.pMoney;
		Ma.Mo.sellMovie(Hero.pInt, film, false);
		Assert.Equal(money + stale, Hero.pMoney);
		NoErrors();
	}

	[Fact]
	public void AnAdLeftUnairedPastItsExpiryChargesItsPenalty()
	{
		Play();
		foreach (int a in Hero.pAds.ToArray()) Ma.Ads.sellAd(a, Hero.pInt);
		int id = Ma.Gc.Ads.First(a => a != null && a.aOwner == -1).aId;
		Assert.Equal(0, Ma.Ads.buyAd(Hero.pInt, id));
		Ad ad = Ma.Gc.Ads[id];
		int money = Hero.pMoney;

		// One check per day end (MainClass.BeginNewDay); the ad may run aExpire days.
		for (int d = 0; d < ad.aExpire; d++) Ma.Ads.CheckAds();
		Assert.Equal(money, Hero.pMoney);
		Assert.Contains(id, Hero.pAds);
		Ma.Ads.CheckAds();
		Assert.Equal(money - ad.aPenalty, Hero.pMoney);
		Assert.DoesNotContain(id, Hero.pAds);
		Assert.Equal(-1, ad.aOwner);
		NoErrors();
	}

	[Fact]
	public void AnAntennaOnAnOccupiedCellIsRefused()
	{
		Play();
		Hero.pFame = Ma.Gc.AntenaFame * 2;
		Ma.Gc.AntenaMap[1, 0].owner = Ma.NPC1Script.pInt;
		Ma.S_Antenas.ShowScreen();
		int money = Hero.pMoney;
		int audience = Hero.pChannelAudience;

		ClickMapCell(1, 0);
		Assert.False(Ma.IsConfirmScreen);

		// Sliding onto the rival's cell from a free one must not keep the free cell's offer.
		ClickMapCell(0, 0, false);
		ClickMapCell(1, 0);
		if (Ma.IsConfirmScreen) EngineHost.Click(GameObject.Find(Floating + "Confirm/ConfirmOk"));
		Assert.Equal(Ma.NPC1Script.pInt, Ma.Gc.AntenaMap[1, 0].owner);
		Assert.Equal(-1, Ma.Gc.AntenaMap[0, 0].owner);
		Assert.Equal(money, Hero.pMoney);
		Assert.Equal(audience, Hero.pChannelAudience);

		// The map's buy handler refuses the cell as well.
		Ma.ATs.BuyAntena(Hero.pInt, 1, 0);
		Assert.Equal(Ma.NPC1Script.pInt, Ma.Gc.AntenaMap[1, 0].owner);
		Assert.Equal(audience, Hero.pChannelAudience);
		NoErrors();
	}
}
