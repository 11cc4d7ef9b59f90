using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Four houses around a water gun at the bottom: house 0 on the left (gun turned left), houses 1
	/// and 2 up (gun up), house 3 on the right (gun turned right). The blinking house is to be
	/// clicked; each good click shoots one of four paints onto it. Three lives.
	/// </summary>
	public static void HousePaintShooter()
	{
		var game = Make("HousePaintShooter").AddComponent<HousePaintShooter>();
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.shootFxSound = Clip("Shoot", 0.5f);
		game.badFxSound = Clip("Bad");
		game.lifeHUD = Lives(new Vector3(6, 4.6f));
		game.goodEffectPrefab = Effect("Sparkles", 1.5f);
		var spots = new[] { new Vector3(-6.5f, 0), new Vector3(-2.2f, 2.5f), new Vector3(2.2f, 2.5f), new Vector3(6.5f, 0) };
		game.houses = new GameObject[4];
		game.houseSequences = new ObjectSequence[4];
		game.paintPositions = new MultiDimensionalGameObjectArray[4];
		for (int h = 0; h < 4; h++)
		{
			var house = Sequence("House" + h, spots[h], null, "House" + h + "Red", "House" + h + "Blue", "House" + h + "Green");
			((BoxCollider2D)house.GetComponent<Collider2D>()).size = new Vector2(3, 3);
			foreach (Transform variant in house.transform)
			{
				Picture("Painted", spots[h], variant, 3, 3).SetActive(false);
				Picture("Outline", spots[h], variant, 3.2f, 3.2f).SetActive(false);
			}
			game.houses[h] = house.gameObject;
			game.houseSequences[h] = house;
			var positions = game.paintPositions[h] = new MultiDimensionalGameObjectArray { elements = new GameObject[4] };
			for (int p = 0; p < 4; p++) positions.elements[p] = Make("PaintSpot" + h + p, spots[h] + new Vector3(p % 2 - 0.5f, p / 2 - 0.5f));
		}
		var gunAt = new Vector3(0, -3.5f);
		game.gun = Sequence("Gun", gunAt, null, "GunUp", "GunLeft", "GunRight");
		game.gunWaters = new ObjectSequence[3];
		game.bulletStartPositions = new Transform[3];
		var muzzles = new[] { new Vector3(0, -2.5f), new Vector3(-1, -3.5f), new Vector3(1, -3.5f) };
		string[] directions = { "Up", "Left", "Right" };
		for (int d = 0; d < 3; d++)
		{
			game.gunWaters[d] = Sequence("Water" + directions[d], gunAt, game.gun.transform.GetChild(d), "Water" + directions[d] + "1", "Water" + directions[d] + "2", "Water" + directions[d] + "3");
			game.bulletStartPositions[d] = Make("Muzzle" + directions[d], muzzles[d]).transform;
		}
		game.bulletPrefab = Picture("Bullet", Vector3.zero, Play.Prefabs.transform, 0.3f, 0.3f);
		game.paintPrefab = Sequence("Paint", Vector3.zero, Play.Prefabs.transform, "PaintRed", "PaintYellow", "PaintBlue", "PaintGreen").gameObject;
	}
}
