using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three baskets of fruits or of vegetables, each showing one kind with one to three pieces; the
	/// kind asked for is logged. Count its pieces and click NumberN (it shows DigitN).
	/// </summary>
	public static void CounterGame()
	{
		var game = Make("CounterGame").AddComponent<CounterGame>();
		game.toAsk = 4;
		game.bgSound = Clip("Background", 30);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		string[] vegetables = { "Carrot", "Tomato", "Onion" }, fruits = { "Apple", "Pear", "Plum" };
		game.speechFX = new AudioClip[6];
		for (int i = 0; i < 3; i++)
		{
			game.speechFX[i] = Clip("Say" + vegetables[i], 2);
			game.speechFX[3 + i] = Clip("Say" + fruits[i], 2);
		}
		game.lifeHUD = Lives(new Vector3(-7, 4.5f));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4.5f));
		game.goodEffectPrefab = Effect("GoodEffect");
		game.vegetables = Items("Vegetables", vegetables);
		game.fruits = Items("Fruits", fruits);
		game.numberButtons = new ObjectSequence[5];
		for (int b = 0; b < 5; b++)
		{
			var button = Make("Number" + (b + 1), new Vector3(-4 + 2 * b, -3.5f));
			button.AddComponent<BoxCollider2D>();
			for (int k = 1; k <= 5; k++) Picture("Digit" + k, button.transform.position, button.transform);
			game.numberButtons[b] = button.AddComponent<ObjectSequence>();
			game.numberButtons[b].setCurrentChildIndex(b);
		}

		// One basket per slot, each an ObjectSequence of the kinds, each kind three pieces.
		ObjectSequence[] Items(string group, string[] kinds)
		{
			var items = new ObjectSequence[3];
			for (int i = 0; i < items.Length; i++)
			{
				var item = Make(group + (i + 1), new Vector3(-4 + 4 * i, 1.5f));
				foreach (var kind in kinds)
				{
					var k = Make(kind, item.transform.position, item.transform);
					for (int p = 0; p < 3; p++) Picture(kind + (p + 1), item.transform.position + new Vector3(-1 + p, 0), k.transform, 0.8f, 0.8f);
				}
				items[i] = item.AddComponent<ObjectSequence>();
			}
			return items;
		}
	}
}
