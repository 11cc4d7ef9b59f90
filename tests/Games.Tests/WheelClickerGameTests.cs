/*
 * Plays the wheel clicker game by clicking spawned wheel clones, found by name, of the asked size
 * or of the other one. It then checks the result and the logged click counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WheelClickerGameTests
{
	/// <summary>Clicks falling wheels of the size asked (or of the other size) until the game ends.</summary>
	static void ClickWheels(bool asked)
	{
		for (int frame = 0; frame < 5000 && Play.Result == null; frame++)
		{
			// The asked size comes from the latest log line ending in " wheels", so it follows
			// changes mid-game.
			bool big = TestPlay.Log.Last(l => l.EndsWith(" wheels")) == "Big wheels";
			var wheel = GameObject.Find((big == asked ? "Big" : "Small") + "Wheel(Clone)");
			if (wheel != null) Host.Click(wheel);
			else Host.Frame();
		}
	}

	[Fact]
	public void ClickingTheSizeAskedWins()
	{
		TestPlay.Load("WheelClickerGame");
		ClickWheels(true);
		Assert.Equal(1, Play.Result);
		Assert.Equal(10, TestPlay.Log.Count(l => l == "Good click"));
		// A winning game announces the asked size twice.
		Assert.Equal(2, TestPlay.Log.Count(l => l.EndsWith(" wheels")));
	}

	[Fact]
	public void ThreeWheelsOfTheOtherSizeLose()
	{
		TestPlay.Load("WheelClickerGame");
		ClickWheels(false);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "Bad click"));
	}
}
