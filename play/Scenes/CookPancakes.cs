/*
 * Builds the pancake scene as one CookPancakes component and fills its per-pan arrays in a single
 * loop, so index i of fryPans, fires, bars, barYellows, polonics, polonicsYPos, panCakeFlipAnim
 * and burningSmokes all belong to the same pan. Most parts start inactive through the local Hidden
 * helper.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three pans (Pan1..Pan3) on a stove: click a pan to pour, wait until its pancake is done
	/// (PancakeNDone shows), click it again. Six cooked pancakes win; three early or burnt ones lose.
	/// </summary>
	public static void CookPancakes()
	{
		const int pans = 3;
		var game = Make("CookPancakes").AddComponent<CookPancakes>();
		game.bgSound = Clip("Background", 30);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.lifeHUD = Lives(new Vector3(-7, 4.5f));
		game.goodEffectPrefab = Effect("GoodEffect").gameObject;
		// Six slots, one per cooked pancake, laid in a hidden row at y 4 from x -2.5 (Cooked1) to
		// 2.5 (Cooked6).
		game.cookedPancakes = new GameObject[6];
		for (int i = 0; i < game.cookedPancakes.Length; i++)
			game.cookedPancakes[i] = Hidden(Picture("Cooked" + (i + 1), new Vector3(-2.5f + i, 4), null, 0.8f, 0.5f));
		game.fryPans = new GameObject[pans]; game.bars = new GameObject[pans]; game.barYellows = new Transform[pans];
		game.fires = new GameObject[pans]; game.polonics = new GameObject[pans]; game.panCakeFlipAnim = new GameObject[pans];
		game.polonicsYPos = new Transform[pans]; game.burningSmokes = new GameObject[pans];
		for (int i = 0; i < pans; i++)
		{
			string n = (i + 1).ToString();
			// Pans stand 5 apart: i 0, 1, 2 give x -5, 0, 5, and every other part of a pan is
			// placed from this x.
			float x = -5 + 5 * i;
			var pan = Picture("Pan" + n, new Vector3(x, -1), null, 3, 1.5f);
			foreach (var look in new[] { "Raw", "Done", "Burnt" }) Picture("Pancake" + n + look, new Vector3(x, -0.9f), pan.transform, 2, 1);
			// Child 0 is the Raw look; only its renderer is turned off here, while the Done and
			// Burnt looks keep theirs.
			pan.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			// The ObjectSequence is added after the three looks exist, so they are already
			// children of the pan when it is added.
			pan.AddComponent<ObjectSequence>();
			game.fryPans[i] = pan;
			game.fires[i] = Hidden(Picture("Fire" + n, new Vector3(x, -2), null, 2, 0.5f));
			game.bars[i] = Hidden(Picture("Bar" + n, new Vector3(x, -3), null, 2, 0.3f));
			game.barYellows[i] = Picture("Bar" + n + "Yellow", new Vector3(x - 1, -3), game.bars[i].transform, 2, 0.3f).transform;
			// The yellow fill starts at zero width, and its centre sits one unit left of the bar's
			// centre.
			game.barYellows[i].localScale = new Vector3(0, 1, 1);
			var ladle = Picture("Ladle" + n, new Vector3(x + 0.5f, 7.04f), null, 1, 2);
			Hidden(Picture("Ladle" + n + "Batter", new Vector3(x + 0.5f, 6.2f), ladle.transform, 0.8f, 0.4f));
			Hidden(Picture("Ladle" + n + "Pour", new Vector3(x, 0), ladle.transform, 0.3f, 1));
			game.polonics[i] = ladle;
			// An empty marker 1.2 units up, at the ladle's x; the ladle itself starts higher, at y
			// 7.04.
			game.polonicsYPos[i] = Make("Ladle" + n + "Target", new Vector3(x + 0.5f, 1.2f)).transform;
			game.panCakeFlipAnim[i] = Hidden(Sequence("Flip" + n, new Vector3(x, 0), null, "Flip" + n + "Up", "Flip" + n + "Turn", "Flip" + n + "Down").gameObject);
			game.burningSmokes[i] = Hidden(Picture("Smoke" + n, new Vector3(x, 0.5f), null, 2, 1));
		}

		// Returns the object it deactivates, so creating a part and hiding it fit in one
		// expression.
		GameObject Hidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}
	}
}
