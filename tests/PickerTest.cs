/*
 * Reaches the level picker (scene 1) and the car picker (scene 2) from the menu. It checks locks,
 * dialogs, stored choices and scene loads by reading GUI draws by name, objects by Find, and
 * prefs. CarSelectionSceneScript.checkCarUnlock is also called directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level picker (scene 1) and the car picker (scene 2).
public class PickerTest : PlayTest
{
	/// <summary>
	/// The 0.6 s wait covers the half-second delay before the menu loads the picker.
	/// </summary>
	static void ToLevelPicker() { Start(); Play("tap PlayButton", "wait 0.6"); }

	static void ToCarPicker(string level = "Level1") { ToLevelPicker(); Play("tap " + level); }

	/// <summary>
	/// The first recorded GUI draw with that name, or null.
	/// </summary>
	static GuiDraw Drawn(string name) { return Host.draws.FirstOrDefault(d => d.name == name); }

	static float Bar() { return Drawn("bar_steering").rect.width; }

	[Fact]
	public void AnUnlockedPictureStoresItsLevelShowsLoadingAndLoadsTheCarPicker()
	{
		Prefs("levels", 3);
		ToLevelPicker();
		// Pressing shows loading. Letting go stores Level3's scene, 6 (Level1 and Level2 open
		// scenes 4 and 5), then loads the car picker.
		Play("down Level3");
		Assert.NotNull(Find("loading"));
		Play("up");
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ALockedPictureShowsTheLockDialogWhichHoldsPicksAndBackUntilClosed()
	{
		ToLevelPicker();
		// With no levels pref only Level1 is open; while the lock dialog shows, picks and
		// Backbutton do nothing until close.
		Assert.Null(Find("Lock1"));
		Assert.NotNull(Find("Lock2"));
		Assert.NotNull(Find("Lock20"));
		Play("tap Level2");
		Assert.NotNull(Find("levelLockedDialogue"));
		Play("tap Level1", "tap Backbutton", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Play("tap close");
		Assert.Null(Find("levelLockedDialogue"));
		Play("tap Level1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BackbuttonReturnsToTheMainMenu()
	{
		ToLevelPicker();
		Play("tap Backbutton", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void NextAndPrevBrowseTheCarsWithGrowingBarsTheLockAndThePrice()
	{
		ToCarPicker();
		// The steering bar grows toward the new car's value: 0.5 s after next it sits in between,
		// and by 1.1 s it is full and stays. Truck2 is locked at " 31000", and Truck1 shows " 0".
		Play("wait 1");
		float first = Bar();
		Assert.Null(Drawn("lock"));
		Play("tap next", "wait 0.5");
		float half = Bar();
		Play("wait 0.6");
		float full = Bar();
		Play("wait 0.5");
		Assert.InRange(half, 1, full - 1);
		Assert.Equal(full, Bar());
		Assert.True(full > first);
		Assert.NotNull(Find("Truck2"));
		Assert.Null(Find("Truck1"));
		Assert.NotNull(Drawn("lock"));
		Assert.NotNull(Drawn(" 31000"));
		Play("tap prev", "wait 0.1");
		Assert.NotNull(Find("Truck1"));
		Assert.Null(Find("Truck2"));
		Assert.Null(Drawn("lock"));
		Assert.NotNull(Drawn(" 0"));
	}

	[Fact]
	public void PlayOnABoughtCarStoresItsValuesAndLoadsTheStoredLevel()
	{
		Prefs("car2", 1);
		Prefs("levels", 2);
		ToCarPicker("Level2");
		// Truck2's stored values are trailer 1, steer 23, engine 53, carscore 500 and no
		// four-wheel drive; then the stored level, scene 5, loads.
		Play("tap next", "tap play", "wait 0.03");
		Assert.Equal("Truck2", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(1, PlayerPrefs.GetInt("trailer"));
		Assert.Equal(23, PlayerPrefs.GetInt("steer"));
		Assert.Equal(53, PlayerPrefs.GetInt("engine"));
		Assert.Equal(500, PlayerPrefs.GetInt("carscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("fourwheeldrive"));
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void BuyingALockedCarTakesItsPriceOrSaysThereIsNotEnoughCash()
	{
		Prefs("cash", 40000);
		ToCarPicker();
		// Buying Truck2 from 40000 takes its 31000 and leaves the 9000 drawn. car3 costs more, so
		// Yes brings the not-enough-cash dialog and car3 stays locked.
		Play("tap next", "tap play", "wait 0.1");
		Assert.NotNull(Drawn("Dialog_UnlockCar"));
		Play("tap Button_Yes", "wait 0.1");
		Assert.Null(Drawn("Dialog_UnlockCar"));
		Assert.Null(Drawn("lock"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		Assert.Equal(9000, PlayerPrefs.GetInt("cash"));
		Assert.NotNull(Drawn("9000"));

		Play("tap next", "tap play", "tap Button_No", "wait 0.1");
		Assert.Null(Drawn("Dialog_UnlockCar"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));

		Play("tap play", "tap Button_Yes", "wait 0.1");
		Assert.NotNull(Drawn("Dialog_NotEnoughCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Play("tap Button_Ok", "wait 0.1");
		Assert.Null(Drawn("Dialog_NotEnoughCash"));
		// The picker stayed on car3, so prev shows Truck2.
		Play("tap prev", "wait 0.1");
		Assert.NotNull(Find("Truck2"));
	}

	[Fact]
	public void BackAndEscapeReturnToTheLevelPicker()
	{
		ToCarPicker();
		// Both back and Escape return to scene 1.
		Play("tap back", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Play("tap Level1");
		Assert.Equal(2, Application.loadedLevel);
		Play("key Escape", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CheckCarUnlockStoresTheBestCarThatCanBeBought()
	{
		ToCarPicker();
		// With 70000 cash and 1200 coins the pick is bus3, car 3. Without coins it is bus2, and
		// Cash is stored as 31000. Once car2 is owned, 40000 with no coins gives an empty name.
		Assert.Equal("bus3", CarSelectionSceneScript.checkCarUnlock(70000, 1200));
		Assert.Equal(70000, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
		Assert.Equal(1200, PlayerPrefs.GetInt("checkCarUnlock_Coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("checkCarUnlock_car"));
		Assert.Equal(28, PlayerPrefs.GetInt("checkCarUnlock_steer"));
		Assert.Equal(33, PlayerPrefs.GetInt("checkCarUnlock_engine"));
		Assert.Equal(1000, PlayerPrefs.GetInt("checkCarUnlock_carscore"));
		Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(70000, 0));
		Assert.Equal(31000, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
		PlayerPrefs.SetInt("car2", 1);
		Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(40000, 0));
		Assert.Equal("", PlayerPrefs.GetString("checkCarUnlock_Name"));
	}

	[Fact]
	public void TheBackgroundIsStretchedOverTheWholeScreen()
	{
		Start(width: 1280, height: 720);
		Play("tap PlayButton", "wait 0.6", "tap Level1");
		// At 1280 by 720 the inset starts at minus half the screen on each axis and spans the
		// whole screen.
		Assert.Equal(new Rect(-640, -360, 1280, 720), GameObject.FindGameObjectWithTag("bg1").guiTexture.pixelInset);
	}
}
