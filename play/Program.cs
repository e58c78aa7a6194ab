// The start: does the Unity player's part. Registers the scene builders, loads scene 0, and takes a
// player's taps and keys as typed commands, one a line, printing the event log as it goes.
using System;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Platform and screen size are set before Host.LoadLevel(0) builds scene 0, so anything that
	/// reads them while loading sees the values chosen here.
	/// </summary>
	public static void Start(bool android, int width, int height)
	{
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
		Screen.width = width;
		Screen.height = height;
		Scenes.Register();
		Host.Reset();
		Host.LoadLevel(0);
	}

	// The screen point (bottom-left origin) of a named object through the camera that sees it, or of a
	// GUI button drawn last frame with that skin.
	public static Vector3 Point(string name)
	{
		GameObject g = GameObject.Find(name);
		// An object that exists but sits outside every camera's screen falls through to the GUI
		// button lookup, the same as a name with no object.
		Vector3? seen = g == null ? null : Seen(g);
		if (seen != null)
			return seen.Value;
		// LastOrDefault takes the most recent button draw with this name when one was drawn more
		// than once.
		GuiDraw b = Host.draws.LastOrDefault(d => d.kind == "button" && d.name == name);
		if (b == null)
			throw new ArgumentException("nothing named " + name + " on the screen");
		// GUI rects count y from the top, so the centre is flipped: a button at y 100, 40 high, on
		// a 480-high screen gives 480 - 120 = 360.
		return new Vector3(b.rect.x + b.rect.width / 2, Screen.height - (b.rect.y + b.rect.height / 2), 0);
	}

	static Vector3? Seen(GameObject g)
	{
		// Camera.main is tried first, then every camera; null entries are dropped, so a scene with
		// no main camera still gets searched.
		foreach (Camera c in new[] { Camera.main }.Concat(UnityEngine.Object.FindObjectsOfType<Camera>()).Where(c => c != null))
		{
			Vector3 p = c.WorldToScreenPoint(g.transform.position);
			// A point counts only if it lies in front of the camera (z > 0) and inside the screen;
			// the first camera that passes wins.
			if (p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height)
				return p;
		}
		return null;
	}

	static Vector3 Where(string[] w)
	{
		// Exactly three words means "command X Y" with Y counted from the top, flipped to the
		// bottom-left origin that Point returns; any other count joins the words after the command
		// back into a name, as in "tap PlayButton".
		return w.Length == 3 ? new Vector3(float.Parse(w[1]), Screen.height - float.Parse(w[2]), 0) : Point(string.Join(" ", w.Skip(1)));
	}

	public static void Do(string line)
	{
		// Words are split on single spaces, so a name in a command must match the object's name
		// word for word.
		string[] w = line.Trim().Split(' ');
		Vector3 p;
		switch (w[0])
		{
			case "tap": p = Where(w); Host.Tap(p.x, p.y); break;
			case "down": p = Where(w); Host.PointerDown(p.x, p.y); break;
			case "move": p = Where(w); Host.PointerMove(p.x, p.y); break;
			// Release takes no position.
			case "up": Host.PointerUp(); break;
			// The key name is parsed ignoring case, so "key escape" works; an unknown name makes
			// Enum.Parse throw ArgumentException, which Main prints.
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			// Only the sideways x of the acceleration is set, then Host.Frame is called so scripts
			// can read the new tilt.
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); Host.Frame(); break;
			case "wait": Host.Run(float.Parse(w[1])); break;
			case "look": Console.WriteLine(Look()); break;
			case "prefs": Console.WriteLine(string.Join("\n", PlayerPrefs.Lines())); break;
			// A blank line does nothing instead of printing the help text.
			case "": break;
			default: Console.WriteLine("commands: tap NAME|X Y, down NAME|X Y, move X Y, up, key Escape|Return, tilt X, wait SECONDS, look, prefs, quit"); break;
		}
	}

	public static string Look()
	{
		// Lists every object, tagging each with the screen point a camera sees it at or else its
		// world position, plus sprite, alpha below 1, text, GUI texture and playing animation,
		// then every GUI draw of the last frame.
		string s = "level " + Application.loadedLevel;
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
		{
			Vector3? p = Seen(g);
			SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
			TextMesh tm = g.GetComponent<TextMesh>();
			GUITexture gt = g.GetComponent<GUITexture>();
			s += "\n  " + g.name + (p == null ? " world " + g.transform.position : " at " + (Vector2)p.Value)
				+ (sr != null && sr.sprite != null ? " sprite " + sr.sprite.name : "")
				+ (g.renderer != null && g.renderer.material.color.a < 1 ? " alpha " + g.renderer.material.color.a.ToString("F2") : "")
				+ (tm != null ? " text \"" + tm.text + "\"" : "")
				+ (gt != null && gt.texture != null ? " texture " + gt.texture.name + " " + gt.pixelInset : "")
				+ (g.animation != null && g.animation.playing != null ? " playing " + g.animation.playing : "");
		}
		foreach (GuiDraw d in Host.draws)
			s += "\n  GUI " + d.kind + " " + d.name + " " + d.rect;
		return s;
	}

	public static void Main(string[] args)
	{
		// "--screen WIDTHxHEIGHT" sets the screen size; without it the screen is 800x480.
		int i = Array.IndexOf(args, "--screen");
		string[] size = (i >= 0 ? args[i + 1] : "800x480").Split('x');
		// The printer is set before Start, so events logged while scene 0 loads are printed too.
		Host.printer = e => Console.WriteLine("> " + e);
		Start(args.Contains("--android"), int.Parse(size[0]), int.Parse(size[1]));
		string line;
		// Input ends at "quit" or at end of input.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Do(line);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
}
