/*
 * Builds the theater scene. Each of the three kids gets a Body holding two poses, Standing and
 * Sitting. Each pose holds clothes, number and dots sequences plus a Head with one sad and happy
 * face pair per look. ObjectSequence components go onto Head and Body only after their children
 * exist.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three kids on stage (KidLeft, KidMiddle, KidRight), each showing a number 0..2 on the shirt
	/// (Number0..Number2) and as dots. Standing and sitting each have their own head, number, dots and
	/// clothes sequences; every head look has a sad and a happy face.
	/// </summary>
	public static void TheaterGame()
	{
		string[] looks = { "Red", "Blue", "Green" };
		var game = Make("Game").AddComponent<TheaterGame>();
		game.toAsk = 4;
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = Clips(3, "CountUp", "CountDown");
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.goodEffectPrefab = Effect("Stars");
		game.kids = new KidBody[3];
		string[] names = { "KidLeft", "KidMiddle", "KidRight" };
		for (int k = 0; k < 3; k++)
		{
			// Kids stand at x -4, 0 and 4.
			var at = new Vector3(-4 + 4 * k, -1);
			var go = Picture(names[k], at, null, 2.5f, 4);
			var kid = game.kids[k] = go.AddComponent<KidBody>();
			var body = Make("Body", at, go.transform);
			kid.head = new ObjectSequence[2];
			kid.number = new ObjectSequence[2];
			kid.dots = new ObjectSequence[2];
			kid.bodyAppierences = new ObjectSequence[2];
			kid.headStateUp = new KidHead[looks.Length];
			kid.headStateDown = new KidHead[looks.Length];
			for (int p = 0; p < 2; p++)
			{
				var pose = Make(p == 0 ? "Standing" : "Sitting", at, body.transform);
				// Standing items are raised by 0.5 and sitting items lowered by 0.5.
				var y = at + new Vector3(0, p == 0 ? 0.5f : -0.5f);
				// Clothes follow the order of looks, so clothes index l matches the face built for
				// looks[l].
				kid.bodyAppierences[p] = Sequence("Clothes", y, pose.transform, looks[0] + "Clothes", looks[1] + "Clothes", looks[2] + "Clothes");
				kid.number[p] = Sequence("Number", y, pose.transform, "Number0", "Number1", "Number2");
				// Dots sit one unit below the number.
				kid.dots[p] = Sequence("Dots", y - new Vector3(0, 1), pose.transform, "Dots0", "Dots1", "Dots2");
				var head = Make("Head", y + new Vector3(0, 1.5f), pose.transform);
				for (int l = 0; l < looks.Length; l++)
				{
					var face = Make(looks[l] + "Head", head.transform.position, head.transform).AddComponent<KidHead>();
					face.sadHead = Picture("Sad", face.transform.position, face.transform).GetComponent<SpriteRenderer>();
					face.happyHead = Picture("Happy", face.transform.position, face.transform).GetComponent<SpriteRenderer>();
					(p == 0 ? kid.headStateUp : kid.headStateDown)[l] = face;
				}
				// ObjectSequence's Awake runs ShowCurrentChild over the children that exist at
				// that moment. Adding it after the faces lets it hide all but face 0.
				kid.head[p] = head.AddComponent<ObjectSequence>();
			}
			kid.body = body.AddComponent<ObjectSequence>();
		}
	}
}
