/*
 * Checks the game's behaviour through Program's commands, one xUnit test a behaviour. xUnit makes
 * a new instance for each test, so the constructor sends console output into log and restarts the
 * game before every test. Parallel runs are turned off because Program, the engine and the console
 * are shared static state. Assertions read the log for the stub services' lines, PlayerPrefs for
 * values the scripts store, and active objects found by name.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the example's levels and commands, then the rule that touches rest on.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Holds everything printed: Show's changes and the stub services' lines alike.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		Console.SetOut(log);
		Program.Start();
	}

	static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Do(command);
	}

	/// <summary>
	/// Find returns only objects active in the hierarchy, so a child of a hidden parent counts as
	/// not shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static float Alpha(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color.a; }
	static string[] Played(string name) { return GameObject.Find(name).GetComponent<Animation>().played.ToArray(); }

	[Fact]
	public void SplashGoesToVehicleSelectionAfterFiveSeconds()
	{
		// 4.9 seconds is 245 frames, still on Splash; 0.2 more is 10 frames past five seconds, and
		// the level asked for loads at the end of its frame.
		Do("wait 4.9");
		Assert.Contains("screen Splash logged", log.ToString());
		Assert.Equal("Splash", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("Vehicle Selection", Application.loadedLevelName);
	}

	[Fact]
	public void CountdownTicksASecondApartThenStartsTheRaceOnce()
	{
		// Half a second in, the countdown shows its first value; each "wait 1" is 50 frames, one
		// tick.
		Do("load Level1", "wait 0.5");
		var countdown = GameObject.Find("countdown").GetComponent<TextMesh>();
		foreach (var text in new[] { "3", "2", "1", "GO!" })
		{
			Assert.Equal(text, countdown.text);
			Do("wait 1");
		}
		Assert.Equal(1, PlayerPrefs.GetInt("race"));
		Assert.False(Shown("countdown"));
		Do("press accelerate", "release accelerate", "wait 2");
		// GetInt gives 0 whether the key was set to int 0 or now holds a float, since a Get of
		// another type returns the default.
		Assert.Equal(0, PlayerPrefs.GetInt("race"));
	}

	[Fact]
	public void PedalsHoldTheRaceUntilReleased()
	{
		// Holding for 250 frames keeps the finger Stationary, and the race value stays 1 until the
		// release.
		Do("load Level1", "press accelerate", "wait 5");
		Assert.Equal(1, PlayerPrefs.GetFloat("race"));
		Do("release accelerate");
		Assert.Equal(0, PlayerPrefs.GetFloat("race"));
		Assert.Equal(1, Alpha("accelerate"));
		Do("press reverse", "wait 0.5");
		Assert.Equal(-1, PlayerPrefs.GetFloat("race"));
		Do("release reverse");
		Assert.Equal(0, PlayerPrefs.GetFloat("race"));
	}

	[Fact]
	public void GearWheelsWhileHeldBesideAccelerate()
	{
		Do("load Level1", "press Gear", "press accelerate", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("wheeling"));
		// Alpha 0.3 marks the held Gear; a single "gear" clip after 25 frames shows the sound
		// plays once, not each frame.
		Assert.Equal(0.3f, Alpha("Gear"));
		Assert.Equal(new[] { "gear" }, GameObject.Find("HUD").GetComponent<AudioSource>().played);
		Assert.Equal(1, PlayerPrefs.GetFloat("race"));
		// Set by hand so the release's reset of each to 0 is visible.
		PlayerPrefs.SetFloat("zoom", 2);
		PlayerPrefs.SetInt("Gear", 1);
		Do("release Gear");
		Assert.Equal(0, PlayerPrefs.GetInt("wheeling"));
		Assert.Equal(0, PlayerPrefs.GetFloat("zoom"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gear"));
		Assert.Equal(1, Alpha("Gear"));
	}

	[Fact]
	public void CameraButtonChangesOnRelease()
	{
		Do("load Level1");
		// Set first so the 0 on press and the 1 on release each show as a change.
		PlayerPrefs.SetInt("camChange", 1);
		Do("press cami");
		Assert.Equal(0, PlayerPrefs.GetInt("camChange"));
		Do("release cami");
		Assert.Equal(1, PlayerPrefs.GetInt("camChange"));
	}

	[Fact]
	public void PauseHoldsTheGameUntilResumed()
	{
		Do("load Level1", "press pause");
		Assert.True(Shown("pauseDialog"));
		Assert.False(Shown("steering"));
		// With timeScale 0, frames still run but Time.time stands still, so the countdown stays at
		// 3 after 150 frames.
		Do("release pause", "wait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Shown("pauseBackGround"));
		Assert.Equal("3", GameObject.Find("countdown").GetComponent<TextMesh>().text);
		Do("press resume", "release resume");
		Assert.Equal(1, Time.timeScale);
		// 1.1 seconds is 55 frames after the resume; by then the dialog, background and audio
		// pause have cleared.
		Assert.Equal(new[] { "default" }, Played("pauseDialog"));
		Do("wait 1.1");
		Assert.False(AudioListener.pause);
		Assert.False(Shown("pauseDialog"));
		Assert.False(Shown("pauseBackGround"));
		Assert.True(Shown("steering"));
	}

	[Fact]
	public void RestartReloadsTheSameLevelAfterAnInterstitial()
	{
		// Level2 checks that restart reloads the current level, not the first race.
		Do("load Level2", "press pause", "release pause", "press restart", "release restart");
		Assert.True(Shown("Loading"));
		// Set after the restart, so the 0 read after waiting shows the value was reset while
		// restarting.
		PlayerPrefs.SetInt("wheeling", 1);
		Do("wait 2.1");
		Assert.Contains("interstitial shown", log.ToString());
		Assert.Contains("ad loaded", log.ToString());
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(AudioListener.pause);
		Assert.False(Shown("Loading"));
		Assert.Equal(0, PlayerPrefs.GetInt("wheeling"));
	}

	[Fact]
	public void MenuGoesToVehicleSelectionASecondLater()
	{
		Do("load Level1", "press pause", "release pause", "press menu", "release menu", "wait 1.1");
		Assert.Equal("Vehicle Selection", Application.loadedLevelName);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void SecondChanceEndsOrGoesOn()
	{
		// No wait: Game Over is loaded at the end of the press frame itself.
		Do("load Level1", "press noC");
		Assert.Equal("Crashed", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
		Do("load Level1");
		// Stopped by hand so the return to 1 after yesC is seen.
		Time.timeScale = 0;
		Do("press yesC");
		Assert.False(Shown("chance"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("ad shown", log.ToString());
	}

	[Fact]
	public void HeaderButtonsPlayTheHeaderAnimations()
	{
		Do("load Level1", "press header", "release header", "press highscore", "release highscore");
		// Header and highscore both animate head, under different names, in press order.
		Assert.Equal(new[] { "headerAni", "headerAni 1" }, Played("head"));
	}

	[Fact]
	public void MarkersFollowTheirTargets()
	{
		Do("load Level1");
		var marker = GameObject.Find("MYindi").transform;
		// MYindi takes the car's x and z from (10, 1, 20) with y 0, and its 45 degree turn; marker
		// takes the Cylinder's (30, 2, 40) as (30, 0, 40), with no turn.
		Assert.Equal("(10.0, 0.0, 20.0)", marker.localPosition.ToString());
		Assert.Equal("(0.0, 45.0, 0.0)", marker.rotation.eulerAngles.ToString());
		marker = GameObject.Find("marker").transform;
		Assert.Equal("(30.0, 0.0, 40.0)", marker.localPosition.ToString());
		Assert.Equal("(0.0, 0.0, 0.0)", marker.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void TurnersTurnEachFrame()
	{
		Do("load Vehicle Selection");
		// The load runs one frame: the car turns by -0.2 and the turntable by 0.3 degrees about y.
		Assert.Equal(-0.2f, GameObject.Find("car").transform.rotation.eulerAngles.y);
		Assert.Equal(0.3f, GameObject.Find("turntable").transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void TouchOnEmptyScreenChangesNothing()
	{
		Do("load Level1");
		var shown = log.ToString();
		// "nothing" names no object, so the touch sits at (0, 0, 0), 100 from the nearest button,
		// and 25 frames pass without any printed change.
		Do("press nothing", "wait 0.5", "release nothing");
		Assert.Equal(shown, log.ToString());
	}
}
