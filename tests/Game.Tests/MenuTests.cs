using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void NewGameFromTheMenuStartsTheFirstDay()
	{
		Assert.True(Ma.IsMenu);
		NewGame();
		Assert.Equal(1, Ma.Gt.tDay);
		Assert.Equal(Ma.Gc.GetMoneyInit(3), Hero.pMoney);
		NoErrors();
	}
}
