using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Big and small wheels fall from five spawn points; the voice (and the log) asks for one size,
	/// the relisten button says it again. Three lives.
	/// </summary>
	public static void WheelClickerGame()
	{
		var game = Make("WheelClickerGame").AddComponent<WheelClickerGame>();
		game.toClick = 10;
		game.wheelFallSpeed = 6;
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = Clips(1.5f, "BigWheels", "SmallWheels");
		game.relistenButton = Picture("Relisten", new Vector3(-8, 4.3f));
		game.lifeHUD = Lives(new Vector3(6, 4.6f));
		game.goodEffectPrefab = Effect("GoodEffect").gameObject;
		game.bigWheelPrefab = Sequence("BigWheel", Vector3.zero, Play.Prefabs.transform, "BigCarWheel", "BigBikeWheel", "BigTractorWheel");
		game.smallWheelPrefab = Sequence("SmallWheel", Vector3.zero, Play.Prefabs.transform, "SmallCarWheel", "SmallBikeWheel", "SmallTractorWheel");
		game.spawnPoints = new Transform[5];
		for (int i = 0; i < 5; i++) game.spawnPoints[i] = Make("Spawn" + i, new Vector3(-6 + 3 * i, 6.5f)).transform;
	}
}
