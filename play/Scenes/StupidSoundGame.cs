using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three big animals in the top row and three small ones below; each spot (Animal1..Animal6, left
	/// to right, top row first) shows one animal of its kind. The game names an animal; click its spot.
	/// </summary>
	public static void StupidSoundGame()
	{
		string[] big = { "cal", "cow", "magar" }, small = { "cat", "dog", "duck" };
		var game = Make("Game").AddComponent<StupidSoundGame>();
		game.toAsk = 5;
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.bigAnimalsSpeechFX = Clips(2.5f, "SayCal", "SayCow", "SayMagar");
		game.smallAnimalsSpeechFX = Clips(2.5f, "SayCat", "SayDog", "SayDuck");
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.goodEffectPrefab = Effect("Stars");
		game.bigAnimals = new ObjectSequence[3];
		game.smallAnimals = new ObjectSequence[3];
		for (int i = 0; i < 6; i++)
		{
			var at = new Vector3(-4 + i % 3 * 4, i < 3 ? 1.5f : -2.5f);
			var spot = Picture("Animal" + (i + 1), at, null, 3, 3);
			foreach (var animal in i < 3 ? big : small) Picture(animal, at, spot.transform, i < 3 ? 2.8f : 1.5f, i < 3 ? 2.8f : 1.5f);
			(i < 3 ? game.bigAnimals : game.smallAnimals)[i % 3] = spot.AddComponent<ObjectSequence>();
		}
	}
}
