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
		game.lifeHUD = Lives(new Vector3(6, 4.6f));
		var button = Sequence("Button", Vector3.zero, Play.Prefabs.transform, "Grey", "Blue", "Gold");
		button.gameObject.AddComponent<ButtonObject>();
		game.buttonPrefab = button.gameObject;
		game.ZappPrefab = Effect("Zap", 0.5f).gameObject;
		game.goodeffectPrefab = Effect("GoodEffect");
	}
}
