/*
 * Drives CookPancakes by clicking its fry pans. The win test puts a pancake on a pan, waits for
 * that pan's "Done" object and clicks again to take it off. The loss test takes one pancake off
 * too early and two after they burn.
 */
using UnityEngine;
using Xunit;

public class CookPancakesTests
{
	/// <summary>
	/// Looks up the scene's first CookPancakes on each use, so it always follows the most recent
	/// Load.
	/// </summary>
	static CookPancakes Game { get { return Object.FindObjectsOfType<CookPancakes>()[0]; } }

	[Fact]
	public void PancakesTakenOffWhenDoneWin()
	{
		TestPlay.Load("CookPancakes");
		for (int n = 0; n < Game.cookedPancakes.Length; n++)
		{
			// Pans are used in turn through n % 3, and the pancake number is n % 3 + 1; for
			// example n = 4 gives pan 1 and "Pancake2Done".
			var pan = Game.fryPans[n % 3];
			Host.Click(pan);
			Assert.True(TestPlay.WaitFor(() => GameObject.Find("Pancake" + (n % 3 + 1) + "Done") != null));
			Host.Click(pan);
		}
		Assert.Equal(6, TestPlay.Log.FindAll(l => l == "GOOD CLICK").Count);
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void AnEarlyAndTwoBurntPancakesLose()
	{
		TestPlay.Load("CookPancakes");
		foreach (var pan in Game.fryPans) Host.Click(pan);
		Assert.True(TestPlay.WaitFor(() => Game.canClick[0]));
		Host.Click(Game.fryPans[0]);
		Assert.True(TestPlay.WaitFor(() => GameObject.Find("Pancake3Burnt") != null));
		Host.Click(Game.fryPans[1]);
		// After two bad clicks the game is still running; the third bad click brings the result to
		// 0.
		Assert.Null(Play.Result);
		Host.Click(Game.fryPans[2]);
		Assert.Equal(3, TestPlay.Log.FindAll(l => l == "BAD CLICK").Count);
		Assert.Equal(0, Play.Result);
	}
}
