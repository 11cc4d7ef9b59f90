/*
 * Plays HousePaintShooter for at most 20 shots. Each shot clicks the house named in the latest
 * "House to shoot: " line, then waits up to 5 s for a new request or a result. A win needs 16 good
 * clicks and the first child of each house's current look active. The loss test clicks the three
 * other houses.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class HousePaintShooterTests
{
	static string Asked()
	{
		// Substring(16) drops the 16-character prefix "House to shoot: ", so "House to shoot: 2"
		// gives "House2".
		return "House" + TestPlay.Log.Last(l => l.StartsWith("House to shoot: ")).Substring(16);
	}

	[Fact]
	public void ShootingTheBlinkingHouseUntilAllArePaintedWins()
	{
		TestPlay.Load("HousePaintShooter");
		for (int shot = 0; shot < 20 && Play.Result == null; shot++)
		{
			int asked = TestPlay.Log.Count(l => l.StartsWith("House to shoot"));
			TestPlay.Click(Asked());
			Assert.True(TestPlay.WaitFor(() => Play.Result != null || TestPlay.Log.Count(l => l.StartsWith("House to shoot")) > asked, 5));
		}
		Assert.Equal(1, Play.Result);
		Assert.Equal(16, TestPlay.Log.Count(l => l == "GOOD CLICK"));
		for (int h = 0; h < 4; h++)
			Assert.True(TestPlay.Find("House" + h).GetComponent<ObjectSequence>().CurrentChild.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void ThreeWrongHousesLose()
	{
		TestPlay.Load("HousePaintShooter");
		foreach (string house in new[] { "House0", "House1", "House2", "House3" }.Where(h => h != Asked()))
			TestPlay.Click(house);
		Assert.Equal(0, Play.Result);
		Assert.Equal(3, TestPlay.Log.Count(l => l == "BAD CLICK"));
	}
}
