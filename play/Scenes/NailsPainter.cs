/*
 * Builds the nail painting scene. Sounds, lives and the relisten button come first, then a blank
 * brush sprite and the hand. Five fingers follow, each with a nail holding one hidden child sprite
 * per paint, and last the three paint pots.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A hand of five fingers, each with a nail above it (one hidden sprite per paint), and three
	/// paint pots; a spoken prompt per finger.
	/// </summary>
	public static void NailsPainter()
	{
		string[] fingers = { "Thumb", "Index", "Middle", "Ring", "Little" }, paints = { "Red", "Pink", "Purple" };
		var game = Make("Game").AddComponent<NailsPainter>();
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = Clips(2, "SayThumb", "SayIndex", "SayMiddle", "SayRing", "SayLittle");
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.goodEffectPrefab = Effect("Sparkles");
		// The brush is a blank 100 by 100 texture with a centred pivot.
		game.pensula = Sprite.Create(new Texture2D(100, 100) { name = "Brush" }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
		Picture("Hand", new Vector3(0, -2.5f), null, 5, 3);
		game.fingers = new GameObject[fingers.Length];
		game.nails = new GameObject[fingers.Length];
		for (int f = 0; f < fingers.Length; f++)
		{
			// Fingers sit at x -3 to 3 in 1.5 steps, and the thumb (f = 0) sits lower, at y -1.
			var at = new Vector3(-3 + f * 1.5f, f == 0 ? -1 : 0.5f);
			game.fingers[f] = Picture(fingers[f], at, null, 0.8f, 2.4f);
			var nail = Sequence(fingers[f] + "Nail", at + new Vector3(0, 1), null, paints);
			// The true argument also reaches inactive children, so no paint shows on a nail until
			// a renderer is enabled.
			foreach (var paint in nail.GetComponentsInChildren<SpriteRenderer>(true)) paint.enabled = false;
			game.nails[f] = nail.gameObject;
		}
		game.paints = new GameObject[paints.Length];
		// The pots sit at x -2, 0 and 2.
		for (int p = 0; p < paints.Length; p++) game.paints[p] = Picture(paints[p] + "Paint", new Vector3(-2 + p * 2, -4.5f), null, 1, 0.8f);
	}
}
