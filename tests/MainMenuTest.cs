/*
 * Opens the main menu with Start, optionally as Android or at another screen size. It checks
 * buttons, dialogs, stored prefs and timed animations through the event log, sprite names, GUI
 * draws and the static MainMenuSceneScript.disableButtons flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu (scene 0) and the menu's objects on a wider screen.
public class MainMenuTest : PlayTest
{
	/// <summary>
	/// Buttons show their state by sprite, so the sprite name is what a player sees.
	/// </summary>
	static string SpriteOf(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }

	static int Count(string e) { return Host.events.Count(x => x == e); }

	[Fact]
	public void PlayClicksThenLoadsTheLevelPickerHalfASecondLaterOverLoopingMusic()
	{
		Start();
		Assert.True(Logged("sound Menubackground (loop)"));
		// At 0.4 s after the tap the scene is still 0; by 0.6 s the picker, scene 1, has loaded.
		Play("tap PlayButton", "wait 0.4");
		Assert.True(Logged("sound clickNew"));
		Assert.Equal(0, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SettingsOpensTheDrivingStylePanelAndEachChoiceIsStoredAndClosesIt()
	{
		Start();
		Play("tap settings");
		Assert.NotNull(Find("drivingstyle"));
		// The flag is true while the panel is open and clears on either choice.
		Assert.True(MainMenuSceneScript.disableButtons);
		Play("tap tilt");
		// tilt stores steering 1 and steering stores 0; either choice closes the panel.
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
		Assert.Null(Find("drivingstyle"));
		Assert.False(MainMenuSceneScript.disableButtons);
		Play("tap settings", "tap steering");
		Assert.Equal(0, PlayerPrefs.GetInt("steering"));
		Assert.Null(Find("drivingstyle"));
	}

	[Fact]
	public void FeedbackIsIgnoredWhileTheDrivingStylePanelIsOpen()
	{
		Start();
		Play("tap settings", "down FeedbackButton");
		// While the panel is open, a press keeps FeedbackButton1 instead of the pressed
		// FeedbackButton2, and no email is sent.
		Assert.Equal("FeedbackButton1", SpriteOf("FeedbackButton"));
		Play("up");
		Assert.DoesNotContain(Host.events, e => e.Contains("sendEmail"));
	}

	[Fact]
	public void MusicButtonMutesAndUnmutesTheMenuMusic()
	{
		Start();
		AudioSource music = Find("MainMenu").audio;
		Play("tap MusicButton");
		// Muted shows OnImage and unmuted shows OffImage; unmuting leaves the music playing.
		Assert.Equal(0, music.volume);
		Assert.Equal("OnImage", SpriteOf("MusicButton"));
		Play("tap MusicButton");
		Assert.Equal(1, music.volume);
		Assert.Equal("OffImage", SpriteOf("MusicButton"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void RateUsShowsWhenDueLaterHidesItAndSureOpensTheStore()
	{
		// A rateus of 2 at start shows the dialog and resets the pref to 0; Later closes it, while
		// Sure stores -1 and opens the store page.
		Prefs("rateus", 2);
		Start();
		Assert.Contains(Host.draws, d => d.name == "Dialog_RateUs");
		Assert.True(MainMenuSceneScript.disableButtons);
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Play("tap Button_Later", "wait 0.1");
		Assert.DoesNotContain(Host.draws, d => d.name == "Dialog_RateUs");
		Assert.False(MainMenuSceneScript.disableButtons);

		Prefs("rateus", 2);
		Start();
		Play("tap Button_Sure", "wait 0.1");
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.True(Logged("url market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
		Assert.DoesNotContain(Host.draws, d => d.name == "Dialog_RateUs");
		Assert.False(MainMenuSceneScript.disableButtons);
	}

	[Fact]
	public void FeedbackButtonShowsItsPressAndSendsTheFeedbackEmail()
	{
		Start();
		Play("down FeedbackButton");
		Assert.Equal("FeedbackButton2", SpriteOf("FeedbackButton"));
		Play("up");
		Assert.Equal("FeedbackButton1", SpriteOf("FeedbackButton"));
		Assert.Equal(2, Count("sound clickNew"));
		// The four values joined with a comma and space form the argument list that the logged
		// sendEmail call carries.
		string args = string.Join(", ", AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID);
		Assert.Contains(Host.events, e => e.StartsWith("android ") && e.EndsWith(".sendEmail(" + args + ")"));
	}

	[Fact]
	public void MoreButtonOpensTheMoreAppsPage()
	{
		Start();
		Play("tap MoreButton");
		Assert.True(Logged("url " + AdNetworkID_Android.MORE_APPS_URL));
	}

	[Fact]
	public void OnAndroidTheMenuStartsASessionAndEscapeShowsAnAdAndTheExitDialog()
	{
		Start(android: true);
		// An Android start creates the exit dialog and a Flurry session; Escape adds exactly one
		// AdMob interstitial and shows that dialog.
		Assert.True(Logged("android com.unity.exitdialog.MainActivity.CreateExitDialog()"));
		Assert.True(Logged("ad Flurry.onStartSession " + AdNetworkID_Android.FLURRY_ID));
		int ads = Count("ad AdMob.showInterstitial");
		Play("key Escape");
		Assert.Equal(ads + 1, Count("ad AdMob.showInterstitial"));
		Assert.True(Logged("android com.unity.exitdialog.MainActivity.ShowExitDialog()"));
	}

	[Fact]
	public void TheTextFadesTheViewSwingsAndPlayWobbles()
	{
		Start();
		Material text = Find("text").renderer.material;
		Transform view = Find("rotateCam").transform;
		// Text alpha is 0.2 at 0.5 s and 1 at 1 s; between 2.5 s and 5.05 s the view moves 8 units
		// further toward negative x.
		Play("wait 0.5");
		Assert.Equal(0.2, text.color.a, 0.05);
		Play("wait 0.5");
		Assert.Equal(1, text.color.a, 0.05);
		Play("wait 1.5");
		Assert.Equal(-20.243223, view.position.x, 0.1);
		Play("wait 2.55");
		Assert.Equal(-28.243223, view.position.x, 0.15);
		Assert.NotEqual(0, Find("PlayButton").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void OnAWiderScreenTheBackgroundAndLogoStretchAndKeepTheirPlace()
	{
		Start();
		// The logo's x as a share of an 800-pixel width. At 1280 by 720, f = 480 / 800 * 1280 /
		// 720 = 0.6 * 1.778 = 1.067, and both background and logo stretch by f while the logo
		// keeps its share.
		float at = Player.Point("logo").x / 800;
		Start(width: 1280, height: 720);
		float f = 480f / 800 * 1280 / 720;
		Transform logo = Find("logo").transform;
		Assert.Equal(f, Find("background").transform.localScale.x, 4);
		Assert.Equal(f, logo.localScale.x, 4);
		Assert.Equal(at, Player.Point("logo").x / 1280, 3);
		float x = logo.localPosition.x;
		// Each call scales the local x again, so two calls multiply it by f twice.
		MultiresolutionObject.MultiScaleX(logo.gameObject);
		MultiresolutionObject.MultiScaleX(logo.gameObject);
		Assert.Equal(x * f * f, logo.localPosition.x, 4);
	}
}
