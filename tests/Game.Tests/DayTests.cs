using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DayTests : GameTest
{
	readonly ITestOutputHelper o;
	public DayTests(ITestOutputHelper o) { this.o = o; }

	void Start()
	{
		Ma.menu.DoAction("tutorial");
		NewGame();
	}

	void Drag(GameObject from, GameObject to)
	{
		EngineHost.Pointer = from;
		EngineHost.MouseDown(0);
		EngineHost.Frame();
		EngineHost.Pointer = to;
		EngineHost.Frame();
		EngineHost.MouseUp(0);
		EngineHost.Frame();
	}

	[Fact]
	public void Probe()
	{
		Start();
		o.WriteLine("errors " + EngineHost.Errors.Count + " " + string.Join(" | ", EngineHost.Errors.Select(e => e.ToString()).Distinct().Take(5)));
		o.WriteLine("hero floor " + Hero.pFloor + " pos " + Ma.Hero.transform.position);
		Ma.Pa.ShowParrilla(1);
		EngineHost.Frame();
		var items = GameObject.FindGameObjectsWithTag("FilmCloned").Select(g => g.GetComponent<ParrillaFilmItem>()).ToArray();
		o.WriteLine("film items " + items.Length + " " + string.Join(" ", items.Select(i => i.gameObject.name + "@" + i.transform.position + " act " + i.gameObject.activeInHierarchy)));
		var target = GameObject.Find("LayoutFloating/Parrilla/Parrillas/Parrilla_5/parrillaFilm");
		o.WriteLine("target " + target.transform.position + " act " + target.activeInHierarchy);
		Drag(items[0].gameObject, target);
		o.WriteLine("tip " + Ma.MovieTip.idMovie + " b5 " + Ma.Au.dayBlock[1, 0, 5].bMovie + " n " + Ma.Au.dayBlock[1, 0, 5].bNumeral);
		o.WriteLine("errors " + EngineHost.Errors.Count + " " + string.Join(" | ", EngineHost.Errors.Select(e => e.ToString()).Distinct().Take(5)));
		Ma.Pa.HideParrilla();
		EngineHost.Click(GameObject.Find("Corcho_0"));
		int f = 0;
		while (!Ma.S_Stats.gameObject.activeSelf && f < 3000) { EngineHost.Frame(); f++; }
		o.WriteLine("stats after " + f + " active " + Ma.S_Stats.gameObject.activeSelf + " hero floor " + Hero.pFloor + " pos " + Ma.Hero.transform.position);
		o.WriteLine("errors " + EngineHost.Errors.Count + " " + string.Join(" | ", EngineHost.Errors.Select(e => e.ToString()).Distinct().Take(5)));
	}
}
