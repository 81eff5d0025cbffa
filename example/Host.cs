// The host's part: it loads a scene, runs the frame loop on the player's commands and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Order matters here. Register runs only on the first Host. Reset and Input.Reset clear what
	/// an earlier Host left. Reload rereads the saved prefs from their file. The one frame after
	/// loading runs Start, Update and OnGUI, so the first Print already lists the scene's controls.
	/// </summary>
	public Host(string scene)
	{
		Scenes.Register();
		Engine.Reset();
		Input.Reset();
		PlayerPrefs.Reload();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads as a half whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	static Vector2 Point(string x, string y) { return new Vector2(Number(x), Number(y)); }

	// Runs one command (one frame or more) and returns what it printed and the screen.
	public string Run(string line)
	{
		string[] a = line.Trim().Split(' ');
		// Everything after the command word, as typed: "press Buy this car?" gives "Buy this
		// car?".
		string rest = a.Length > 1 ? line.Trim().Substring(a[0].Length + 1) : "";
		var said = new StringBuilder();
		switch (a[0])
		{
			case "click":
				// A point off the screen returns at once, and no frame is run.
				if (!new Rect(0, 0, Screen.width, Screen.height).Contains(Point(a[1], a[2]))) return "no tap outside the screen\n";
				GUI.Tap(Point(a[1], a[2]));
				break;
			case "press": GUI.Press(rest); break;
			case "type": GUI.Type(Point(a[1], a[2]), string.Join(" ", a.Skip(3))); break;
			// Commands count y from the top and touches from the bottom-left: "touch 100 40" on
			// the 640-pixel screen puts the finger at (100, 600).
			case "touch": Input.TouchDown(new Vector2(Number(a[1]), Screen.height - Number(a[2]))); break;
			case "untouch": Input.Lift(); break;
			case "key": Input.PressKey(a[1]); break;
			case "axis": Input.SetAxis(a[1], Number(a[2])); break;
			case "tilt": Input.acceleration = new Vector3(Number(a[1]), 0, 0); break;
			case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); break;
			case "prefs": return string.Join("\n", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)) + "\n";
			case "quit": Engine.quit = true; return "";
			case "wait": return Wait(Number(a[1]));
			case "enter": Contact(a[1], a[2], null, 0, said); break;
			case "crash": Contact(a[1], a[2], Number(a[3]), Number(a[4]), said); break;
			default: return "unknown command: " + line + "\n";
		}
		// Frame returns true when a level loaded at its end. The extra frame lets the new scene
		// run Start, Update and OnGUI, so Print shows its controls.
		if (Engine.Frame()) Engine.Frame();
		return said + Print();
	}

	// Runs S seconds of frames at the normal time scale, and tells each text that appears on the way.
	string Wait(float seconds)
	{
		var said = new StringBuilder();
		// Texts already on screen when the wait begins are not told.
		var shown = new HashSet<string>(GUI.controls.Select(c => c.text));
		// The frame count is rounded, so "wait 1" runs 1 / 0.02 = 50 frames. A quit during the
		// wait stops the loop early.
		for (int i = 0; i < Math.Round(seconds / Time.step) && !Engine.quit; i++)
		{
			Engine.Frame();
			foreach (Control c in GUI.controls)
				if (!string.IsNullOrEmpty(c.text) && !shown.Contains(c.text))
					said.AppendLine(string.Format(CultureInfo.InvariantCulture, "at {0:0.00} s: {1} {2}", Time.timeSinceLevelLoad, c.kind, c.text));
			// Rebuilt each frame, so a text that goes away and later comes back is told again.
			shown = new HashSet<string>(GUI.controls.Select(c => c.text));
		}
		return said + Print();
	}

	/// <summary>
	/// Null when no active object is named mainSceneObject; of the scenes built in Scenes, only the
	/// race makes one.
	/// </summary>
	public static mainSceneScript Race() { GameObject g = GameObject.Find("mainSceneObject"); return g ? g.GetComponent<mainSceneScript>() : null; }

	// player, botN, a scene object's name (a clone by its prefab's name too), a child as parent/child, or an object that a script of the parent holds in a field (player/launcher/rocket).
	public static GameObject Lookup(string name)
	{
		string[] path = name.Split('/');
		mainSceneScript race = Race();
		// botN counts from 1, so "bot2" is race.bots[1]. Any other first name is found by Find,
		// then by its "(Clone)" name.
		GameObject g = path[0] == "player" && race ? race.currentVhicle
			: path[0].StartsWith("bot") && race && int.TryParse(path[0].Substring(3), out int n) && n <= race.bots.Count ? race.bots[n - 1]
			: GameObject.Find(path[0]) ?? GameObject.Find(path[0] + "(Clone)");
		// A null object stays null. A child transform wins over a field, and a field is read by
		// reflection from each component, taking the first GameObject found: "player/launcher" is
		// the car's child, while "player/rocketLauncher" is read from CarControl's field.
		foreach (string child in path.Skip(1))
			g = !g ? null : g.transform.Find(child) ? g.transform.Find(child).gameObject
				: g.GetComponents<Component>().Select(c => c.GetType().GetField(child)?.GetValue(c) as GameObject).FirstOrDefault(f => f);
		return g;
	}

	// enter: A's collider enters B's trigger; crash: they collide at SPEED, the contact at A's local z. A gets the message first.
	static void Contact(string first, string second, float? speed, float z, StringBuilder said)
	{
		GameObject a = Lookup(first), b = Lookup(second);
		// Both sides need an enabled collider on an active object; otherwise nothing is sent and
		// the note goes into the reply.
		Collider ca = a ? a.GetComponent<Collider>() : null, cb = b ? b.GetComponent<Collider>() : null;
		if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
		{
			said.AppendLine("no contact between " + first + " and " + second);
			return;
		}
		// For enter, each side gets OnTriggerEnter with the other's collider.
		if (speed == null)
		{
			a.SendMessage("OnTriggerEnter", cb);
			b.SendMessage("OnTriggerEnter", ca);
			return;
		}
		// Both sides get the same contact point, A's local (0, 0, z) in world space, and opposite
		// relative velocities: "crash player bot1 10 2" gives the player (0, 0, 10) and bot1 (0,
		// 0, -10).
		var contact = new ContactPoint { point = a.transform.TransformPoint(new Vector3(0, 0, z)) };
		a.SendMessage("OnCollisionEnter", new Collision { collider = cb, contacts = new[] { contact }, relativeVelocity = new Vector3(0, 0, speed.Value) });
		b.SendMessage("OnCollisionEnter", new Collision { collider = ca, contacts = new[] { contact }, relativeVelocity = new Vector3(0, 0, -speed.Value) });
	}

	public static string Print()
	{
		var s = new StringBuilder();
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "== {0}  time {1:0.00} s ==", Application.loadedLevelName, Time.timeSinceLevelLoad));
		foreach (Control c in GUI.controls)
			s.AppendLine(c.kind + " " + (c.rect == null ? "(layout)" : c.rect.ToString()) + (c.text == "" ? "" : " \"" + c.text + "\"") + (c.style == "" ? "" : " [" + c.style + "]"));
		foreach (GameObject g in Engine.Objects.ToList())
		{
			if (g.GetComponent<GUIText>() is GUIText t) s.AppendLine("GUIText " + g.name + ": \"" + t.text + "\"");
			if (g.GetComponent<GUITexture>() is GUITexture p)
			{
				Rect r = p.ScreenRect();
				// Flips the texture's rect so y counts from the top: r.y 0 with height 100 on the
				// 640-pixel screen prints at y 540.
				s.AppendLine("GUITexture " + g.name + " " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
			}
		}
		string[] cameras = Engine.Objects.Where(g => g.GetComponent<Camera>() && g.GetComponent<Camera>().enabled).Select(g => g.name).ToArray();
		if (cameras.Length > 0) s.AppendLine("cameras on: " + string.Join(", ", cameras));
		mainSceneScript race = Race();
		// Uses the same player and botN names that Lookup takes, so a printed name can be fed back
		// into a command.
		string Who(GameObject g) { return race && g == race.currentVhicle ? "player" : race && race.bots.Contains(g) ? "bot" + (race.bots.IndexOf(g) + 1) : g.name; }
		foreach (CarCameras follow in Engine.Objects.Select(g => g.GetComponent<CarCameras>()).Where(f => f && f.enabled && f.target).ToList())
			s.AppendLine("follow camera " + follow.name + " at " + follow.transform.position + " on " + Who(follow.target.gameObject) + (follow.isGameOver ? " (stopped: game over)" : ""));
		// TakeLog empties the log, so each reply shows only what was logged since the last one.
		// Identical entries merge into one line with their count.
		foreach (var entry in Engine.TakeLog().GroupBy(e => e)) s.AppendLine("log: " + entry.Key + (entry.Count() > 1 ? " (" + entry.Count() + " times)" : ""));
		foreach (GameObject g in Engine.Objects.Where(g => g.GetComponent<CarControl>()).ToList())
		{
			CarControl car = g.GetComponent<CarControl>();
			VehicleParent vp = g.GetComponent<VehicleParent>();
			string who = Who(g);
			// A car's own name is added only when it differs from its player or botN name.
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "car {0}{1} at {2} hitPoints {3} roundMoney {4} lap {5} isAlife {6} | accel {7} brake {8} steer {9} ebrake {10}",
				who, who == g.name ? "" : " " + g.name, g.transform.position, car.hitPoints, car.roundMoney, car.lap, car.isAlife, vp.accelInput, vp.brakeInput, vp.steerInput, vp.ebrakeInput));
		}
		if (race) s.AppendLine("place " + race.place);
		return s.ToString();
	}
}
