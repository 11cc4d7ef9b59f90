/*
 * Plays NailsPainter. It waits for canClickFinger, clicks the finger named in the latest log line,
 * then clicks a paint, and checks that one enabled sprite shows on that nail. The loss test clicks
 * three other fingers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NailsPainterTests
{
	/// <summary>The finger whose nail the game named, e.g. "Finger to find: RingNail" names Ring.</summary>
	static string Asked()
	{
		return TestPlay.Log.Last(l => l.StartsWith("Finger to find: ")).Substring("Finger to find: ".Length).Replace("Nail", "");
	}

	[Fact]
	public void PaintingEveryNamedFingerWins()
	{
		TestPlay.Load("NailsPainter");
		var game = Object.FindObjectsOfType<NailsPainter>()[0];
		for (int f = 0; f < game.fingers.Length; f++)
		{
			Assert.True(TestPlay.WaitFor(() => game.canClickFinger));
			// The nail is found by the asked name before the finger and paint are clicked.
			var nail = GameObject.Find(Asked() + "Nail");
			TestPlay.Click(Asked());
			// Paints are reused in turn; for example, five fingers and three paints give paints 0,
			// 1, 2, 0, 1.
			Host.Click(game.paints[f % game.paints.Length]);
			// Only active renderers are gathered, and exactly one of them must be enabled.
			Assert.Single(nail.GetComponentsInChildren<SpriteRenderer>(false), r => r.enabled);
		}
		Assert.True(TestPlay.WaitFor(() => Play.Result != null));
		Assert.Equal(1, Play.Result);
	}

	[Fact]
	public void ThreeWrongFingersLose()
	{
		TestPlay.Load("NailsPainter");
		var game = Object.FindObjectsOfType<NailsPainter>()[0];
		Assert.True(TestPlay.WaitFor(() => game.canClickFinger));
		foreach (var finger in game.fingers.Where(f => f.name != Asked()).Take(3)) Host.Click(finger);
		Assert.Equal(0, Play.Result);
	}
}
