using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Six rooms side by side, each with a camera spot and three keys (star, heart, moon, e.g.
	/// KitchenStarKey); each room's question (tag "Kitchen: star key") asks for one of its keys.
	/// </summary>
	public static void LostMyKeysGame()
	{
		string[] rooms = { "Kitchen", "Hall", "Garden", "Bedroom", "Bathroom", "Garage" }, kinds = { "Star", "Heart", "Moon" };
		var camera = Make("Main Camera", new Vector3(0, 0, -10));
		camera.AddComponent<Camera>();
		var game = Make("LostMyKeysGame").AddComponent<LostMyKeysGame>();
		game.toAsk = 5;
		game.mainCamera = camera.transform;
		game.bgSound = Clip("house", 30);
		game.goodFxSound = Clip("good");
		game.badFxSound = Clip("bad");
		game.lifeHUD = Lives(new Vector3(-8, 4.5f), camera.transform);
		game.relistenButton = Picture("Relisten", new Vector3(8, 4.5f), camera.transform);
		game.effectPrefab = Effect("KeySparkles");
		game.questions = new KeyQuestion[rooms.Length];
		game.allKeys = new GameObject[rooms.Length * kinds.Length];
		game.speechFX = new AudioClip[rooms.Length];
		for (int q = 0; q < rooms.Length; q++)
		{
			var spot = Make(rooms[q] + "Spot", new Vector3(20 * q, 0, -10));
			var keys = new GameObject[kinds.Length];
			for (int k = 0; k < kinds.Length; k++)
				keys[k] = game.allKeys[q * kinds.Length + k] = Picture(rooms[q] + kinds[k] + "Key", new Vector3(20 * q - 4 + 4 * k, -1), null, 1.5f, 0.8f);
			int good = q % kinds.Length;
			game.questions[q] = new KeyQuestion {
				goodAnswer = keys[good], badAnswers = System.Array.FindAll(keys, key => key != keys[good]),
				cameraPosition = spot.transform, tag = rooms[q] + ": " + kinds[good].ToLower() + " key" };
			game.speechFX[q] = Clip("find" + rooms[q] + kinds[good] + "Key", 2);
		}
	}
}
