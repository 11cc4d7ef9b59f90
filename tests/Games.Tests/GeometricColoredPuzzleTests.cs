/*
 * Plays GeometricColoredPuzzle. It takes the bricks at startBrickYPos ordered by x, then clicks
 * the left-side bricks showing the second and then the first of those shapes, continuing the A B
 * pattern. The loss test places three wrong bricks.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class GeometricColoredPuzzleTests
{
	/// <summary>
	/// Set by Load and used by Row and Left, so Load must run first in each test.
	/// </summary>
	static GeometricColoredPuzzle game;

	/// <summary>The bricks shown in the row being built (A B A ...), left to right.</summary>
	static ObjectSequence[] Row()
	{
		return Object.FindObjectsOfType<ObjectSequence>().Where(s => Mathf.Abs(s.transform.position.y - game.startBrickYPos) < 0.01f)
			.OrderBy(s => s.transform.position.x).ToArray();
	}

	static GameObject Left(uint shape)
	{
		// Single throws unless exactly one brick at one of leftBrickPositions shows that shape.
		return Object.FindObjectsOfType<ObjectSequence>().Single(s => s.CurrentChildIndex == shape
			&& game.leftBrickPositions.Any(t => Vector3.Distance(t.position, s.transform.position) < 0.01f)).gameObject;
	}

	static void Load()
	{
		TestPlay.Load("GeometricColoredPuzzle");
		game = Object.FindObjectsOfType<GeometricColoredPuzzle>()[0];
	}

	[Fact]
	public void ContinuingSixRowsWithBThenAWins()
	{
		Load();
		for (int row = 0; row < 6; row++)
		{
			Assert.True(TestPlay.WaitFor(() => game.canClick));
			var shown = Row();
			// The pattern continues with B then A, so shown[1]'s shape is clicked before
			// shown[0]'s.
			Host.Click(Left(shown[1].CurrentChildIndex));
			Host.Click(Left(shown[0].CurrentChildIndex));
		}
		Assert.True(TestPlay.WaitFor(() => Play.Result != null));
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void ThreeWrongBricksLose()
	{
		Load();
		uint a = Row()[0].CurrentChildIndex, b = Row()[1].CurrentChildIndex;
		Host.Click(Left(a));
		// When a and b are two different indices out of 0, 1 and 2, this is the third one; for
		// example, a = 0 and b = 2 give 1. The first click put A where B was due, and this is the
		// second wrong brick.
		Host.Click(Left(3 - a - b));
		Host.Click(Left(b));
		Host.Click(Left(b)); // B again where A is due
		Assert.Equal(0, Play.Result);
	}
}
