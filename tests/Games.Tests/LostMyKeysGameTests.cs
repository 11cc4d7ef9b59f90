/*
 * PlayQuestions loads LostMyKeysGame and, whenever canClick turns true within 10 s, takes the
 * latest log line ending in " key" as the named key. It checks that three keys are shown with the
 * middle one at the camera's x, then clicks the named key, after the other two when asked to.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LostMyKeysGameTests
{
	/// <summary>Each question, once the keys have bounced in: clicks (when wrong) the other shown keys, then the one named.</summary>
	static void PlayQuestions(bool wrongKeys)
	{
		TestPlay.Load("LostMyKeysGame");
		var game = UnityEngine.Object.FindObjectsOfType<LostMyKeysGame>()[0];
		while (TestPlay.WaitFor(() => Play.Result != null || game.canClick, 10) && Play.Result == null)
		{
			// Colons and spaces are removed, so a line "Blue key" gives "Bluekey", which is
			// matched against key names ignoring case.
			string named = TestPlay.Log.Last(l => l.EndsWith(" key")).Replace(":", "").Replace(" ", "");
			// A key counts as shown only when its x scale is above 0.99.
			var shown = game.allKeys.Where(k => k.transform.localScale.x > 0.99f).ToArray();
			Assert.Equal(3, shown.Length);
			Assert.Equal(game.mainCamera.position.x, shown[1].transform.position.x);
			var good = shown.Single(k => string.Equals(k.name, named, StringComparison.OrdinalIgnoreCase));
			foreach (var key in shown.Where(k => wrongKeys && k != good && Play.Result == null)) Host.Click(key);
			if (Play.Result == null) Host.Click(good);
		}
	}

	[Fact]
	public void FindingTheNamedKeyFiveTimesInFiveRoomsWins()
	{
		PlayQuestions(false);
		Assert.Equal(1, Play.Result);
		Assert.Equal(5, TestPlay.Log.Count(l => l == "Good click"));
		// Five different key lines show that each question named a new key.
		Assert.Equal(5, TestPlay.Log.Where(l => l.EndsWith(" key")).Distinct().Count());
	}

	[Fact]
	public void ThreeWrongKeysLose()
	{
		PlayQuestions(true);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "Bad click"));
	}
}
