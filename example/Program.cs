/*
 * Runs the game scripts from text commands on standard input: Main calls Start once, then Do for
 * each line until input ends. Start resets the shared static state and loads the first level, with
 * Build as the engine's hook that creates each level's objects. Do turns a command into touches
 * kept in fingers and into frames run through Engine.Frame. Show then prints only the values that
 * differ from the snapshot kept in seen, so each command's output is just what it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds each level's objects, feeds touches from commands read one a
/// line (press NAME, release NAME, wait SECONDS, load LEVEL), runs frames and prints what changed.
/// </summary>
public static class Program
{
	/// <summary>
	/// Touches by object name, kept between frames so a pressed finger stays down until its release
	/// command; pressing the same name again replaces its entry.
	/// </summary>
	static readonly Dictionary<string, Touch> fingers = new Dictionary<string, Touch>();
	static Dictionary<string, string> seen = new Dictionary<string, string>();
	/// <summary>
	/// Buttons made so far in the current level; Button pre-increments it, so the first button sits
	/// at x 100.
	/// </summary>
	static int place;

	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null; )
			Do(line);
	}

	/// <summary>
	/// Starts the game afresh at "Splash".
	/// </summary>
	public static void Start()
	{
		Engine.levels = new[] { "Splash", "Vehicle Selection", "Level1", "Level2", "Game Over" };
		Engine.build = Build;
		// Clearing prefs, scale, pause, fingers and seen lets each test call Start without state
		// left from an earlier one; Time.time is not reset, so it keeps rising across restarts.
		PlayerPrefs.values.Clear();
		Time.timeScale = 1;
		AudioListener.pause = false;
		fingers.Clear();
		seen.Clear();
		Engine.Load(0);
		Show();
	}

	public static void Do(string line)
	{
		// At most two parts, so a level name with a space, as in "load Vehicle Selection", stays
		// whole; a line without an argument gets an empty one, and an unknown command only runs
		// Show.
		var word = line.Trim().Split(new[] { ' ' }, 2);
		var arg = word.Length > 1 ? word[1] : "";
		switch (word[0])
		{
			case "press":
			case "release":
				// Find skips hidden objects, so an unknown name or a button under a hidden parent
				// gives no collider and the touch lands at (0, 0, 0), which no button box reaches:
				// the nearest center is at x 100 and each box spans only 40 either side.
				var o = GameObject.Find(arg);
				var c = o == null ? null : o.GetComponent<Collider>();
				fingers[arg] = new Touch { position = c == null ? new Vector3() : c.center, phase = word[0] == "press" ? TouchPhase.Began : TouchPhase.Ended };
				Frame();
				break;
			case "wait":
				// Seconds over step, rounded: "wait 0.5" is 25 frames at the default step of 0.02,
				// "wait 4.9" is 245; Math.Round sends halves to even, so "wait 0.01" runs none.
				for (var n = Math.Round(float.Parse(arg) / Engine.step); n > 0; n--)
					Frame();
				break;
			case "load":
				// Engine.Load builds the new level at once; the Frame after it gives the new
				// scripts their Start and first Update before Show.
				Engine.Load(Array.IndexOf(Engine.levels, arg));
				Frame();
				break;
		}
		Show();
	}

	/// <summary>
	/// One frame with the fingers down: a finger that began stays Stationary, one that ended lifts.
	/// </summary>
	static void Frame()
	{
		// Taken before the frame, so scripts see Began only on the press frame and Ended only on
		// the release frame.
		Input.touches = fingers.Values.ToArray();
		Engine.Frame();
		// ToList copies the keys because the loop removes and replaces entries; a pressed finger
		// then reports Stationary on every later frame until released.
		foreach (var name in fingers.Keys.ToList())
			if (fingers[name].phase == TouchPhase.Ended)
				fingers.Remove(name);
			else
				fingers[name] = new Touch { position = fingers[name].position, phase = TouchPhase.Stationary };
	}

	static void Show()
	{
		// Objects that share a name leave only the last one's description, and a key missing from
		// now is never printed as gone.
		var now = new Dictionary<string, string> { { "level", Application.loadedLevelName }, { "timeScale", Time.timeScale + "" }, { "audio paused", AudioListener.pause + "" } };
		foreach (var p in PlayerPrefs.values)
			now["PlayerPrefs " + p.Key] = p.Value + "";
		foreach (var o in Engine.objects)
			now[o.name] = Describe(o);
		foreach (var p in now)
			if (!seen.ContainsKey(p.Key) || seen[p.Key] != p.Value)
				Console.WriteLine(p.Key + ": " + p.Value);
		seen = now;
	}

	static string Describe(GameObject o)
	{
		var s = o.activeInHierarchy ? "shown" : "hidden";
		var sprite = o.GetComponent<SpriteRenderer>();
		s += sprite != null ? " alpha " + sprite.color.a : " at " + o.transform.localPosition + " rotation " + o.transform.rotation.eulerAngles;
		var text = o.GetComponent<TextMesh>();
		if (text != null)
			s += " text " + text.text;
		var animation = o.GetComponent<Animation>();
		if (animation != null)
			s += " played [" + string.Join(", ", animation.played) + "]";
		var audio = o.GetComponent<AudioSource>();
		if (audio != null)
			s += " sounds [" + string.Join(", ", audio.played) + "]";
		return s;
	}

	static void Build(string level)
	{
		// Reset so a level's buttons get the same screen places however often it loads; "Game
		// Over" matches no branch and is left empty.
		place = 0;
		if (level == "Splash")
			new GameObject("splash").AddComponent<loadgame>();
		if (level == "Vehicle Selection")
		{
			new GameObject("car").AddComponent<rotateCar>();
			new GameObject("turntable").AddComponent<rotateObject>();
		}
		if (level.StartsWith("Level"))
			Race();
	}

	/// <summary>
	/// The race HUD with every public field of touchrace wired, the car and the minimap markers.
	/// </summary>
	static void Race()
	{
		var hud = new GameObject("HUD");
		hud.AddComponent<AudioSource>();
		// AddComponent runs touchrace's Awake here, before the fields below are set; its Start
		// runs on the first frame, after Race has wired them all. The AudioSource added above is
		// what the HUD's audio property returns.
		var race = hud.AddComponent<touchrace>();
		race.Camra = hud.AddComponent<Camera>();
		// Places follow creation order: pause 100, resume 200, restart 300, menu 400, header 500,
		// cami 600, reverse 700, Gear 800, accelerate 900, noC 1000, yesC 1100, highscore 1200;
		// 100 apart with 80-wide boxes, no two overlap.
		race.pausebutton = Button("pause", null);
		race.pauseDialog = Animated("pauseDialog");
		foreach (var name in new[] { "resume", "restart", "menu" })
			Button(name, race.pauseDialog);
		race.pauseBackGround = new GameObject("pauseBackGround").transform;
		race.Loading = new GameObject("Loading");
		race.head = Animated("head");
		Button("header", race.head);
		race._CountDown = new GameObject("countdown").AddComponent<TextMesh>();
		race._CountDown.text = "3";
		race.adio = new AudioClip { name = "gear" };
		Button("cami", null);
		Button("reverse", null);
		Button("Gear", null);
		Button("accelerate", null).gameObject.tag = "race";
		new GameObject("steering").AddComponent<Rotation>();
		var chance = new GameObject("chance");
		chance.tag = "Chance";
		Button("noC", chance.transform);
		Button("yesC", chance.transform);
		Button("highscore", null).gameObject.tag = "hs";
		var car = new GameObject("car");
		car.tag = "car";
		car.transform.localPosition = new Vector3(10, 1, 20);
		car.transform.Rotate(0, 45, 0);
		new GameObject("Cylinder").transform.localPosition = new Vector3(30, 2, 40);
		new GameObject("MYindi").AddComponent<followTarget>();
		new GameObject("marker").AddComponent<followTarget>();
		// Hidden last, after the buttons are parented, so resume, restart and menu are hidden with
		// the dialog; Find and Raycast skip them until the dialog is shown.
		race.pauseDialog.gameObject.SetActive(false);
		race.pauseBackGround.gameObject.SetActive(false);
		race.Loading.SetActive(false);
	}

	static Transform Animated(string name)
	{
		var o = new GameObject(name);
		o.AddComponent<Animation>();
		return o.transform;
	}

	/// <summary>
	/// A button: a sprite and a collider at a screen place of its own.
	/// </summary>
	static Transform Button(string name, Transform parent)
	{
		var o = new GameObject(name);
		o.AddComponent<SpriteRenderer>();
		// Every button shares y 100 and z 0, so only x tells them apart on the screen.
		o.AddComponent<Collider>().center = new Vector3(100 * ++place, 100, 0);
		if (parent != null)
			o.transform.parent = parent;
		return o.transform;
	}
}
