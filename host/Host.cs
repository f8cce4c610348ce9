/*
 * Runs the game without Unity. Boot resets Engine, points it at a prefs file and a cloud folder,
 * registers the loading screen, the game scene and one scene per platform name, loads scene 0 and
 * steps one frame. Main then feeds each line of a script file, or of standard input, to Do, which
 * turns the line into frames, key presses, touches, clicks or slider values, or into a report of
 * the state. Click and Show only see components that Shown accepts, so a hidden canvas also hides
 * its buttons and texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static Parts;

// does Unity's part: registers the build list, loads scene 0, runs frames and takes typed commands
public static class Host
{
	public static void Main(string[] args)
	{
		string prefs = null, cloud = null, script = null;
		// A flag takes the argument after it as its value and skips past it; any other argument is
		// a script path, the last one winning, and with none the commands come from the console.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--cloud") cloud = args[++i];
			else script = args[i];
		}
		Boot(prefs, cloud);
		var input = script != null ? new StreamReader(script) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			var output = Do(line);
			if (output.Length > 0) Console.WriteLine(output);
			// Checked after printing, so quit still answers bye; quitRequested also ends the loop
			// when the game itself quits during the command's frames.
			if (line.Trim() == "quit" || Engine.quitRequested) break;
		}
	}

	public static void Boot(string prefsFile = null, string cloudFolder = null)
	{
		Engine.Reset();
		Engine.PrefsFile(prefsFile);
		Engine.cloudFolder = cloudFolder;
		// Registered first, so LoadScene(0) below opens the loading screen; the play button asks
		// for scene 1, the game scene registered next.
		Engine.RegisterScene("start", StartScene);
		Engine.RegisterScene("game", GameScene.Build);
		foreach (var name in Platforms.Names) Engine.RegisterScene(name, Platforms.Builder(name));
		Engine.LoadScene(0);
		Frames(1);
	}

	// scene 0: the loading screen
	static void StartScene()
	{
		var go = Obj("start");
		var s = go.Add<start>();
		go.Add<AudioSource>();
		s.musicClips = new[] { Clip("title_1"), Clip("title_2") };
		var canvas = Canvas("startCanvas");
		s.playButton = Button("playButton", canvas, () => s.loadLevelAsync(1));
		s.loadingBar = Slider("loadingBar", canvas, active: false);
		var fade = Canvas("fadeCanvas");
		fade.GetComponent<CanvasGroup>().alpha = 0;
		s.uiFadeInCanvas = fade.GetComponent<Canvas>();
	}

	public static string Do(string line)
	{
		// Splitting drops empty entries, so runs of spaces are harmless; a blank line or one
		// starting with # returns an empty string and steps no frame.
		var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		try
		{
			switch (p[0])
			{
				case "frames": Frames(int.Parse(p[1])); return "";
				// Upper-casing lets "key w" parse as KeyCode.W; the frame after the press lets the
				// game react before the next command.
				case "key": Engine.PressKey(Enum.Parse<KeyCode>(p[1].ToUpper())); Frames(1); return "";
				case "swipe": Swipe(p[1]); return "";
				case "click": return Click(p[1]);
				case "set":
					var slider = Active<Slider>().FirstOrDefault(s => s.gameObject.name == p[1]);
					if (slider == null) return "no slider " + p[1];
					slider.value = float.Parse(p[2], CultureInfo.InvariantCulture);
					return "";
				case "show": return Show();
				case "prefs": return string.Join("\n", Engine.prefs.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
				case "background": Engine.SendToAll("OnApplicationPause", true); return "";
				case "quit": return "bye";
				default: return "unknown command: " + p[0];
			}
		}
		// a command's own arguments are wrong; an error in the game, under the engine, goes on
		catch (Exception e) when ((e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) &&
			!new System.Diagnostics.StackTrace(e).GetFrames().Any(f => f.GetMethod()?.DeclaringType?.Assembly == typeof(Engine).Assembly))
		{
			// For example "frames" with no count fails on p[1], and "swipe sideways" throws
			// ArgumentException; both end here with this list.
			return "usage: frames N | key w|a|s|d | swipe up|down|left|right | click NAME | set NAME VALUE | show | prefs | background | quit";
		}
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Step();
	}

	// a finger down, moved 100 pixels the next frame, then lifted
	static void Swipe(string direction)
	{
		var start = new Vector2(500, 500);
		// From (500, 500), "up" ends at (500, 600) and "left" at (400, 500); all three touches are
		// queued before the three frames run.
		var d = direction switch { "up" => new Vector2(0, 100), "down" => new Vector2(0, -100), "left" => new Vector2(-100, 0), "right" => new Vector2(100, 0), _ => throw new ArgumentException() };
		Engine.Touches(new Touch(TouchPhase.Began, start));
		Engine.Touches(new Touch(TouchPhase.Moved, start + d));
		Engine.Touches(new Touch(TouchPhase.Ended, start + d));
		Frames(3);
	}

	static IEnumerable<T> Active<T>() where T : Component =>
		UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();

	// shown under an enabled canvas; a tap also needs every canvas group on the way interactable
	static bool Shown(Component c, bool tap = false)
	{
		// Walks from the component up to the root: a disabled canvas, or one whose camera recorded
		// in drawnBy is inactive, hides everything below it; for taps, any non-interactable
		// CanvasGroup on the way also blocks.
		for (var t = c.transform; t != null; t = t.parent)
		{
			var canvas = t.GetComponent<Canvas>();
			var group = t.GetComponent<CanvasGroup>();
			if (canvas != null && (!canvas.enabled || drawnBy.TryGetValue(canvas, out var cam) && !cam.gameObject.activeInHierarchy)) return false;
			if (tap && group != null && !group.interactable) return false;
		}
		return true;
	}

	static string Click(string name)
	{
		// Buttons are tried before toggles, so a clickable button wins over a toggle of the same
		// name; either is followed by one frame.
		var button = Active<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable && Shown(b, true));
		if (button != null) { button.onClick.Invoke(); Frames(1); return ""; }
		var toggle = Active<Toggle>().FirstOrDefault(t => t.gameObject.name == name && t.interactable && Shown(t, true));
		if (toggle != null) { toggle.isOn = !toggle.isOn; Frames(1); return ""; }
		return "nothing to click: " + name;
	}

	static string Show()
	{
		var o = new StringBuilder();
		o.AppendLine("scenes: " + string.Join(" ", Engine.loadedScenes));
		o.AppendLine("canvases: " + string.Join(" ", Active<Canvas>().Where(c => Shown(c)).Select(c => c.gameObject.name)));
		// Panels are shown objects whose name contains Panel and that carry no Button, so a button
		// named like a panel is left out.
		o.AppendLine("panels: " + string.Join(" ", Active<Transform>().Where(t => t.gameObject.name.Contains("Panel") && !t.GetComponent<Button>() && Shown(t)).Select(t => t.gameObject.name)));
		foreach (var t in Active<Text>().Where(t => Shown(t))) o.AppendLine(t.gameObject.name + "=" + t.text);
		var ui = global::UI.uiScript;
		var sc = sheepController.sheepControllerScript;
		// Unity objects test false when missing, so the game lines appear only while both the UI
		// and sheep controller instances exist.
		if (ui && sc)
		{
			o.AppendLine($"score {ui.score} apples {ui.appleScore} gems {ui.gemScore} (this game {ui.gemCount}) high score {PlayerPrefs.GetInt("high_score")}");
			o.AppendLine("selected: sheep " + PlayerPrefs.GetString("sheep_color") + ", hat " + PlayerPrefs.GetString("selected_hat") + ", wheels " + PlayerPrefs.GetString("selected_wheels") +
				", toob " + PlayerPrefs.GetString("selected_toob") + ", umbrella " + PlayerPrefs.GetString("selected_umbrella") + ", worlds " +
				string.Join(" ", GameScene.Worlds.Where(w => PlayerPrefs.GetInt("world_" + w + "_selected") == 1)));
			var colors = coloringManager.CM;
			o.AppendLine($"season {ui.season}: atlas {colors.atlasMat.mainTexture} platform {colors.platform.mainTexture} apples {colors.appleMat.mainTexture}");
			// The first matching state wins: a dead sheep reads dead even mid-jump, and sliding is
			// only reported when no aerial jump or umbrella applies.
			var state = sc.sheepDead ? "dead" : !ui.gameStarted ? "waiting" : sc.isAerialJumping ? "aerial jump" : sc.hasUmbrella ? "umbrella" :
				sc.anim.GetBool("sliding") ? "sliding" : sc.isJumping ? "jumping" : sc.inInnertube ? "innertube" : "running";
			var carrying = new[] { sc.sheepInnertube, sc.sheepWheelbarrow, sc.sheepUmbrella, sc.sheepMagnet }.Where(g => g.activeInHierarchy).Select(g => g.name);
			var look = ui.sheep.activeInHierarchy && ui.sheep.GetComponent<Renderer>().enabled ? ui.sheep.GetComponent<Renderer>().material.name : "hidden";
			o.AppendLine($"sheep ({look}) lane {sc.currentLane} at {sc.transform.position} {state} {string.Join(" ", carrying)}");
		}
		// Only the last eight sounds are listed, and the list is emptied either way, so the next
		// show reports only newer sounds.
		o.Append("sounds: " + string.Join(" ", Engine.sounds.TakeLast(8)));
		Engine.sounds.Clear();
		return o.ToString();
	}
}
