using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BubbleMoverTests
{
	/// <summary>
	/// Overlap test on the sprite bounds, centre distance against summed half-sizes on each axis.
	/// The test is strict, so edges that only meet don't count. An inactive object never touches.
	/// </summary>
	static bool Touching(GameObject a, GameObject b)
	{
		Bounds p = a.GetComponent<SpriteRenderer>().bounds, q = b.GetComponent<SpriteRenderer>().bounds;
		return a.activeInHierarchy && b.activeInHierarchy && Math.Abs(p.center.x - q.center.x) < p.extents.x + q.extents.x
			&& Math.Abs(p.center.y - q.center.y) < p.extents.y + q.extents.y;
	}

	/// <summary>
	/// Blows the bubble up by pointing below it (or beside it, to move it into a free lane of the next
	/// row when steering), one frame a step, and reports each obstacle and the upper wall it touches.
	/// </summary>
	static void Blow(bool steer)
	{
		var game = UnityEngine.Object.FindObjectsOfType<BubbleMover>()[0];
		var bubble = game.bubble;
		GameObject hovered = null, aim;
		bool held = false;
		Vector3 last = bubble.transform.position;
		// The 5000-step cap ends the run if the game never finishes.
		for (int i = 0; i < 5000 && Play.Result == null; i++)
		{
			// Velocity is estimated from one frame's movement. For example, 0.05 units in a 1/60 s
			// frame gives 3 units/s.
			Vector3 p = bubble.transform.position, v = (p - last) * (1 / Host.FrameTime);
			last = p;
			// Obstacles are checked before the upper wall, so an obstacle touched in the same step
			// is reported first.
			var hit = game.obstacles.Select(o => o.CurrentChild).Concat(new[] { game.upperWall }).FirstOrDefault(o => Touching(bubble, o));
			// Nearest row not yet left more than 2.5 below the bubble.
			var row = game.obstacles.Where(o => o.CurrentChild.transform.position.y + 2.5f >= p.y).OrderBy(o => o.transform.position.y).FirstOrDefault();
			// Stops pointing below once the bubble rises faster than 3 units/s.
			aim = v.y > 3 ? null : TestPlay.Find("BottomWall");
			if (steer && row != null)
			{
				// Offset to the closest lane other than the row's current child.
				float dx = row.children.Where(c => c != row.CurrentChild).Select(c => c.transform.position.x - p.x).OrderBy(Math.Abs).First();
				// The wanted sideways speed is twice the offset, capped at ±3: dx = 1 wants 2, and
				// dx = -4 wants -3. When slower than that, the left wall is aimed at; otherwise
				// the right.
				if (Math.Abs(dx) > 0.3f || Math.Abs(v.x) > 0.6f)
					aim = TestPlay.Find(v.x < Math.Clamp(2 * dx, -3, 3) ? "LeftWall" : "RightWall");
			}
			// One input per step. A touch comes first, and a changed aim is hovered before
			// pressing. While held, the button is released when there is no aim or the dryer
			// effect is off, then pressed again on a later step.
			if (hit != null) Host.Touch(bubble, hit);
			else if (aim != null && aim != hovered) Host.Hover(hovered = aim);
			else if (held && (aim == null || !game.dryerEffect.activeSelf)) { held = false; Host.Release(); }
			else if (!held && aim != null && bubble.activeSelf) { held = true; Host.Press(); }
			else Host.Frame();
		}
	}

	[Fact]
	public void SteeredIntoAFreeLaneBeforeEachRowTheBubbleReachesTheUpperWall()
	{
		TestPlay.Load("BubbleMover");
		Blow(true);
		Assert.Equal(1, Play.Result);
		// All three lives still shown means no burst happened on the way.
		Assert.Equal(3, TestPlay.Find("Lives").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
	}

	[Fact]
	public void BlownStraightUpTheBubbleBurstsOnTheMiddleObstaclesAndLoses()
	{
		TestPlay.Load("BubbleMover");
		Blow(false);
		Assert.Equal(0, Play.Result);
		Assert.Contains("END GAME BAD", TestPlay.Log);
	}

	[Fact]
	public void HoldingTheDryerThroughABurstGivesTheReturningBubbleNoJumpInSpeed()
	{
		TestPlay.Load("BubbleMover");
		var game = UnityEngine.Object.FindObjectsOfType<BubbleMover>()[0];
		var body = game.bubble.GetComponent<Rigidbody2D>();
		Host.Hover(TestPlay.Find("BottomWall"));
		Host.Press();
		Host.Run(0.5f);
		float before = body.velocity.y;
		Assert.True(Host.Touch(game.bubble, game.obstacles[0].CurrentChild));
		Assert.False(game.bubble.activeSelf);
		Assert.True(TestPlay.WaitFor(() => game.bubble.activeSelf, 5));
		// One frame so the returned bubble's speed is read after it moves again.
		Host.Frame();
		// The speed must stay within 0.5 of what it was before the burst.
		Assert.InRange(body.velocity.y, before - 0.5f, before + 0.5f);
	}
}
