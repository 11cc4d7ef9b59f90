/*
 * Builds a button with an ObjectSequence and two event sources and records each event as text.
 * MouseEventSystem reports the GameObject's name and SequenceMouseEvent reports whether its target
 * is the sequence. The tests check the event order for a click, and that hover events come only
 * while MouseEventProccessor captures mouse moves.
 */
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MouseEventTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so the list starts empty in every test.
	/// </summary>
	readonly List<string> events = new List<string>();
	GameObject button;

	void Make()
	{
		Host.Clear();
		button = new GameObject("button");
		var seq = button.AddComponent<ObjectSequence>();
		button.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(target.name + " " + type);
		button.AddComponent<SequenceMouseEvent>().MouseEvent += (target, type) => events.Add((target == seq) + " " + type);
	}

	[Fact]
	public void ClickRaisesStartOutAndClickedWithEachSourcesTarget()
	{
		Make();
		Host.Click(button);
		// Each event comes from both sources in turn, MouseEventSystem first: start, out and then
		// clicked.
		Assert.Equal(new[] { "button CLICK_START", "True CLICK_START", "button OUT", "True OUT", "button MOUSE_CLICKED", "True MOUSE_CLICKED" }, events);
	}

	[Fact]
	public void HoverIsReportedOnlyWhileMouseMovesAreCaptured()
	{
		Make();
		// The processor instance is shared, so its setting is saved and restored in finally for
		// the other tests.
		bool saved = MouseEventProccessor.Instance.captureMouseMouveEvents;
		try
		{
			MouseEventProccessor.Instance.captureMouseMouveEvents = false;
			Host.Hover(button);
			Host.Hover(null);
			Assert.Empty(events);
			MouseEventProccessor.Instance.captureMouseMouveEvents = true;
			Host.Hover(button);
			Host.Hover(null);
			Assert.Equal(new[] { "button OVER", "True OVER", "button EXIT", "True EXIT" }, events);
		}
		finally { MouseEventProccessor.Instance.captureMouseMouveEvents = saved; }
	}
}
