/*
 * Plays ButtonsMatch through host clicks. ClickPair picks two shown buttons whose looks are equal
 * (or unequal) and clicks them, and each test repeats this until Play.Result is set. A button's
 * look is the index of its first active child.
 */
using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ButtonsMatchTests
{
	static int Look(ObjectSequence button)
	{
		// FindIndex gives -1 when no child is active, so a button with nothing shown has look -1.
		return Array.FindIndex(button.children, c => c.activeSelf);
	}

	/// <summary>Clicks two buttons on screen whose looks are equal (or not); false when there are none.</summary>
	static bool ClickPair(bool equal)
	{
		var game = UnityEngine.Object.FindObjectsOfType<ButtonsMatch>()[0];
		// Skips destroyed (null) buttons and keeps those whose look is -1, 0 or 1, so buttons
		// showing child 2 or later are never picked.
		var shown = game.buttons.Where(b => b != null).Select(b => b.GetComponent<ObjectSequence>()).Where(b => Look(b) < 2).ToList();
		foreach (var a in shown)
			foreach (var b in shown)
				if (a != b && (Look(a) == Look(b)) == equal)
				{
					Host.Click(a.gameObject);
					Host.Click(b.gameObject);
					return true;
				}
		return false;
	}

	[Fact]
	public void MergingEqualButtonsIntoTenTopButtonsWins()
	{
		TestPlay.Load("ButtonsMatch");
		// A frame runs only when no pair was clicked, and the cap of 10000 steps ends the loop if
		// the game never gives a result.
		for (int frame = 0; frame < 10000 && Play.Result == null; frame++)
			if (!ClickPair(true)) Host.Frame();
		Assert.Equal(1, Play.Result);
		Assert.Equal(10, TestPlay.Log.Count(l => l == "Found a final bubble!"));
		Assert.DoesNotContain("Yellow face, explode the 2 buttons", TestPlay.Log);
	}

	[Fact]
	public void ThreeUnequalPairsLose()
	{
		TestPlay.Load("ButtonsMatch");
		for (int frame = 0; frame < 10000 && Play.Result == null; frame++)
			if (!ClickPair(false)) Host.Frame();
		Assert.Equal(0, Play.Result);
		Assert.Null(GameObject.Find("Life1"));
	}
}
