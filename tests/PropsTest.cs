using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The props of a level and the two timers, watched frame by frame ("wait 0.03" runs one frame).
public class PropsTest : PlayTest
{
	// The level starts with the horse idling at trigger 0 (next one: 1); it walks through trigger 1, runs back
	// from trigger 2 and idles 5 s at trigger 0 again. Each frame it moves as fast as its last clip says.
	[Fact]
	public void HorseRunsIdlesAndWalksRoundItsWaypoints()
	{
		StartLevel();
		Transform horse = Find("Horse").transform;
		Transform[] points = horse.GetComponent<waypoints>().target;
		List<string> states = new List<string>();
		List<int> frames = new List<int>();
		for (int f = 0; f < 390; f++)
		{
			string was = horse.animation.playing;
			Vector3 p = horse.position;
			Play("wait 0.03");
			Assert.Equal(was == "Horse_Idle" ? 0 : was == "Horse_Walk" ? 0.55 : 1.5, (horse.position - p).magnitude, 3);
			string s = horse.animation.playing + " " + string.Join(" ", points.Where(t => t.gameObject.activeSelf).Select(t => t.name));
			if (states.LastOrDefault() != s)
			{
				states.Add(s);
				frames.Add(0);
			}
			frames[frames.Count - 1]++;
		}
		Assert.Equal(new[] { "Horse_Idle HorseWaypoint1", "Horse_Walk HorseWaypoint1", "Horse_Walk HorseWaypoint2", "Horse_Run HorseWaypoint0", "Horse_Idle HorseWaypoint1", "Horse_Walk HorseWaypoint1" }, states);
		Assert.Equal(150, frames[4]);
	}

	// The cart moves 1.7 a frame from trigger to trigger round its loop, one trigger shown at a time, its tyres
	// turning 7 degrees a frame; the rider moves on 0.55 a frame.
	[Fact]
	public void CartLoopsItsWaypointsAndTheRiderMovesOn()
	{
		StartLevel();
		cartScript cart = Find("Cart").GetComponent<cartScript>();
		Transform tyre = cart.Tyres[0], rider = Find("Rider").transform;
		List<int> shown = new List<int>();
		for (int f = 0; f < 600; f++)
		{
			Vector3 p = cart.transform.position, r = rider.position;
			Quaternion q = tyre.localRotation;
			Play("wait 0.03");
			Assert.Equal(1.7, (cart.transform.position - p).magnitude, 3);
			Assert.Equal(Quaternion.Euler(7, 0, 0).x, (Quaternion.Inverse(q) * tyre.localRotation).x, 4);
			Assert.Equal(0.55, (rider.position - r).magnitude, 3);
			int next = Array.IndexOf(cart.target, Assert.Single(cart.target, t => t.gameObject.activeSelf));
			if (shown.Count == 0 || shown.Last() != next)
				shown.Add(next);
		}
		Assert.True(shown.Count > 4, "triggers reached in turn: " + string.Join(" ", shown));
		Assert.Equal(Enumerable.Range(shown[0], shown.Count).Select(i => i % 4), shown);
	}

	// The Path shows while the Ambulance is active, the Hurdle while Truck1 is: not with Truck2 chosen.
	[Fact]
	public void PathsFollowTheAmbulanceAndHurdlesTheTruck()
	{
		StartLevel();
		GameObject path = Find("Path"), hurdle = Find("Hurdle"), ambulance = Find("Ambulance");
		Assert.True(path.activeSelf && hurdle.activeSelf);
		ambulance.SetActive(false);
		Play("wait 0.1");
		Assert.False(path.activeSelf);
		Assert.True(hurdle.activeSelf);
		ambulance.SetActive(true);
		Play("wait 0.1");
		Assert.True(path.activeSelf);

		Prefs("car2", 1);
		StartLevel(1, 1);
		Assert.Null(Find("Truck1"));
		Assert.Null(Find("Hurdle"));
		Assert.NotNull(Find("Path"));
	}

	// Each arrow fades from 1 down towards 0.5, then starts again at 1: Arrow each second, Arrow2 each 0.9 s.
	[Fact]
	public void ArrowsFadeInALoop()
	{
		StartLevel();
		Renderer[] arrows = { Find("Arrow").renderer, Find("Arrow2").renderer };
		int[] restarts = new int[2];
		float[] low = { 1, 1 };
		for (int f = 0; f < 90; f++)
		{
			float[] was = arrows.Select(r => r.material.color.a).ToArray();
			Play("wait 0.03");
			for (int i = 0; i < 2; i++)
			{
				float a = arrows[i].material.color.a;
				low[i] = Math.Min(low[i], a);
				if (a > was[i])
				{
					restarts[i]++;
					Assert.True(a > 0.95f);
				}
			}
		}
		Assert.Equal(3, restarts[0]);
		Assert.InRange(restarts[1], 3, 4);
		Assert.All(low, a => Assert.InRange(a, 0.5f, 0.55f));
	}

	// The car picker's Timer (reset by next/prev) toggles once each duration and not while paused; the level's
	// GameTimer leaves the pause out of the elapsed time; Increment and Decrement move its start, and reset it
	// when that passes now or goes below 0.
	[Fact]
	public void TimersLeaveOutPausesAndToggleEachDuration()
	{
		Start();
		Play("tap PlayButton", "wait 1", "tap Level1", "wait 0.1", "tap next", "tap prev");
		Timer timer = Find("Timer").GetComponent<Timer>();
		timer.SetTimeDuration(1);
		Play("wait 0.5");
		Assert.False(timer.Toggle());
		Play("wait 0.7");
		Assert.True(timer.Toggle());
		Play("wait 0.5");
		Assert.False(timer.Toggle());
		timer.pause();
		Play("wait 3");
		Assert.False(timer.Toggle());
		Assert.Equal(1, timer.GetElapsedTime());
		timer.resume();
		Play("wait 0.6");
		Assert.True(timer.Toggle());
		Assert.Equal(2, timer.GetElapsedTime());

		Play("tap play", "wait 4.5");
		GameTimer clock = Find("GameTimer").GetComponent<GameTimer>();
		clock.StartTime();
		Play("wait 2.5", "tap Button_Pause", "wait 3", "tap Button_Resume", "wait 1");
		Assert.Equal(3, clock.GetElapsedTime());
		clock.Increment(1);
		Assert.Equal(2, clock.GetElapsedTime());
		clock.Decrement(2);
		Assert.Equal(4, clock.GetElapsedTime());
		clock.Increment(9);
		Assert.Equal(0, clock.GetElapsedTime());
		Play("wait 1.5");
		Assert.Equal(1, clock.GetElapsedTime());
		clock.Decrement(99);
		Assert.Equal(0, clock.GetElapsedTime());
	}
}
