/*
 * Dresses the character in CritoClothing with clicks: a hat, the first item of each side list
 * after paging with the arrows, two Forward steps and a third item. It checks which clothes and
 * star markers are active, then Finish must give a result of 1 within 5 seconds.
 */
using UnityEngine;
using Xunit;

public class CritoClothingTests
{
	static void Shown(params string[] names)
	{
		// Asserts nothing itself: TestPlay.Find throws for any name with no active object, and
		// that fails the test.
		foreach (var name in names) TestPlay.Find(name);
	}

	[Fact]
	public void DressingBothSidesPagingAndFinishingWins()
	{
		TestPlay.Load("CritoClothing");
		var game = Object.FindObjectsOfType<CritoClothing>()[0];
		TestPlay.Click("HatA");
		TestPlay.Click("RightDown");
		// Runs 0.4 seconds after paging before the first element of the right list is clicked; the
		// same wait follows each later page click.
		Host.Run(0.4f);
		Host.Click(game.rightClothes[0].elements[0].gameObject);
		TestPlay.Click("LeftUp");
		Host.Run(0.4f);
		Host.Click(game.leftClothes[0].elements[0].gameObject);
		Shown("CritoHat3", "CritoGlasses2");
		TestPlay.Click("Forward");
		TestPlay.Click("Forward");
		TestPlay.Click("LeftDown");
		Host.Run(0.4f);
		Host.Click(game.leftClothes[2].elements[0].gameObject);
		Shown("Star1Done", "Star2Off", "Star3Now", "CritoEarrings2", "CritoEarringsRight2");
		TestPlay.Click("Finish");
		Assert.True(TestPlay.WaitFor(() => Play.Result != null, 5));
		Assert.Equal(1, Play.Result);
	}
}
