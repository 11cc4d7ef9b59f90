/*
 * Plays FindBrickByColor by reading the asked colour from the log and clicking, in every row after
 * the first, the brick whose current child has that name. Two brick sets take turns, and the set
 * is chosen from the height of its first row. The loss test clicks every wrong brick of row 1.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FindBrickByColorTests
{
	static string Asked()
	{
		// Gives the text after "Color to click: " in the newest such log line.
		return TestPlay.Log.Last(l => l.StartsWith("Color to click: ")).Substring("Color to click: ".Length);
	}

	[Fact]
	public void HoppingOnTheAskedColourInEveryRowWins()
	{
		TestPlay.Load("FindBrickByColor");
		var game = Object.FindObjectsOfType<FindBrickByColor>()[0];
		for (int q = 0; q < game.toAsk; q++)
			for (int row = 1; row < game.bricks.Length; row++)
			{
				Assert.True(TestPlay.WaitFor(() => game.canClick));
				// the set on screen is the one whose first row is not parked above it
				var set = game.bricks[0].elements[0].transform.position.y < 5 ? game.bricks : game.secondBricks;
				// Single throws when no brick, or more than one, shows the asked colour, and that
				// fails the test.
				Host.Click(set[row].elements.Single(b => b.CurrentChild.name == Asked()).gameObject);
			}
		Assert.True(TestPlay.WaitFor(() => Play.Result != null));
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void ThreeWrongColoursLose()
	{
		TestPlay.Load("FindBrickByColor");
		var game = Object.FindObjectsOfType<FindBrickByColor>()[0];
		// Asked() is read again for each brick, so the wrong bricks are judged against the current
		// question.
		foreach (var brick in game.bricks[1].elements.Where(b => b.CurrentChild.name != Asked()))
			Host.Click(brick.gameObject);
		Assert.Equal(0, Play.Result);
	}
}
