using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class StudioScratch : GameTest
{
	readonly ITestOutputHelper o;
	public StudioScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Explore()
	{
		Ma.ConfigTutorial = false;
		NewGame();
		Ma.S_Script.ShowScreen();
		var go = Ma.S_Script.transform.Find("AcceptBot");
		o.WriteLine("active " + go.gameObject.activeInHierarchy + " tip " + (Ma.tip != null));
		var imo = go.GetComponent<ItemMouseOver>();
		var f = typeof(ItemMouseOver).GetField("Ma", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		o.WriteLine("Ma " + (f.GetValue(imo) != null) + " desc " + (imo.description == null));
	}
}
