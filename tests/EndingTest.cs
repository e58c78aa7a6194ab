/*
 * Plays levels to each ending and reads the result from the GameOverDialogue sprite, the stored
 * prefs, the TextMesh readouts and the event log. Park reaches the pad with six seconds of gas,
 * and UntilTheEnd waits for the dialog. AssertCrashed holds what the crash tests share. Tests that
 * need only later events mark the log's length first and read past it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// How a level ends: parking, crashing, time up, the pause dialogs and the buttons after the end.
public class EndingTest : PlayTest
{
	/// <summary>
	/// Null until the level ends; Shown then names its sprite, which is completed, crashed or
	/// timeup in these tests.
	/// </summary>
	static GameObject Dialog { get { return Find("GameOverDialogue"); } }

	static string Shown { get { return Dialog.GetComponent<SpriteRenderer>().sprite.name; } }

	static float Bar { get { return Host.draws.Last(d => d.name == "timebar").rect.width; } }

	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>
	/// Skips the first `from` events, so only those logged after the mark count.
	/// </summary>
	static bool LoggedSince(int from, string e) { return Host.events.Skip(from).Contains(e); }

	static void Park() { Play("down Gas", "wait 6", "up"); }

	// Holds on as a player watches, until the end dialog shows.
	static void UntilTheEnd()
	{
		// At most 150 steps of 0.1 s, 15 s of play, stopping on the first step where the dialog
		// exists.
		for (int i = 0; i < 150 && Dialog == null; i++)
			Play("wait 0.1");
	}

	[Fact]
	public void ParkingOnThePadCompletesTheLevel()
	{
		Prefs("cash", 1000);
		StartLevel();
		Park();
		Assert.True(Logged("sound win"));
		Assert.Equal("completed", Shown);
		Assert.All(new[] { "Next", "Restart", "Mainmenu" }, b => Assert.NotNull(Find(b)));
		// Cash won: for t 5 and carscore 500, (30 - 5) / 60 * 100 = 41.67 truncates to 41, giving
		// (100 + 41 + 500) * 10 = 6410. Past 30 s the middle term turns negative.
		int t = Pref("time_level0"), won = (100 + (int)((30 - t) / 60f * 100) + Pref("carscore")) * 10;
		Assert.InRange(t, 4, 6);
		Assert.Equal(won, Pref("cash_level0"));
		Assert.Equal(1000 + won, Pref("cash"));
		Assert.Equal(won.ToString(), Find("Cashshow").GetComponent<TextMesh>().text);
		Assert.Equal(t + " sec", Find("Timeshow").GetComponent<TextMesh>().text);
		Assert.Equal(3, Pref("level_star0"));
		Assert.Equal(2, Pref("levels"));
	}

	[Fact]
	public void ASlowParkEarnsOneStarAndAFastOneThree()
	{
		StartLevel();
		// Waiting 95 s makes the park take 95 to 105 s for 1 star; after the restart a fast park
		// earns 3 stars and more cash.
		Play("wait 95");
		Park();
		Assert.Equal(1, Pref("level_star0"));
		Assert.InRange(Pref("time_level0"), 95, 105);
		int slow = Pref("cash_level0");
		Play("tap Restart", "wait 4.5");
		Park();
		Assert.Equal(3, Pref("level_star0"));
		Assert.InRange(Pref("time_level0"), 4, 6);
		Assert.True(Pref("cash_level0") > slow);
	}

	[Fact]
	public void TheLastLevelEndsWithoutNext()
	{
		// A levels pref of 20 lets StartLevel open level 20; as the last level, its ending offers
		// no Next.
		Prefs("levels", 20);
		StartLevel(20);
		Park();
		Assert.Equal("completed", Shown);
		Assert.Null(Find("Next"));
		Assert.NotNull(Find("Restart"));
		Assert.NotNull(Find("Mainmenu"));
	}

	// The crash ending, seen from the moment the dialog shows: sound, a shaking camera, the crashed
	// sprite with cash and time, no cash for the level.
	static void AssertCrashed()
	{
		UntilTheEnd();
		// The camera's place when the dialog appears; 0.5 s later SmoothFollow is gone and the
		// camera has moved over 2 units.
		Transform cam = Find("MainCamera").transform;
		Vector3 at = cam.position;
		Play("wait 0.5");
		Assert.Null(cam.GetComponent<SmoothFollow>());
		Assert.True((cam.position - at).magnitude > 2, "the camera shakes: " + (cam.position - at).magnitude);
		Assert.True(Logged("sound crash"));
		Assert.Equal("crashed", Shown);
		// A crash pays nothing: the readout shows 0 and cash_level0 stays 0, with Restart but no
		// Next.
		Assert.Equal("0", Find("Cashshow").GetComponent<TextMesh>().text);
		Assert.EndsWith(" sec", Find("Timeshow").GetComponent<TextMesh>().text);
		Assert.Equal(0, Pref("cash_level0"));
		Assert.NotNull(Find("Restart"));
		Assert.Null(Find("Next"));
	}

	[Fact]
	public void BackingIntoTheObstacleCrashes()
	{
		StartLevel();
		Play("tap Gearlevel", "down Gas");
		AssertCrashed();
		Assert.True(Find("Truck1").transform.position.z < -5);
	}

	[Fact]
	public void DrivingOffTheGroundCrashes()
	{
		Start();
		// Tilt steering is picked through the menu; then a tilt of 0.3 with gas drives the truck
		// more than 8 off the centre line.
		Play("tap settings", "tap tilt", "tap PlayButton", "wait 1", "tap Level1", "wait 0.1", "tap play", "wait 4.5");
		Play("tilt 0.3", "down Gas");
		AssertCrashed();
		Assert.True(Math.Abs(Find("Truck1").transform.position.x) > 8);
	}

	[Fact]
	public void BrakingHardAtSpeedThrowsTheLuggageOff()
	{
		StartLevel();
		Play("down Gas", "wait 3", "up", "down Break");
		AssertCrashed();
		Assert.True(Find("Luggage").transform.position.y < Find("Truck1").transform.position.y);
	}

	[Fact]
	public void TimeIsUpAfter150Seconds()
	{
		StartLevel();
		// There is no dialog at 145 s; within 6 s more the timeup ending plays the fail sound.
		Play("wait 145");
		Assert.Null(Dialog);
		Play("wait 6");
		Assert.Equal("timeup", Shown);
		Assert.True(Logged("sound fail"));
		Assert.NotNull(Find("Restart"));
	}

	[Fact]
	public void PauseStopsEverythingAndItsDialogsAsk()
	{
		StartLevel();
		Transform truck = Find("Truck1").transform;
		AudioSource engine = truck.GetComponent<CarController>().carIdle_audio;
		// Paused after a second of gas, the truck, the bar and the engine sound stay frozen
		// through two more seconds.
		Play("down Gas", "wait 1", "up", "tap Button_Pause", "wait 0.5");
		float z = truck.position.z, bar = Bar;
		Play("wait 2");
		Assert.Equal(z, truck.position.z);
		Assert.Equal(bar, Bar);
		Assert.False(engine.isPlaying);
		Assert.Contains(Host.draws, d => d.name == "Dialog_Pause");
		Play("tap Button_Resume", "down Gas", "wait 1", "up");
		Assert.True(engine.isPlaying);
		Assert.True(truck.position.z > z);
		Assert.True(Bar < bar);
		// Restart and Main menu each ask first; No closes the question, and Yes on Restart loads
		// scene 4 a second time.
		Play("tap Button_Pause", "tap Button_Restart");
		Assert.Contains(Host.draws, d => d.name == "Dialog_Restart");
		Play("tap Button_No", "wait 0.1", "tap Button_MainMenu");
		Assert.Contains(Host.draws, d => d.name == "Dialog_Exit");
		Play("tap Button_No", "wait 0.1", "tap Button_Restart", "tap Button_Yes", "wait 4.5");
		Assert.Equal(2, Host.events.Count(e => e == "level 4"));
		// Leaving to the menu stores rateus 1 from its unset 0; TheEndButtonsLeadOn starts at 1
		// and meets the rate dialog.
		Play("tap Button_Pause", "tap Button_MainMenu", "tap Button_Yes", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Pref("rateus"));
	}

	[Fact]
	public void APauseBeforeTheStartDoesNothing()
	{
		Start();
		Play("tap PlayButton", "wait 1", "tap Level1", "wait 0.1", "tap play", "wait 0.5");
		// Marks the log so the click sound is looked for only after this tap. During the intro,
		// Pause shows nothing and play goes on normally.
		int from = Host.events.Count;
		Play("tap Button_Pause");
		Assert.DoesNotContain(Host.draws, d => d.name == "Dialog_Pause");
		Assert.False(LoggedSince(from, "sound clickNew"));
		Play("wait 4", "down Gas", "wait 1", "up");
		Assert.True(Find("Truck1").transform.position.z > 0.5f);
	}

	[Fact]
	public void OnAndroidEscapePausesAndTheEndShowsAnAd()
	{
		StartLevel(android: true);
		// On Android, Escape opens the pause dialog and loads a LeadBolt interstitial; the
		// completed ending shows a Chartboost one.
		Play("key Escape");
		Assert.Contains(Host.draws, d => d.name == "Dialog_Pause");
		Assert.True(Logged("ad LeadBolt.LoadInterstitial"));
		Play("tap Button_Resume");
		Park();
		Assert.Equal("completed", Shown);
		Assert.True(Logged("ad Chartboost.showInterstitial Default"));
	}

	[Fact]
	public void TheEndButtonsLeadOn()
	{
		Prefs("rateus", 1);
		StartLevel();
		Park();
		int from = Host.events.Count;
		Play("tap leaderBoard");
		Assert.True(LoggedSince(from, "sound clickNew"));
		Play("tap Restart", "wait 4.5");
		Assert.Equal(2, Host.events.Count(e => e == "level 4"));
		Park();
		Play("tap Next", "wait 4.5");
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(Logged("level 5"));
		Park();
		Play("tap Mainmenu", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		// With rateus 1 the menu shows the rate dialog and resets the pref to 0 without opening
		// the store.
		Assert.Contains(Host.draws, d => d.name == "Dialog_RateUs");
		Assert.Equal(0, Pref("rateus"));
		Assert.DoesNotContain(Host.events, e => e.StartsWith("url market://"));
	}
}
