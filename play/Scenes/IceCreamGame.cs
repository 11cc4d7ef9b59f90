/*
 * Builds the ice cream scene. It first sets the game's question count, sounds, lives, relisten
 * button and effect. It then lays out three columns, each with a shape, its cone and a drop spot,
 * and ends with one falling scoop per flavour under Play.Prefabs.
 */
using DG.Tweening;
using EduUtils.Events.System_Event;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three shapes (Circle, Square, Triangle), each with its cone and, above it, the spot an ice
	/// cream drops from; a green bar shows the progress.
	/// </summary>
	public static void IceCreamGame()
	{
		string[] shapes = { "Circle", "Square", "Triangle" };
		var game = Make("IceCreamGame").AddComponent<IceCreamGame>();
		game.toAsk = 5;
		game.bgSound = Clip("music", 30);
		game.goodFxSound = Clip("good");
		game.badFxSound = Clip("bad");
		// The clip names follow the same order as the shapes array.
		game.speechFX = Clips(2, "whereIsTheCircle", "whereIsTheSquare", "whereIsTheTriangle");
		game.lifeHUD = Lives(new Vector3(-8, 4.5f));
		game.relistenButton = Picture("Relisten", new Vector3(8, 4.5f));
		game.goodEffectPrefab = Effect("Sparkles");
		game.greenBar = Picture("GreenBar", new Vector3(0, 4.5f), null, 6, 0.4f).transform;
		game.shapes = new GameObject[3];
		game.cones = new GameObject[3];
		game.spawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Gives x = -5, 0 and 5, so a column's shape, cone and spawn point share index i.
			float x = -5 + 5 * i;
			game.shapes[i] = Picture(shapes[i], new Vector3(x, -4), null, 1.5f, 1.5f);
			game.cones[i] = Picture(shapes[i] + "Cone", new Vector3(x, -1.5f), null, 1, 2);
			game.spawnPoints[i] = Make(shapes[i] + "Spawn", new Vector3(x, 4)).transform;
		}
		string[] flavours = { "Vanilla", "Chocolate", "Strawberry" };
		game.iceCream = new TweenCallbackHelper[flavours.Length];
		for (int i = 0; i < flavours.Length; i++)
		{
			var scoop = Picture(flavours[i] + "Scoop", Vector3.zero, Play.Prefabs.transform, 1.2f, 1);
			var drop = scoop.AddComponent<DOTweenAnimation>();
			drop.endValueV3 = new Vector3(0, -4.6f, 0);
			// Being relative, the drop ends 4.6 units below where the tween starts rather than at
			// a fixed point.
			drop.isRelative = true;
			drop.duration = 1;
			drop.easeType = Ease.OutBounce;
			// This must come after the DOTweenAnimation, because the helper's Awake fetches that
			// component and hooks its onComplete.
			game.iceCream[i] = scoop.AddComponent<TweenCallbackHelper>();
		}
	}
}
