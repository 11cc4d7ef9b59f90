using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A picture question in the middle, each picture named after its right answer ("true ..." or
	/// "false ..."), the "true" and "false" buttons below it, three lives and a relisten button.
	/// </summary>
	public static void SimpleTrueOrFalseGame()
	{
		string[] questions = {
			"true the sun is hot", "false fish can fly", "true cats say meow", "false snow is black",
			"true birds have wings", "false a car has six wheels", "true grass is green", "false the moon is a cake",
			"true dogs can run", "false an apple is blue", "true ice is cold", "false cows lay eggs" };
		var game = Make("Game").AddComponent<SimpleTrueOrFalseGame>();
		game.toAsk = 10;
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = new AudioClip[questions.Length];
		for (int i = 0; i < questions.Length; i++) game.speechFX[i] = Clip("Say " + questions[i], 2.5f);
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.questionSprite = Sequence("Question", new Vector3(0, 1.5f), null, questions);
		game.trueButton = Picture("true", new Vector3(-2.5f, -3), null, 2, 1.5f);
		game.falseButton = Picture("false", new Vector3(2.5f, -3), null, 2, 1.5f);
		game.goodEffectPrefab = Effect("Stars");
	}
}
