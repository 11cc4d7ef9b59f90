using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Two sets of four rows of four bricks (row 0 is where the critter stands); each brick shows one
	/// of four colours over its base. The second set waits above the screen at y 10.8.
	/// </summary>
	public static void FindBrickByColor()
	{
		string[] colours = { "Red", "Green", "Blue", "Yellow" };
		var game = Make("Game").AddComponent<FindBrickByColor>();
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = Clips(1.5f, "SayRed", "SayGreen", "SayBlue", "SayYellow");
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.goodEffectPrefab = Effect("Stars").gameObject;
		game.brickParents = new Transform[2];
		var sets = new MultiDimensionalSpriteArray[2][];
		for (int s = 0; s < 2; s++)
		{
			game.brickParents[s] = Make(s == 0 ? "Bricks" : "SecondBricks", new Vector3(0, s * 10.8f)).transform;
			sets[s] = new MultiDimensionalSpriteArray[4];
			for (int r = 0; r < 4; r++)
			{
				sets[s][r] = new MultiDimensionalSpriteArray { elements = new ObjectSequence[4] };
				for (int c = 0; c < 4; c++)
				{
					var at = new Vector3(-3 + c * 2, -3 + r * 2 + s * 10.8f);
					var brick = Picture("Brick" + "AB"[s] + r + "-" + c, at, game.brickParents[s], 1.6f, 1.6f);
					foreach (var colour in colours) Picture(colour, at, brick.transform, 1.4f, 1.4f).AddComponent<_2dxFX_Color>();
					sets[s][r].elements[c] = brick.AddComponent<ObjectSequence>();
				}
			}
		}
		game.bricks = sets[0];
		game.secondBricks = sets[1];
		var crito = Picture("Crito", new Vector3(-3, -3), null, 0.8f, 0.8f);
		game.critoTransform = crito.transform;
		game.critoAnimator = crito.AddComponent<Animator>();
		game.critoAnimator.enabled = false;
	}
}
