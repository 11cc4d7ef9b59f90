/*
 * PlayQuestions loads IceCreamGame and, when game.asked reaches the next round within 10 s, takes
 * the latest log line equal to a shape name as the named shape. It clicks the other shapes when
 * asked to, then the named one, and checks that the matching "Cone" object is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IceCreamGameTests
{
	/// <summary>Each question, once it is open (asked counts up): clicks (when wrong) the other shapes, then the named one.</summary>
	static IceCreamGame PlayQuestions(bool wrongShapes)
	{
		TestPlay.Load("IceCreamGame");
		var game = Object.FindObjectsOfType<IceCreamGame>()[0];
		// round starts at 1 and must match game.asked, so each pass waits for the next question to
		// open.
		for (int round = 1; TestPlay.WaitFor(() => Play.Result != null || game.asked == round, 10) && Play.Result == null; round++)
		{
			string named = TestPlay.Log.Last(l => game.shapes.Any(s => s.name == l));
			foreach (var shape in game.shapes.Where(s => wrongShapes && s.name != named && Play.Result == null)) Host.Click(shape);
			// Stops before the named shape is clicked once the wrong clicks have ended the game.
			if (Play.Result != null) break;
			TestPlay.Click(named);
			Assert.True(TestPlay.Find(named + "Cone").activeSelf);
		}
		return game;
	}

	[Fact]
	public void ClickingTheNamedShapeFiveTimesFillsTheBarAndWins()
	{
		var game = PlayQuestions(false);
		Assert.Equal(1, Play.Result);
		Assert.Equal(5, TestPlay.Log.Count(l => l == "good click"));
		Assert.Equal(1f, game.greenBar.localScale.x);
	}

	[Fact]
	public void ThreeWrongShapesLose()
	{
		PlayQuestions(true);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "bad click!"));
	}
}
