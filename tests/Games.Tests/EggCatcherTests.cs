/*
 * PlayEggs loads EggCatcher and handles each egg in turn. It reads the laying chicken's index from
 * the log and checks the egg starts at that chicken's x. It then clicks the chicken to move the
 * basket there, or leaves the egg to fall to the floor, and reports the contact through
 * Host.Touch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EggCatcherTests
{
	/// <summary>Waits for the next egg, moves the basket under its chicken and reports the catch (or leaves it to break on the floor).</summary>
	static void PlayEggs(bool catchThem)
	{
		TestPlay.Load("EggCatcher");
		var game = Object.FindObjectsOfType<EggCatcher>()[0];
		GameObject egg = null;
		// The condition stores the found egg as a side effect. The loop ends when a result appears
		// or no egg shows up within 5 seconds.
		while (TestPlay.WaitFor(() => Play.Result != null || (egg = GameObject.Find("egg(Clone)")) != null, 5) && Play.Result == null)
		{
			string laid = TestPlay.Log.Last(l => l.StartsWith("Egg laying chicken index: "));
			// The index is the text after ": ", so "Egg laying chicken index: 2" gives chicken 2.
			var chicken = game.chickens[int.Parse(laid.Split(": ")[1])];
			Assert.Equal(chicken.transform.position.x, egg.transform.position.x);
			if (catchThem) Host.Click(chicken);
			var target = catchThem ? game.basket : game.floor;
			Assert.True(TestPlay.WaitFor(() => egg.transform.position.y <= target.transform.position.y, 6));
			// Compares the egg's x with the basket's x to 2 decimal places.
			if (catchThem) Assert.Equal(egg.transform.position.x, game.basket.transform.position.x, 2);
			Assert.True(Host.Touch(egg, target));
		}
	}

	[Fact]
	public void CatchingEveryEggWins()
	{
		PlayEggs(true);
		Assert.Equal(1, Play.Result);
		Assert.Equal(10, TestPlay.Log.Count(l => l == "GOOD FALL, EGG SAFE"));
	}

	[Fact]
	public void ThreeBrokenEggsLose()
	{
		PlayEggs(false);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "BAD FALL, EGG DESTROYED"));
	}
}
