using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class StupidSoundGameTests
{
	/// <summary>Waits until question n is open and gives the animal spots, the one showing the logged animal first.</summary>
	static ObjectSequence[] Spots(StupidSoundGame game, int n)
	{
		Assert.True(TestPlay.WaitFor(() => game.asked == n));
		string asked = TestPlay.Log.Last();
		return game.bigAnimals.Concat(game.smallAnimals).OrderBy(s => s.CurrentChild.name == asked ? 0 : 1).ToArray();
	}

	[Fact]
	public void ClickingTheNamedAnimalWins()
	{
		TestPlay.Load("StupidSoundGame");
		var game = TestPlay.Find("Game").GetComponent<StupidSoundGame>();
		for (int n = 1; n <= game.toAsk; n++) Host.Click(Spots(game, n)[0].gameObject);
		Assert.True(TestPlay.WaitFor(() => Play.Result != null));
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void ThreeWrongAnimalsLose()
	{
		TestPlay.Load("StupidSoundGame");
		var spots = Spots(TestPlay.Find("Game").GetComponent<StupidSoundGame>(), 1);
		foreach (int i in new[] { 1, 1, 2, 3 }) Host.Click(spots[i].gameObject); // the same wrong animal costs once
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "bad click!"));
	}
}
