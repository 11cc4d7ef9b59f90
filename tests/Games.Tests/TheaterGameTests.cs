using System.Linq;
using UnityEngine;
using Xunit;

public class TheaterGameTests
{
	/// <summary>Waits for round n to open and gives the kids in the order the round counts (step logged).</summary>
	static KidBody[] Order(TheaterGame game, int n)
	{
		Assert.True(TestPlay.WaitFor(() => game.asked == n));
		bool up = TestPlay.Log.Last(l => l.StartsWith("step:")) == "step:1";
		return game.kids.OrderBy(k => up ? k.NumberOnShirt : -k.NumberOnShirt).ToArray();
	}

	[Fact]
	public void CountingTheKidsEveryRoundWins()
	{
		TestPlay.Load("TheaterGame");
		var game = TestPlay.Find("Game").GetComponent<TheaterGame>();
		for (int n = 1; n <= game.toAsk; n++)
			foreach (var kid in Order(game, n)) Host.Click(kid.gameObject);
		Assert.True(TestPlay.WaitFor(() => Play.Result != null));
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void WrongKidsLookSadAndLose()
	{
		TestPlay.Load("TheaterGame");
		var kids = Order(TestPlay.Find("Game").GetComponent<TheaterGame>(), 1);
		Host.Click(kids[1].gameObject);
		Assert.True(kids[1].head[0].CurrentChild.GetComponent<KidHead>().sadHead.enabled);
		Host.Run(0.6f); // the kid sits down again
		Host.Click(kids[2].gameObject);
		Host.Run(0.6f);
		Host.Click(kids[1].gameObject);
		Assert.Equal(0, Play.Result);
	}
}
