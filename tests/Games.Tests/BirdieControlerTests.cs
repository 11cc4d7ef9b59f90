using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BirdieControlerTests
{
	/// <summary>Taps whenever the ship sinks below the height asked for, and reports each rock it touches.</summary>
	static void Fly(Func<SpriteRenderer[], float> height)
	{
		var ship = TestPlay.Find("Spaceship");
		var rocks = GameObject.Find("Map").GetComponentsInChildren<SpriteRenderer>(false);
		float last = 0;
		for (int i = 0; i < 600 && Play.Result == null; i++)
		{
			float y = ship.transform.position.y;
			Bounds s = ship.GetComponent<SpriteRenderer>().bounds;
			foreach (var r in rocks.Where(r => r != null && ship.activeSelf))
				if (Math.Abs(r.bounds.center.x - s.center.x) < r.bounds.extents.x + s.extents.x
					&& Math.Abs(r.bounds.center.y - s.center.y) < r.bounds.extents.y + s.extents.y) Host.Touch(ship, r.gameObject);
			var next = rocks.Where(r => r != null && r.transform.position.x > -1.4f).OrderBy(r => r.transform.position.x).Take(2).ToArray();
			if (ship.activeSelf && y < height(next) && y < last) { Host.Press(); Host.Release(); }
			else Host.Run(0.1f);
			last = y;
		}
	}

	[Fact]
	public void KeptInTheMiddleOfEachGapTheShipFliesThroughAndWins()
	{
		TestPlay.Load("BirdieControler");
		Fly(next => next.Length < 2 ? 0 : (next[0].transform.position.y + next[1].transform.position.y) / 2 - 0.3f);
		Assert.Equal(1, Play.Result);
		Assert.DoesNotContain("BAD HIT", TestPlay.Log);
	}

	[Fact]
	public void FlyingIntoTheRocksAndFallingCostsTheThreeLives()
	{
		TestPlay.Load("BirdieControler");
		Fly(next => TestPlay.Log.Contains("BAD HIT") ? -10 : 3);
		Assert.Equal(0, Play.Result);
		Assert.Contains("BAD HIT", TestPlay.Log);
	}
}
