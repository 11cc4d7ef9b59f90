using DG.Tweening;
using EduUtils.Common;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The soap bubble ("bula") rises through nine rows of obstacles (each row blocks one of three
	/// lanes) to the upper wall; the camera follows it up, and the dryer at the screen's middle blows
	/// it away from the pointer. The camera carries the side and bottom walls and the lives.
	/// </summary>
	public static void BubbleMover()
	{
		var bg = Picture("Background", new Vector3(0, 40, 1), null, 16, 90);
		var anim = bg.AddComponent<DOTweenAnimation>();
		anim.endValueV3 = new Vector3(0, 20, 0);
		anim.isRelative = true;
		anim.duration = 60;
		anim.easeType = Ease.Linear;

		var bubble = Picture("bula", Vector3.zero, null, 0.8f, 0.8f);
		bubble.AddComponent<Rigidbody2D>().gravityScale = 0.1f;

		var cam = Make("Main Camera", new Vector3(0, 0, -10));
		cam.AddComponent<Camera>();
		cam.AddComponent<EDUCam>();
		cam.AddComponent<CameraController>().bubbleTransform = bubble.transform;
		Picture("LeftWall", new Vector3(-7, 0), cam.transform, 0.4f, 10);
		Picture("RightWall", new Vector3(7, 0), cam.transform, 0.4f, 10);
		Picture("BottomWall", new Vector3(0, -4.8f), cam.transform, 14, 0.4f);

		var dryer = Make("Dryer", Vector3.zero, cam.transform).AddComponent<DryerController>();
		var body = Picture("DryerBody", new Vector3(1.3f, 0), dryer.transform, 1, 0.6f);
		var wind = Picture("DryerWind", new Vector3(0.6f, 0), dryer.transform, 0.6f, 0.6f);
		wind.SetActive(false);
		dryer.bubbleTransform = bubble.transform;
		dryer.bubbleRigidbody = bubble.GetComponent<Rigidbody2D>();
		dryer.dryerObjectTransform = body.transform;
		dryer.dryerEffect = wind;
		dryer.forceToAdd = 6;

		var game = Make("GameManager").AddComponent<BubbleMover>();
		dryer.mainScript = game;
		game.bgSound = Clip("bubble_music", 60);
		game.goodFxSound = Clip("win", 2);
		game.badFxSound = Clip("pop");
		game.fanFxSound = Clip("fan", 3);
		game.lifeHUD = Lives(new Vector3(-6, 4.3f), cam.transform);
		game.goodEffectPrefab = Effect("Sparkles", 1.5f);
		game.badEffectPrefab = Effect("Splash");
		game.bg = bg.transform;
		game.bubble = bubble;
		game.dryerEffect = wind;
		game.upperWall = Picture("UpperWall", new Vector3(0, 79), null, 14, 1);
		game.obstacles = new ObjectSequence[9];
		for (int i = 0; i < 9; i++)
		{
			string row = "Row" + (i + 1);
			var s = game.obstacles[i] = Sequence(row, new Vector3(0, 8 * (i + 1)), null, row + "Left", row + "Middle", row + "Right");
			for (int k = 0; k < 3; k++)
			{
				var block = s.transform.GetChild(k);
				block.position = new Vector3(3 * k - 3, block.position.y);
				block.localScale = new Vector3(2.6f, 0.8f, 1);
			}
		}
	}
}
