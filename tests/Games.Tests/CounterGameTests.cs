/*
 * Plays CounterGame by taking the last log line as the named kind, counting the shown
 * SpriteRenderers whose names start with it, and clicking the "Number" object for that count. The
 * loss test clicks three different wrong numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CounterGameTests
{
	/// <summary>Waits out the spoken question, then counts the pieces shown of the kind it named.</summary>
	static int CountNamedKind()
	{
		// The kind is read from the newest log line before the 2-second wait, so later lines
		// cannot replace it.
		string kind = TestPlay.Log[TestPlay.Log.Count - 1];
		Host.Run(2);
		return Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name.StartsWith(kind));
	}

	[Fact]
	public void ClickingTheCountOfTheNamedKindEachTimeWins()
	{
		TestPlay.Load("CounterGame");
		int toAsk = Object.FindObjectsOfType<CounterGame>()[0].toAsk;
		for (int q = 0; q < toAsk; q++)
		{
			int count = CountNamedKind(), logged = TestPlay.Log.Count;
			TestPlay.Click("Number" + count);
			// The next question is read only after at least two new log lines have appeared since
			// the click.
			Assert.True(TestPlay.WaitFor(() => TestPlay.Log.Count > logged + 1));
		}
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void ThreeDifferentWrongCountsLose()
	{
		TestPlay.Load("CounterGame");
		int count = CountNamedKind();
		// From 1 to 4 without the right count, the first three are taken. Each is clicked twice,
		// yet only three "Bad click!" lines are expected, so repeating the same wrong number does
		// not count again.
		foreach (int wrong in new[] { 1, 2, 3, 4 }.Where(n => n != count).Take(3))
		{
			TestPlay.Click("Number" + wrong);
			TestPlay.Click("Number" + wrong);
		}
		Assert.Equal(3, TestPlay.Log.Count(l => l == "Bad click!"));
		Assert.Equal(0, Play.Result);
	}
}
