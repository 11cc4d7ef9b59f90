using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The balloon ship in the middle, arrows flying at it from three spots on each side; holding
	/// the mouse button inflates it (outline shown) until goTo.
	/// </summary>
	public static void ExplodyBaloon()
	{
		var ship = Picture("Baloon", Vector3.zero, null, 4, 4);
		ship.GetComponent<Collider2D>().isTrigger = true;
		var outline = Picture("BaloonOutline", Vector3.zero, ship.transform, 4.2f, 4.2f);
		Object.Destroy(outline.GetComponent<Collider2D>());
		outline.SetActive(false);

		var arrow = Picture("Arrow", Vector3.zero, Prefab("Arrows").transform, 1.2f, 0.2f);
		arrow.GetComponent<Collider2D>().isTrigger = true;

		var game = Make("GameManager").AddComponent<ExplodyBaloon>();
		game.bgSound = Clip("balloon_music", 60);
		game.goodFxSound = Clip("block");
		game.badFxSound = Clip("pop");
		game.lifeHUD = Lives(new Vector3(-7, 4.3f));
		game.startFrom = 0.2f;
		game.goTo = 0.75f;
		game.speed = 0.002f;
		game.ship = ship;
		game.shipOutline = outline;
		game.explosionEffectPrefab = Effect("Explosion");
		game.arrowPrefab = arrow;
		game.arrowSpawnInterval = 2;
		game.arrowSpeed = 3;
		game.leftSpawnPoints = new Transform[3];
		game.rightSpawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			game.leftSpawnPoints[i] = Make("LeftSpawn" + (i + 1), new Vector3(-9.5f, 3 - 3 * i)).transform;
			game.rightSpawnPoints[i] = Make("RightSpawn" + (i + 1), new Vector3(9.5f, 3 - 3 * i)).transform;
		}
	}
}
