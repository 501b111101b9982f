// The start: does Unity's part for this game. Builds the "loading" scene (whose script loads
// "sceneGame"), runs frames, then reads commands from standard input, one a line:
//   click PATH        pointer over the object at PATH, button down one frame, up the next
//   drag FROM TO      button down over FROM, held while the pointer moves onto TO, up over TO
//                     (TO "-": up over no object)
//   key NAME          that key down for one frame (a KeyCode name, or "escape", "space")
//   type PATH TEXT    sets the text of the InputField at PATH
//   wait SECONDS      runs frames for that much game time
//   show PATH         prints "path: text" for each active TextMesh/InputField/Text under PATH
//   quit              OnApplicationQuit, then exit
// At the end of input it runs 3 s more and quits. The data folder is GAME_DATA_PATH, else ~/.tvgame.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const int DragFrames = 5;

	public static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		if (string.IsNullOrEmpty(data))
			data = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tvgame");
		EngineHost.Reset(data);
		Scenes.Register();
		EngineHost.LoadScene("loading");
		EngineHost.RunSeconds(2f);

		// Ends on "quit", at the end of input (after 3 s more) or when the game quits; the
		// scripts get OnApplicationQuit in each case.
		string line;
		bool quit = false;
		while (!quit && !EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "quit")
				quit = true;
			else if (line.Length > 0 && !line.StartsWith("#"))
				Run(line);
		}
		if (!quit && !EngineHost.QuitRequested)
			EngineHost.RunSeconds(3f);
		EngineHost.ApplicationQuit();
		return 0;
	}

	static void Run(string line)
	{
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
		switch (cmd) {
			case "click": {
				// As EngineHost.Click, with the mouse where the object's camera shows it.
				GameObject go = Lookup(arg);
				if (go != null) {
					EngineHost.Pointer = go;
					EngineHost.MousePosition = Scenes.CameraFor(go).WorldToScreenPoint(go.transform.position);
					EngineHost.MouseDown(0);
					EngineHost.Frame();
					EngineHost.MouseUp(0);
					EngineHost.Frame();
				}
				break;
			}
			case "drag": {
				// Down over FROM; the mouse then moves onto TO over DragFrames frames with the button
				// held (OnMouseDrag goes to FROM), and the button is released over TO. TO "-" is no
				// object: the mouse stays where it was pressed.
				string[] ends = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (ends.Length != 2) {
					Console.WriteLine("error: drag needs FROM and TO");
					break;
				}
				GameObject from = Lookup(ends[0]);
				GameObject to = ends[1] == "-" ? null : Lookup(ends[1]);
				if (from == null || (to == null && ends[1] != "-"))
					break;
				EngineHost.Pointer = from;
				Vector3 a = Scenes.CameraFor(from).WorldToScreenPoint(from.transform.position);
				Vector3 b = to == null ? a : Scenes.CameraFor(to).WorldToScreenPoint(to.transform.position);
				EngineHost.MousePosition = a;
				EngineHost.MouseDown(0);
				EngineHost.Frame();
				for (int i = 1; i <= DragFrames; i++) {
					if (i == DragFrames)
						EngineHost.Pointer = to;
					EngineHost.MousePosition = Vector3.Lerp(a, b, (float)i / DragFrames);
					EngineHost.Frame();
				}
				EngineHost.MouseUp(0);
				EngineHost.Frame();
				break;
			}
			case "key":
				if (arg == "escape" || arg == "space")
					EngineHost.PressKey(arg);
				else if (Enum.TryParse(arg, true, out KeyCode key))
					EngineHost.PressKey(key);
				else
					Console.WriteLine("error: unknown key " + arg);
				break;
			case "type": {
				int s2 = arg.IndexOf(' ');
				GameObject go = Lookup(s2 < 0 ? arg : arg.Substring(0, s2));
				if (go != null) {
					InputField field = Find<InputField>(go);
					if (field == null)
						Console.WriteLine("error: no InputField at " + arg);
					else
						field.text = s2 < 0 ? string.Empty : arg.Substring(s2 + 1);
				}
				break;
			}
			case "wait":
				if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
					EngineHost.RunSeconds(seconds);
				else
					Console.WriteLine("error: wait needs seconds");
				break;
			case "show": {
				GameObject go = Lookup(arg);
				if (go != null)
					Show(go.transform, arg);
				break;
			}
			default:
				Console.WriteLine("error: unknown command " + cmd);
				break;
		}
	}

	/// <summary>The object at a path from the scene roots, without making it; reports why not.</summary>
	static GameObject Lookup(string path)
	{
		string[] names = path.Split('/');
		Transform at = null;
		foreach (GameObject root in EngineHost.SceneRoots()) {
			if (root.name == names[0]) {
				at = root.transform;
				break;
			}
		}
		for (int i = 1; at != null && i < names.Length; i++) {
			Transform next = null;
			foreach (Transform child in at) {
				if (child.name == names[i]) {
					next = child;
					break;
				}
			}
			at = next;
		}
		if (at == null) {
			Console.WriteLine("error: no object " + path);
			return null;
		}
		if (!at.gameObject.activeInHierarchy) {
			Console.WriteLine("error: inactive " + path);
			return null;
		}
		return at.gameObject;
	}

	static T Find<T>(GameObject go) where T : Component
	{
		foreach (T c in go.GetComponentsInChildren<T>(false))
			if (c.gameObject == go)
				return c;
		return null;
	}

	static void Show(Transform t, string path)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		TextMesh tm = Find<TextMesh>(t.gameObject);
		if (tm != null)
			Console.WriteLine(path + ": " + tm.text);
		InputField field = Find<InputField>(t.gameObject);
		if (field != null)
			Console.WriteLine(path + ": " + field.text);
		Text text = Find<Text>(t.gameObject);
		if (text != null)
			Console.WriteLine(path + ": " + text.text);
		foreach (Transform child in t)
			Show(child, path + "/" + child.name);
	}
}
