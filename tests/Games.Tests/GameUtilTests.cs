/*
 * Checks the Randomizer and its rules under fixed Unity seeds, then TimeCalculator and LifeHUD.
 * The Randomizer tests draw with getRandom and check that each pool value comes once before the
 * pool is empty. They also check that an empty pool throws InvalidOperationException when not
 * refilled, that Reset refills it, and that SemiRandom never gives the same value twice in a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;

public class GameUtilTests
{
	/// <summary>
	/// Calls getRandom n times in order and returns the draws.
	/// </summary>
	static int[] Draw(Randomizer r, int n) { return Enumerable.Range(0, n).Select(i => r.getRandom()).ToArray(); }

	[Fact]
	public void DefaultRuleGivesEachIndexOnceThenThrowsWithoutAutoReset()
	{
		UnityEngine.Random.InitState(3);
		var r = new Randomizer(new List<string> { "a", "b", "c" }, false);
		// After each draw, getLastBlock reports the same value that getRandom returned.
		for (int i = 0; i < 3; i++) Assert.Equal(r.getRandom(), r.randomRule.getLastBlock());
		Assert.False(r.randomRule.hasNumbersLeft());
		Assert.Throws<InvalidOperationException>(() => r.getRandom());
		// With true, a draw on the empty pool still gives an index from 0 to 2 instead of
		// throwing.
		Assert.InRange(r.getRandom(true), 0, 2);
	}

	[Fact]
	public void NoNumberRepeatsUntilThePoolIsUsed()
	{
		UnityEngine.Random.InitState(4);
		var r = new Randomizer(1, 3);
		// The parameterless calls go on into a second round of 1 to 3 after the first. After that
		// sixth draw the pool is empty, and getRandom(false) throws.
		Assert.Equal(new[] { 1, 2, 3 }, Draw(r, 3).OrderBy(x => x));
		Assert.Equal(new[] { 1, 2, 3 }, Draw(r, 3).OrderBy(x => x));
		Assert.Throws<InvalidOperationException>(() => r.getRandom(false));
	}

	[Fact]
	public void ResetRefillsThePool()
	{
		UnityEngine.Random.InitState(5);
		var r = new Randomizer(1, 4, false);
		Draw(r, 2);
		r.randomRule.Reset();
		Assert.Equal(new[] { 1, 2, 3, 4 }, Draw(r, 4).OrderBy(x => x));
	}

	[Fact]
	public void SemiRandomNeverRepeatsTheLastAndNeverRunsOut()
	{
		UnityEngine.Random.InitState(6);
		var r = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 2);
		int[] drawn = Draw(r, 300);
		// Zip pairs each draw with the one before it, and every pair must differ.
		Assert.All(drawn.Skip(1).Zip(drawn, (now, before) => now != before), Assert.True);
		Assert.Equal(new[] { 0, 1, 2 }, drawn.Distinct().OrderBy(x => x));
		Assert.True(r.randomRule.hasNumbersLeft());
		// With the range 5 to 5, the single value is returned twice in a row, so the no-repeat
		// rule gives way when only one value exists.
		Assert.Equal(new[] { 5, 5 }, Draw(Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(5, 5), 2));
	}

	[Fact]
	public void TimeCalculatorScalesDistanceToTime()
	{
		// The points (1,1) and (4,5) are 5 apart, and the expected 7.5 is 1.5 times that, the
		// ratio 3 / 2 of the two arguments.
		Assert.Equal(7.5f, new TimeCalculator(2, 3).calcTime(new Vector3(1, 1), new Vector3(4, 5)), 4);
	}

	[Fact]
	public void LifeHUDHidesTheLastIconAndStopsAtZero()
	{
		Host.Clear();
		var hud = new GameObject("hud");
		for (int i = 0; i < 2; i++) new GameObject("life" + i).transform.parent = hud.transform;
		var lifes = hud.AddComponent<LifeHUD>();
		// decreaseLifes returns the lives left and hides the last icon. At zero it keeps returning
		// 0 and both icons stay hidden.
		Assert.Equal(1, lifes.decreaseLifes());
		Assert.True(hud.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(hud.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0, lifes.decreaseLifes());
		Assert.Equal(0, lifes.decreaseLifes());
		Assert.False(hud.transform.GetChild(0).gameObject.activeSelf);
	}
}
