using EduUtils.GameUtil;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Buttons rise from the bottom every few seconds; two of one look merge into the next look,
	/// ten of the top look win. Three lives at the top right.
	/// </summary>
	public static void ButtonsMatch()
	{
		var game = Make("ButtonsMatch").AddComponent<ButtonsMatch>();
		game.bg = Clip("Music", 60);
		game.goodFX = Clip("Good");
		game.badFX = Clip("Bad");
		game.clickFX = Clip("Click", 0.2f);
		var lives = Make("Lives", new Vector3(6, 4.6f));
		for (int i = 0; i < 3; i++) Picture("Life" + (i + 1), new Vector3(6 + i, 4.6f), lives.transform, 0.8f, 0.8f);
		game.lifeHUD = lives.AddComponent<LifeHUD>();
		var button = Sequence("Button", Vector3.zero, Play.Prefabs.transform, "Grey", "Blue", "Gold");
		button.gameObject.AddComponent<ButtonObject>();
		game.buttonPrefab = button.gameObject;
		game.ZappPrefab = Effect("Zap", 0.5f).gameObject;
		game.goodeffectPrefab = Effect("GoodEffect");
	}
}
