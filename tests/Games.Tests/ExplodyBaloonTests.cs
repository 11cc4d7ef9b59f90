/*
 * Inflate drives ExplodyBaloon for up to 300 steps of 0.1 s. It presses or releases the button
 * depending on how far the nearest arrow is from the origin, and reports a touch when that arrow's
 * sprite bounds overlap the balloon's. The careful run must win with no "bad hit!", and the
 * careless run loses all three lives.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplodyBaloonTests
{
	/// <summary>Holds the button (a careful player lets go while an arrow is within 3 units) and reports each arrow that reaches the balloon.</summary>
	static void Inflate(bool careful)
	{
		var ship = TestPlay.Find("Baloon");
		bool held = false;
		for (int i = 0; i < 300 && Play.Result == null; i++)
		{
			var arrows = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "Arrow(Clone)")
				.OrderBy(r => r.transform.position.magnitude).ToArray();
			// A careless player always holds. A careful one holds only with no arrows or with the
			// nearest farther than 3 units; for example, a magnitude of 2.5 means release.
			bool hold = !careful || arrows.Length == 0 || arrows[0].transform.position.magnitude > 3;
			// Press or Release is sent only when the wanted state changes, so each change is sent
			// once.
			if (hold != held) { if (hold) Host.Press(); else Host.Release(); held = hold; }
			if (arrows.Length > 0 && ship.activeSelf)
			{
				Bounds a = arrows[0].bounds, s = ship.GetComponent<SpriteRenderer>().bounds;
				// Overlap test on the bounds: the centres must be closer than the summed
				// half-extents on both x and y.
				if (Math.Abs(a.center.x - s.center.x) < a.extents.x + s.extents.x && Math.Abs(a.center.y - s.center.y) < a.extents.y + s.extents.y)
					Host.Touch(arrows[0].gameObject, ship);
			}
			Host.Run(0.1f);
		}
	}

	[Fact]
	public void LettingGoWhileArrowsArriveTheBalloonInflatesToTheEnd()
	{
		TestPlay.Load("ExplodyBaloon");
		Inflate(true);
		Assert.Equal(1, Play.Result);
		Assert.Contains("good hit", TestPlay.Log);
		Assert.DoesNotContain("bad hit!", TestPlay.Log);
	}

	[Fact]
	public void ArrowsHittingItWhileItInflatesCostTheThreeLives()
	{
		TestPlay.Load("ExplodyBaloon");
		// The balloon is fetched before play because TestPlay.Find only finds active objects, and
		// the balloon is inactive by the end.
		var ship = TestPlay.Find("Baloon");
		Inflate(false);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "bad hit!"));
		Host.Run(3); // the last explosion ends
		Assert.False(ship.activeSelf);
	}
}
