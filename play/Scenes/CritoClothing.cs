using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Crito in the middle; per tab a column of clothes on the left and one on the right, each three
	/// slots (A shown, B below and C above the screen). Click a shown slot to dress Crito, the arrows
	/// to page a column, Back/Forward to change tab, Finish to end.
	/// </summary>
	public static void CritoClothing()
	{
		string[] left = { "Hat", "Shirt", "Earrings" }, right = { "Glasses", "Pants", "Necklace" };
		var game = Make("CritoClothing").AddComponent<CritoClothing>();
		game.bgSound = Clip("Background", 30);
		game.goodFxSound = Clip("Good");
		game.clickFxSound = Clip("Click", 0.2f);
		game.goodEffectPrefab = Effect("GoodEffect");
		Picture("Crito", Vector3.zero, null, 3, 6);
		game.leftClothes = new MultiDimensionalSpriteArray[3];
		game.rightClothes = new MultiDimensionalSpriteArray[3];
		game.critoClothes = new[] { new MultiDimensionalSpriteArray { elements = new ObjectSequence[3] }, new MultiDimensionalSpriteArray { elements = new ObjectSequence[3] } };
		game.stars = new ObjectSequence[3];
		for (int t = 0; t < 3; t++)
		{
			game.leftClothes[t] = Column(left[t], -6, t == 0);
			game.rightClothes[t] = Column(right[t], 6, t == 0);
			game.critoClothes[0].elements[t] = Variants("Crito" + left[t], new Vector3(-0.5f, 2 - 1.5f * t), 3);
			game.critoClothes[1].elements[t] = Variants("Crito" + right[t], new Vector3(0.5f, 1.5f - 1.5f * t), 3);
			game.critoClothes[0].elements[t].gameObject.SetActive(false);
			game.critoClothes[1].elements[t].gameObject.SetActive(false);
			game.stars[t] = Sequence("Star" + (t + 1), new Vector3(-1 + t, 4.5f), null, "Star" + (t + 1) + "Off", "Star" + (t + 1) + "Now", "Star" + (t + 1) + "Done");
		}
		game.stars[0].setCurrentChildIndex(1);
		game.rightSideEaring = Variants("CritoEarringsRight", new Vector3(0.6f, -1), 3);
		Make("CritoEarringsRightNone", new Vector3(0.6f, -1), game.rightSideEaring.transform);
		game.rightSideEaring.setCurrentChildIndex(3);
		game.leftButtons = new[] { Picture("LeftUp", new Vector3(-8, 3)), Picture("LeftDown", new Vector3(-8, -3)) };
		game.rightButtons = new[] { Picture("RightUp", new Vector3(8, 3)), Picture("RightDown", new Vector3(8, -3)) };
		game.bottomButtons = new[] { Picture("Back", new Vector3(-2, -4.5f)), Picture("Forward", new Vector3(2, -4.5f)) };
		game.finishButton = Picture("Finish", new Vector3(8, -4.5f));

		// Three slots of one cloth: A shown at y 1, B parked below the screen, C above it.
		MultiDimensionalSpriteArray Column(string cloth, float x, bool shown)
		{
			var slots = new ObjectSequence[3];
			for (int s = 0; s < 3; s++)
			{
				slots[s] = Variants(cloth + "ABC"[s], new Vector3(x, new[] { 1f, -6f, 7f }[s]), 3);
				slots[s].gameObject.SetActive(shown);
			}
			return new MultiDimensionalSpriteArray { elements = slots };
		}

		ObjectSequence Variants(string name, Vector3 position, int count)
		{
			var names = new string[count];
			for (int i = 0; i < count; i++) names[i] = name + (i + 1);
			return Sequence(name, position, null, names);
		}
	}
}
