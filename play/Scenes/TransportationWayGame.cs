/*
 * Builds the transportation scene. The vehicles, good and bad arrays are parallel, so index q ties
 * together one question, its answer clips and its pictures. The question card and both answer
 * cards get their ObjectSequence only after their children are made.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The question card on top ("how does a plane travel?"), and two answer cards below it
	/// (CardLeft, CardRight); each answer card holds two faces per question, the good way and a bad way.
	/// </summary>
	public static void TransportationWayGame()
	{
		string[] vehicles = { "plane", "boat", "car", "train", "bicycle", "submarine", "helicopter", "tram", "ship", "rocket", "bus", "balloon" };
		string[] good = { "air", "water", "road", "rails", "road", "underwater", "air", "rails", "water", "space", "road", "air" };
		string[] bad = { "road", "air", "rails", "water", "water", "air", "rails", "air", "road", "water", "air", "underwater" };
		int n = vehicles.Length;
		var game = Make("Game").AddComponent<TransportationWayGame>();
		game.toAsk = 5;
		game.bgSound = Clip("Music", 60);
		game.goodFxSound = Clip("Good");
		game.badFxSound = Clip("Bad");
		game.speechFX = new AudioClip[n];
		game.speechGoodAnswersFX = new AudioClip[n];
		game.speechBadAnswersFX = new AudioClip[n];
		var questions = Picture("QuestionCard", new Vector3(0, 2), null, 4, 2.5f);
		for (int q = 0; q < n; q++)
		{
			game.speechFX[q] = Clip("HowDoesA " + vehicles[q] + " travel", 2);
			game.speechGoodAnswersFX[q] = Clip("By " + good[q], 1.5f);
			game.speechBadAnswersFX[q] = Clip("By " + bad[q], 1.5f);
			// The question card's child q shows vehicle q.
			Picture("how does a " + vehicles[q] + " travel", new Vector3(0, 2), questions.transform, 3.8f, 2.3f);
		}
		game.questionCard = questions.AddComponent<ObjectSequence>();
		game.card = new ObjectSequence[2];
		for (int c = 0; c < 2; c++)
		{
			var at = new Vector3(c == 0 ? -3 : 3, -2);
			var card = Picture(c == 0 ? "CardLeft" : "CardRight", at, null, 3, 3);
			for (int q = 0; q < n; q++)
			{
				// Each card gets 2n children: child 2q is the good face and child 2q+1 the bad
				// face of question q. For example, q = 1 gives child 2 "boat good water" and child
				// 3 "boat bad air".
				Picture(vehicles[q] + " good " + good[q], at, card.transform, 2.8f, 2.8f);
				Picture(vehicles[q] + " bad " + bad[q], at, card.transform, 2.8f, 2.8f);
			}
			// Both cards hold the same faces, so either one can show the good or the bad answer.
			game.card[c] = card.AddComponent<ObjectSequence>();
		}
		game.lifeHUD = Lives(new Vector3(-7, 4));
		game.relistenButton = Picture("Relisten", new Vector3(7, 4));
		game.goodEffectPrefab = Effect("Stars");
	}
}
