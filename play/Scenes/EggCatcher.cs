using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three chickens (Chicken0..2, each a white or brown look with an Animator) lay eggs in turn; the
	/// basket moves under the chicken clicked. An egg touching the Basket is caught, the Floor breaks it.
	/// </summary>
	public static void EggCatcher()
	{
		var game = Make("EggCatcher").AddComponent<EggCatcher>();
		game.toAsk = 10;
		game.bgSound = Clip("farm", 30);
		game.goodFxSound = Clip("catch");
		game.badFxSound = Clip("crack");
		game.chickenFxSound = Clip("cluck", 2);
		game.lifeHUD = Lives(new Vector3(-8, 4.5f));
		game.goodEffectPrefab = Effect("Stars");
		game.chickens = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var chicken = Sequence("Chicken" + i, new Vector3(-5 + 5 * i, 3), null, "Chicken" + i + "White", "Chicken" + i + "Brown");
			foreach (Transform look in chicken.transform) look.gameObject.AddComponent<Animator>();
			game.chickens[i] = chicken.gameObject;
		}
		game.floor = Picture("Floor", new Vector3(0, -5), null, 18, 1);
		game.basket = Picture("Basket", new Vector3(0, -3.5f), null, 2, 1);
		game.floor.GetComponent<BoxCollider2D>().isTrigger = game.basket.GetComponent<BoxCollider2D>().isTrigger = true;

		var egg = Prefab("egg");
		Picture("EggWhole", Vector3.zero, egg.transform, 0.5f, 0.7f);
		Picture("EggBroken", Vector3.zero, egg.transform, 0.8f, 0.4f);
		egg.AddComponent<CircleCollider2D>().radius = 0.3f;
		egg.AddComponent<ObjectSequence>();
		game.eggPrefab = egg;
	}
}
