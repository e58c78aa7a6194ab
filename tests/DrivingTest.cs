/*
 * Drives the game as a player would through the PlayTest helpers. Prefs seeds stored values, Start
 * or StartLevel opens a scene, and Play runs scripted taps, held buttons, drags, tilts and waits.
 * Assertions then read what the stubs keep: truck positions along z, WheelCollider values, logged
 * sounds and the GUI draws in Host.draws.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level's start, driving, steering and the camera switch.
public class DrivingTest : PlayTest
{
	// From the menu into level 1 with the car `next` taps along, stopping while the level's intro runs.
	static void Intro(int next)
	{
		Start();
		Play("tap PlayButton", "wait 1", "tap Level1", "wait 0.1");
		for (int i = 0; i < next; i++)
			Play("tap next");
		Play("tap play", "wait 0.7");
	}

	/// <summary>
	/// Wheels 0 and 1 are the front pair that steering and tilt turn; wheel 2 is the torque
	/// reference in the four-wheel-drive test.
	/// </summary>
	static WheelCollider Wheel(string truck, int i) { return Find(truck).GetComponent<CarController>().wheels[i].GetComponent<WheelCollider>(); }

	static float Z(string truck) { return Find(truck).transform.position.z; }

	/// <summary>
	/// Last takes the newest timebar draw; its width is 200 before the clock starts and shrinks
	/// while the clock runs.
	/// </summary>
	static float Bar() { return Host.draws.Last(d => d.name == "timebar").rect.width; }

	[Fact]
	public void TheLevelStartsWithTheChosenTruckLabelIgnitionThenClockAndControls()
	{
		// Owning car2 and tapping next once picks Truck2, so the other two trucks must be absent.
		Prefs("car2", 1);
		Prefs("cash", 1234);
		Intro(1);
		Assert.Null(Find("Truck1"));
		Assert.Null(Find("Truck3"));
		Assert.InRange(Find("Label").transform.position.x, -0.99f, 0.19f);
		Assert.False(Logged("sound car1"));
		// Gas held this early leaves the truck at z 0 and the bar at its full 200: controls and
		// clock wait for the intro to end.
		Play("wait 1", "down Gas", "wait 0.5", "up");
		Assert.Equal(0.2f, Find("Label").transform.position.x, 3);
		Assert.True(Logged("sound car1"));
		Assert.Equal(0, Z("Truck2"));
		Assert.Equal(200, Bar());
		Play("wait 3.5");
		float bar = Bar();
		Play("down Gas", "wait 1", "up");
		Assert.InRange(Bar(), 0, bar - 0.1f);
		Assert.True(bar < 200 && Z("Truck2") > 0.5f);
		Assert.Contains(Host.draws, d => d.kind == "label" && d.name == "1234");
	}

	[Fact]
	public void GasDrivesForwardRaisingThePitchAndBreakHeldStops()
	{
		Prefs("car2", 1);
		StartLevel(1, 1);
		Play("down Gas", "wait 2");
		// Two seconds of gas pass z 1 and lift the engine pitch over 1.2; after a second of Break,
		// the next second leaves z unchanged to three places.
		Assert.True(Z("Truck2") > 1);
		Assert.True(Find("Truck2").GetComponent<CarController>().carIdle_audio.pitch > 1.2f);
		Play("up", "down Break", "wait 1");
		float z = Z("Truck2");
		Play("wait 1");
		Assert.Equal(z, Z("Truck2"), 3);
	}

	[Fact]
	public void GearlevelBacksTheTruckUpAndAgainDrivesForward()
	{
		StartLevel();
		// The first tap plays GearDownAnimation and reverses, so gas takes the truck below z -1;
		// the second tap restores forward drive.
		Play("tap Gearlevel", "down Gas", "wait 2", "up");
		Assert.Equal("GearDownAnimation", Find("Gearlevel").animation.playing);
		float z = Z("Truck1");
		Assert.True(z < -1);
		Play("tap Gearlevel", "down Gas", "wait 3", "up");
		Assert.Equal("GearUpAnimation", Find("Gearlevel").animation.playing);
		Assert.True(Z("Truck1") > z + 1);
	}

	// The picker gives none of its three cars four-wheel drive (its list holds a fourth car's 1), so the
	// stored pref that the level reads is set here.
	[Fact]
	public void FourWheelDrivePutsTorqueOnTheFrontWheelsToo()
	{
		Start();
		PlayerPrefs.SetString("selected_car", "Truck1");
		Prefs("fourwheeldrive", 1);
		Host.LoadLevel(4);
		// The wait covers the intro; with the pref set, front wheels 0 and 1 then carry the same
		// torque as wheel 2.
		Play("wait 4.5", "down Gas", "wait 1");
		Assert.True(Wheel("Truck1", 2).motorTorque > 0);
		Assert.Equal(Wheel("Truck1", 2).motorTorque, Wheel("Truck1", 0).motorTorque);
		Assert.Equal(Wheel("Truck1", 2).motorTorque, Wheel("Truck1", 1).motorTorque);
	}

	[Fact]
	public void TheHornSoundsOnlyOnceTheTruckIsStarted()
	{
		Intro(0);
		// One second after the intro stop the horn is still silent; 3.5 s later the truck has
		// started and it sounds.
		Play("wait 1", "tap Horn");
		Assert.False(Logged("sound horn"));
		Play("wait 3.5", "tap Horn");
		Assert.True(Logged("sound horn"));
		StartLevel(android: true);
		Play("tap Horn");
		Assert.True(Logged("sound horn"));
	}

	[Fact]
	public void DraggingTheWheelTurnsTheTruckUntilLetGoAndNotAfterTheEnd()
	{
		Prefs("car2", 1);
		StartLevel(1, 1);
		// Drag points are screen pixels; the sweep out and back turns both front wheels past 10
		// degrees and yaws the truck more than 5.
		Play("down Gas", "wait 2", "up", "down 120 300", "move 180 360", "move 120 420", "wait 0.5");
		Assert.True(Wheel("Truck2", 0).steerAngle > 10 && Wheel("Truck2", 1).steerAngle > 10);
		Assert.True(Find("Truck2").transform.eulerAngles.y > 5);
		Play("up");
		Assert.Equal(0, Find("Truck2").GetComponent<CarController>().steer);
		Assert.Equal(0, Wheel("Truck2", 0).steerAngle);
		// Five more seconds of gas end the level; after that the same drag leaves the steering at
		// zero.
		Play("down Gas", "wait 5", "up");
		Assert.True(GamePlayScript.isGameOver);
		Play("down 120 300", "move 180 360", "move 120 420");
		Assert.Equal(0, Find("Truck2").GetComponent<CarController>().steer);
		Assert.Equal(0, Wheel("Truck2", 0).steerAngle);
	}

	[Fact]
	public void TiltTurnsTheFrontWheelsButNotWhilePaused()
	{
		Prefs("steering", 1);
		StartLevel();
		// Steering 1 is the tilt setting the menu stores; a tilt of 0.5 gives 15 degrees, and the
		// angle stays at 15 while paused.
		Play("tilt 0.5", "wait 0.1");
		Assert.Equal(15, Wheel("Truck1", 0).steerAngle, 3);
		Assert.Equal(15, Wheel("Truck1", 1).steerAngle, 3);
		Play("tap Button_Pause", "tilt -0.5", "wait 0.5");
		Assert.Equal(15, Wheel("Truck1", 0).steerAngle, 3);
	}

	[Fact]
	public void CamerSwitchShowsAndHidesTheInsideCamera()
	{
		StartLevel();
		Play("tap CamerSwitch");
		Assert.NotNull(Find("InsideCamera"));
		Play("tap CamerSwitch");
		Assert.Null(Find("InsideCamera"));
	}
}
