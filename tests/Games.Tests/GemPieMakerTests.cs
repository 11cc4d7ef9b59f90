/*
 * PlayRounds loads GemPieMaker and waits up to 15 s for each new "Asking for" log line. It splits
 * the line on spaces: word 2 is the number of pies and word 6 the jar name. It clicks that many
 * left pies, then every other jar when asked to, then the named jar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GemPieMakerTests
{
	/// <summary>Each round: clicks as many pies as asked, then (when wrong) every other jar, then the asked jar.</summary>
	static void PlayRounds(bool wrongJars)
	{
		TestPlay.Load("GemPieMaker");
		var game = Object.FindObjectsOfType<GemPieMaker>()[0];
		int asked = 0;
		// asked counts the requests already handled, so each pass waits for a line beyond them.
		while (TestPlay.WaitFor(() => Play.Result != null || TestPlay.Log.Count(l => l.StartsWith("Asking for")) > asked, 15) && Play.Result == null)
		{
			var words = TestPlay.Log.Last(l => l.StartsWith("Asking for")).Split(' ');
			asked++;
			foreach (var pie in game.leftPies.Take(int.Parse(words[2]))) Host.Click(pie);
			Assert.True(game.canClickJars);
			// The Where filter is evaluated for each jar as it is clicked, so clicking stops as
			// soon as the game has a result.
			foreach (var jar in game.jars.Where(j => wrongJars && j.name != words[6] && Play.Result == null)) Host.Click(jar);
			if (Play.Result == null) TestPlay.Click(words[6]);
		}
	}

	[Fact]
	public void FillingTheAskedPiesWithTheAskedJamFiveTimesWins()
	{
		PlayRounds(false);
		Assert.Equal(1, Play.Result);
		Assert.Equal(5, TestPlay.Log.Count(l => l == "GOOD JAR CLICK"));
		Assert.DoesNotContain("BAD JAR CLICK", TestPlay.Log);
	}

	[Fact]
	public void ThreeWrongJarsLose()
	{
		PlayRounds(true);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "BAD JAR CLICK"));
	}
}
