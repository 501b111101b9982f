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
		int n = EngineHost.Errors.Count;
		Ma.S_Script.ShowScreen();
		var go = Ma.S_Script.transform.Find("DismissBot");
		var sc = Ma.S_Script.GetType().GetField("Scp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Ma.Gc.Workers[0].wOwner = -1;
		EngineHost.Pointer = go.gameObject; EngineHost.MouseDown(0); EngineHost.Frame();
		foreach (var e in EngineHost.Errors.Skip(n)) o.WriteLine(e.ToString().Split('\n')[0] + " | " + string.Join(" / ", e.StackTrace.Split('\n').Take(3)));
		var imo = go.GetComponent<ItemMouseOver>();
		var f = typeof(ItemMouseOver).GetField("Ma", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		o.WriteLine("Ma " + (f.GetValue(imo) != null) + " desc " + (imo.description == null) + " tip " + (Ma.tip != null));
	}
}
