/*
 * A click game in which wheels fall from spawn points and the player must click wheels of the
 * announced size, big or small. Start registers the sounds and randomizers and then calls putQ.
 * putQ picks the target size, plays its voice prompt and starts spawning wheels on a timer.
 * addWheel creates each falling wheel. doClick counts good clicks, re-rolls the target at the
 * halfway point and ends the game after toClick good clicks; a bad click costs a life instead.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;
using static EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using EduUtils.Sound;

public class WheelClickerGame : MainGameScript {
	public int toClick = 15;
	public float yTarget = -7.89f;
	public float wheelInterval = 2f;
	public float wheelFallSpeed = 1f;

	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;

	public GameObject relistenButton;

	public LifeHUD lifeHUD;

	public int clicked;
	public GameObject goodEffectPrefab;

	public ObjectSequence bigWheelPrefab;
	public ObjectSequence smallWheelPrefab;

	public Transform[] spawnPoints;

	private int wheelIndex;

	private Randomizer wheelSpawnRandom;
	private Randomizer wheelTypeRandom;
	private Randomizer rndWheelSize;
	private bool bigIsGood;

	//AUDIO
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip[] speechFXClip;
	private SoundClip bgClip;
	private AudibleSound wheelToFindSound;


	// Use this for initialization
	void Start () 
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		bgClip = sManager.addSound(bgSound, "BACKGROUND");
		bgClip.RelativeVolume = .126f;

		goodFXClip = sManager.addSound(goodFxSound, "SFX");
		badFXClip = sManager.addSound(badFxSound, "SFX");

		speechFXClip = new SoundClip[speechFX.Length];
		for(int i = 0; i < speechFX.Length; i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
		}
		sManager.Play(bgClip).loop = true;

		rndWheelSize = new Randomizer(1, 2, false);//randomizes if big or small
		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        wheelTypeRandom = new Randomizer(bigWheelPrefab.children, false);

        // One child index is chosen once here, and every wheel in the game then shows that same
        // visual.
        wheelIndex = wheelTypeRandom.getRandom(false);

        wheelSpawnRandom = Randomizer.CreateRandomizer<SemiRandom>(spawnPoints);

		putQ();

	}

	void putQ()
	{
		// bigIsGood is true only when the draw minus 1 is below 1. For example, a draw of 1 gives
		// 0 < 1, so the target is big wheels.
		bigIsGood = rndWheelSize.getRandom() - 1 < 1;
		addWheel();
		// One wheel is spawned at once, then another every wheelInterval seconds until
		// CancelInvoke stops it. The prompts use speechFX[0] for big wheels and speechFX[1] for
		// small ones, so at least two speech clips are needed.
		InvokeRepeating("addWheel", wheelInterval, wheelInterval);
		if(bigIsGood)
		{
			wheelToFindSound = sManager.Play(speechFXClip[0]);
			Debug.Log("Big wheels");
		}
		else
		{
			wheelToFindSound = sManager.Play(speechFXClip[1]);
			Debug.Log("Small wheels");
		}
	}

	void RelistenButtonClicked(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.OUT)
		{
			// The prompt is replayed only when it is not already playing, so repeated clicks do
			// not stack it.
			if(wheelToFindSound != null)
			{
				if(!wheelToFindSound.isPlaying)
				{
					wheelToFindSound.Play();
				}
			}
			else
			{
				if(bigIsGood)
				{
					wheelToFindSound = sManager.Play(speechFXClip[0]);
					Debug.Log("Big wheels");
				}
				else
				{
					wheelToFindSound = sManager.Play(speechFXClip[1]);
					Debug.Log("Small wheels");
				}
			}
		}
	}

	void addWheel()
	{
		ObjectSequence prefabToInstantiate;
		
		if(bigIsGood)
		{
			// The target size appears with a 60% chance, and the other size with 40%.
			if(UnityEngine.Random.Range(0f, 1f) < .6f)
			{
				prefabToInstantiate = bigWheelPrefab;
			}
			else
			{
				prefabToInstantiate = smallWheelPrefab;
			}
		}
		else
		{
			if(UnityEngine.Random.Range(0f, 1f) < .6f)
			{
				prefabToInstantiate = smallWheelPrefab;
			}
			else
			{
				prefabToInstantiate = bigWheelPrefab;
			}
		}
		ObjectSequence wheel = Instantiate(prefabToInstantiate);

		wheel.transform.position = spawnPoints[wheelSpawnRandom.getRandom(false)].position;

		Vector3 tgtPos = wheel.transform.position;
		tgtPos.y = yTarget;

		// The wheel falls straight down to yTarget in wheelFallSpeed seconds and is destroyed on
		// arrival unless it was clicked first.
		wheel.transform.DOMove(tgtPos, wheelFallSpeed, false).SetEase(Ease.Linear).OnComplete(()=>{wheelDone(wheel);});
		wheel.setCurrentChildIndex(wheelIndex);

		wheel.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doClick;
	}

	void doClick(ObjectSequence target, MouseEventType type)
	{
		if(type == MouseEventType.OUT)
		{
			string wheelTypeName = bigIsGood ? "Big":"Small";
			// Good and bad are judged by the instance name, so the wheel prefab names must contain
			// "Big" or "Small".
			if(target.gameObject.name.Contains(wheelTypeName))
			{
				clicked++;
				Debug.Log("Good click");

				sManager.Play(goodFXClip);

				Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
				// Integer division means toClick 15 re-rolls the target at the 7th good click.
				// putQ restarts spawning with a new prompt, while clicked keeps counting up to 15.
				if(clicked == (toClick / 2))
				{
					CancelInvoke("addWheel");
					putQ();
				}
				else if(clicked >= toClick)
				{
					// DOTween.KillAll stops every tween, so wheels still falling freeze in place,
					// and the clicked wheel is not destroyed because of the return.
					DOTween.KillAll();
					CancelInvoke("addWheel");

					Debug.Log("end game good");
					die(1);
					return;
				}
			}
			else
			{
				Debug.Log("Bad click");
				sManager.Play(badFXClip);
				if(lifeHUD.decreaseLifes() == 0)
				{
					Debug.Log("END GAME BAD");
					die(0);
					return;
				}
			}
			// A clicked wheel is removed after both a good and a bad click, as long as the game
			// has not ended.
			Destroy(target.gameObject);

		}

	}

	/// <summary>
	/// A wheel that reaches the bottom is removed with no penalty or score.
	/// </summary>
	void wheelDone(ObjectSequence wheel)
	{
		//destroy wheels that reach the end
		Destroy(wheel.gameObject);
	}

}
