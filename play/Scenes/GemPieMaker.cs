/*
 * Builds the pie scene as one GemPieMaker component whose arrays are indexed the same way. Jars
 * and left pies are indexed by jam or pie, 0 to 2. Spoons, spoon targets, plate pies, jam drops
 * and filled pies are indexed by plate. Only the jars, left pies and spoons start visible.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three pies on the left (Pie1..3), three jam jars (Strawberry, Blueberry, Apricot) with an
	/// outline, and three plates, each with its spoon, its jam drops and its filled pie.
	/// </summary>
	public static void GemPieMaker()
	{
		string[] jams = { "Strawberry", "Blueberry", "Apricot" };
		// Makes one name per jam in jam order, e.g. Names("Plate2", "Pie") gives
		// Plate2StrawberryPie, Plate2BlueberryPie, Plate2ApricotPie.
		string[] Names(string before, string after) { return System.Array.ConvertAll(jams, jam => before + jam + after); }
		var game = Make("GemPieMaker").AddComponent<GemPieMaker>();
		game.toAsk = 5;
		game.bgSound = Clip("kitchen", 30);
		game.goodFxSound = Clip("good");
		game.badFxSound = Clip("bad");
		// The first three clips count pies (one to three), and the last three name the jams in jam
		// order.
		game.speechFX = Clips(2, "onePie", "twoPies", "threePies", "strawberryJam", "blueberryJam", "apricotJam");
		game.lifeHUD = Lives(new Vector3(-8, 4.5f));
		game.relistenButton = Picture("Relisten", new Vector3(8, 4.5f));
		game.goodEffectPrefab = Effect("GoodStars").gameObject;
		game.badEffectPrefab = Effect("BadSmoke").gameObject;
		game.jars = new GameObject[3];
		game.leftPies = new GameObject[3];
		game.spoons = new ObjectSequence[3];
		game.spoonTransforms = new Transform[3];
		game.spoonToMovePositions = new Transform[3];
		game.platePies = new GameObject[3];
		game.plateJams = new MultiDimensionalSpriteArray[3];
		game.filledPies = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			var jar = game.jars[i] = Picture(jams[i], new Vector3(-2 + 2.5f * i, 3.5f), null, 1.2f, 1.5f);
			var outline = jar.AddComponent<_2dxFX_Outline>();
			outline._OutLineSpread = 0.1f;
			outline._ColorX = new Color(1, 0.9f, 0.2f, 1);
			// The outline highlight starts off.
			outline.enabled = false;
			game.leftPies[i] = Picture("Pie" + (i + 1), new Vector3(-7, 2 - 2 * i), null, 1.5f, 1);

			// Plates stand 3 apart: i 0, 1, 2 give x -2, 1, 4 at y -2.5. The spoon starts 3 units
			// above and its target is 0.8 above.
			var plate = new Vector3(-2 + 3 * i, -2.5f);
			string n = "Plate" + (i + 1);
			var spoon = game.spoons[i] = Sequence("Spoon" + (i + 1), plate + new Vector3(0, 3), null, Names("Spoon" + (i + 1), ""));
			game.spoonTransforms[i] = spoon.transform;
			game.spoonToMovePositions[i] = Make(n + "SpoonTarget", plate + new Vector3(0, 0.8f)).transform;
			game.platePies[i] = Picture(n + "Pie", plate, null, 1.5f, 1);
			game.platePies[i].SetActive(false);
			// plateJams[i].elements[j] is jam j on plate i, a sequence of its Drop and Spread
			// looks.
			game.plateJams[i] = new MultiDimensionalSpriteArray { elements = new ObjectSequence[3] };
			for (int j = 0; j < 3; j++)
			{
				var drops = game.plateJams[i].elements[j] = Sequence(n + jams[j], plate, null, n + jams[j] + "Drop", n + jams[j] + "Spread");
				drops.gameObject.SetActive(false);
			}
			// Each filled pie has one look per jam, in jam order.
			game.filledPies[i] = Sequence(n + "FilledPie", plate, null, Names(n, "Pie"));
			game.filledPies[i].gameObject.SetActive(false);
		}
	}
}
