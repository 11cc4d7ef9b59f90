using DG.Tweening;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The flying ship: taps lift it, the map with its asteroid pairs scrolls left to x -134.1 and
	/// then MapMover ends the game; the background drifts with a DOTweenAnimation.
	/// </summary>
	public static void BirdieControler()
	{
		var bg = Picture("Background", new Vector3(0, 0, 1), null, 40, 10);
		var anim = bg.AddComponent<DOTweenAnimation>();
		anim.endValueV3 = new Vector3(-20, 0, 0);
		anim.isRelative = true;
		anim.duration = 30;
		anim.easeType = Ease.Linear;

		var ship = Picture("Spaceship", Vector3.zero, null, 1.2f, 0.6f);
		ship.AddComponent<Rigidbody2D>();
		var game = ship.AddComponent<BirdieControler>();
		game.bgSound = Clip("space_music", 60);
		game.goodFxSound = Clip("tap");
		game.badFxSound = Clip("fall");
		game.explosionFxSound = Clip("explosion", 2);
		game.forceToAdd = 200;
		game.bgMoveAnim = anim;
		game.goodEffectPrefab = Effect("GoodEffect", 2).gameObject;
		game.explosionEffectPrefab = Effect("Explosion").gameObject;
		game.lifeHUD = Lives(new Vector3(-7, 4.3f));

		// The map: a pair of asteroids every 15 units with a gap from -1.8 to 1.8 at the ship's height.
		var map = Make("Map");
		var mover = map.AddComponent<MapMover>();
		mover.bird = game;
		mover.speed = 0.1f;
		for (int i = 1; i <= 8; i++)
		{
			float shift = (i % 3 - 1) * 0.8f;
			BirdieRock("Asteroid" + i + "Up", new Vector3(i * 15, 4 + shift), map.transform);
			BirdieRock("Asteroid" + i + "Down", new Vector3(i * 15, -4 + shift), map.transform);
		}
	}

	static void BirdieRock(string name, Vector3 position, Transform parent)
	{
		Picture(name, position, parent, 1.5f, 4.4f).GetComponent<Collider2D>().isTrigger = true;
	}
}
