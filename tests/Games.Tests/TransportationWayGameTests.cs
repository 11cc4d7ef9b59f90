/*
 * Plays the transportation way game from its loaded scene by clicking answer cards. Each card is
 * picked by the name of its shown child, and the tests check Play.Result and the click entries in
 * TestPlay.Log.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class TransportationWayGameTests
{
	/// <summary>Waits until both answer cards are shown and clicks the one whose face says good (or bad).</summary>
	static void Pick(TransportationWayGame game, bool good)
	{
		TestPlay.WaitFor(() => game.canClick || Play.Result != null);
		// Once the game has ended, no card is clicked, so extra calls from the tests' loops do
		// nothing.
		if (Play.Result != null) return;
		// First throws if no card shows the wanted face.
		ObjectSequence card = game.card.First(c => c.CurrentChild.name.Contains("good") == good);
		Host.Click(card.gameObject);
	}

	[Fact]
	public void PickingTheGoodCardsWins()
	{
		TestPlay.Load("TransportationWayGame");
		var game = TestPlay.Find("Game").GetComponent<TransportationWayGame>();
		// Ten is only a cap, because the loop stops once a result is set.
		for (int i = 0; i < 10 && Play.Result == null; i++) Pick(game, true);
		Assert.Equal(1, Play.Result);
		Assert.Equal(game.toAsk, TestPlay.Log.Count(l => l == "good click"));
	}

	[Fact]
	public void ABadCardInThreeQuestionsLoses()
	{
		TestPlay.Load("TransportationWayGame");
		var game = TestPlay.Find("Game").GetComponent<TransportationWayGame>();
		for (int i = 0; i < 5 && Play.Result == null; i++)
		{
			Pick(game, false);
			Pick(game, false); // costs once per question
			Pick(game, true);
		}
		Assert.Equal(0, Play.Result);
		// Each question gets two bad picks, yet exactly three bad clicks are expected before the
		// loss.
		Assert.Equal(3, TestPlay.Log.Count(l => l == "bad click"));
	}
}
