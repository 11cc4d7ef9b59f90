using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three brick styles of three shapes each (a brick is a base with one shape shown; its collider is
	/// off in the prefab and the game turns it on for the left bricks), three left brick spots.
	/// The shapes of a style are equally wide (the game lays a row out from their centres by their widths).
	/// </summary>
	public static void GeometricColoredPuzzle()
	{
		string[][] styles = { new[] { "Circle", "Square", "Triangle" }, new[] { "Star", "Heart", "Moon" }, new[] { "Hexagon", "Diamond", "Oval" } };
		var game = Make("Game").AddComponent<GeometricColoredPuzzle>();
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.goodEffectPrefab = Effect("RowDone");
		game.brickPrefabs = new GameObject[styles.Length];
		for (int s = 0; s < styles.Length; s++)
		{
			float width = 1 + 0.2f * s;
			var brick = Picture("Brick" + s, Vector3.zero, Play.Prefabs.transform, width, 1);
			brick.GetComponent<BoxCollider2D>().enabled = false;
			for (int i = 0; i < styles[s].Length; i++) Picture(styles[s][i], Vector3.zero, brick.transform, width, 1);
			brick.AddComponent<ObjectSequence>();
			game.brickPrefabs[s] = brick;
		}
		game.leftBrickPositions = new Transform[3];
		for (int i = 0; i < 3; i++) game.leftBrickPositions[i] = Make("LeftSpot" + (i + 1), new Vector3(-6.5f, 2 - 2 * i)).transform;
	}
}
