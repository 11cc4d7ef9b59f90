/*
 * Runs an egg-catching round. putQ makes a random chicken shake, and StartEggFalling then drops an
 * egg and enables clicks. Clicking a chicken slides the basket under it. A caught egg scores and,
 * after its particle effect, leads to the next egg or the end. An egg that hits the floor costs a
 * life. asked, score and currentEgg are shared by these callbacks, and the game ends with die(1)
 * or die(0).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;

public class EggCatcher : MainGameScript
{
	/// <summary>
	/// Used as the tween duration in seconds, so larger values make eggs fall more slowly.
	/// </summary>
	public float eggFallingSpeed = 5f;

	public float chickensShakeDuration = 1.07f;

	public AudioClip bgSound;
	
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip chickenFxSound;
	
	public LifeHUD lifeHUD;

	public ParticleSystemCleaner goodEffectPrefab;
	
	public GameObject floor;
	public GameObject basket;
	public GameObject eggPrefab;
	
	public GameObject[] chickens;

	public int score;

	/// <summary>
	/// Number of eggs per game; winning needs toAsk/2 catches with integer division, so 10 needs 5
	/// and 9 needs 4.
	/// </summary>
	public int toAsk = 10;

	public bool canClick;
	
	private Randomizer rndChicken;
	private Randomizer rndEggLayingChicken;
	private GameObject currentEgg;
	private int asked;

	private int currentEggLayingChickenIndex;

	private TimeCalculator timeCalc = new TimeCalculator(1, 0.1f);

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip chickenFXClip;

	private SoundClip bgClip;

	private AudibleSound chickenSound;

	void Start()
	{
		SoundManager.reset ();
		
		sManager = SoundManager.getInstance ();
		
		bgClip = sManager.addSound(bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		
		goodFXClip = sManager.addSound(goodFxSound, "SFX");
		badFXClip = sManager.addSound(badFxSound, "SFX");
		chickenFXClip = sManager.addSound (chickenFxSound, "SFX");

		sManager.Play(bgClip).loop = true;
		
		// Results are shifted down by one before use as indices, so rndChicken selects child 0 or
		// 1.
		rndChicken = new Randomizer (1, 2, false);
		rndEggLayingChicken = new Randomizer (1, chickens.Length, false);
		
		floor.GetOrAddComponent<ColliderEventSystem> ().TriggerEntered += FloorEntered;
		basket.GetOrAddComponent<ColliderEventSystem> ().TriggerEntered += BasketEntered;
		
		foreach(GameObject chicken in chickens)
		{
			chicken.GetOrAddComponent<MouseEventSystem>().MouseEvent += ChickenClicked;
			// Refills the pool when it runs out, so every chicken still gets a look when there are
			// more chickens than values.
			if(!rndChicken.randomRule.hasNumbersLeft())
				rndChicken.randomRule.Reset();
			chicken.GetComponent<ObjectSequence>().setCurrentChildIndex(rndChicken.getRandom() - 1);
		}

		Invoke ("putQ", 0.1f);
	}

	void FloorEntered (ColliderEventSystem eventTarget, Collider2D other)
	{
		if(other.name.Contains("egg"))
		{
			// Renaming removes "egg" from the name, so neither trigger handler reacts to this egg
			// again.
			other.name = "toDestroy";
			
			GameObject tempEgg = other.gameObject;

			tempEgg.transform.DOKill ();
			// The broken egg stays in the scene with its collider off until putQ destroys it as
			// currentEgg.
			tempEgg.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
			tempEgg.GetComponent<CircleCollider2D>().enabled = false;
			
			Debug.Log ("BAD FALL, EGG DESTROYED");

			sManager.Play(badFXClip);
			// Losing the last life ends the game at once, before the asked count is checked.
			if(lifeHUD.decreaseLifes() == 0)
			{
				Debug.Log ("END GAME BAD");
				canClick = false;
				die(0);
			}
			else if (asked >= toAsk)
			{
				canClick = false;
				if(score >= toAsk/2)
				{
					Debug.Log ("END GAME GOOD");
					die(1); //end game good
				}
				else
				{
					Debug.Log ("END GAME BAD");
					die(0);
				}
			}
			else
			{
				// After a miss the next egg comes two seconds later instead of waiting for a
				// particle effect.
				Invoke ("putQ", 2f);
			}
		}
		
	}

	void ChickenClicked (GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.MOUSE_CLICKED && canClick)
		{
			// Kills the running basket tween so a new click redirects it from where it is instead
			// of stacking moves.
			basket.transform.DOKill();
			Vector3 targetPosition = new Vector3(target.transform.position.x, basket.transform.position.y, basket.transform.position.z);
			// Duration depends on the distance to travel, and only x changes.
			float t = timeCalc.calcTime(basket.transform.position, targetPosition);
			basket.transform.DOMoveX (targetPosition.x, t).SetEase (Ease.Linear);
		}
	}

	void BasketEntered (ColliderEventSystem eventTarget, Collider2D other)
	{
		if(other.name.Contains("egg"))
		{
			other.name = "toDestroy";
			other.transform.DOKill (false);
			Destroy (other.gameObject);
			Debug.Log ("GOOD FALL, EGG SAFE");
			sManager.Play(goodFXClip);
			score++;

			// The next egg or the end of the game waits for this effect's ParticleSystemDone,
			// handled in GoodEffectDone.
			Instantiate (goodEffectPrefab, basket.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
		}
	}

	void GoodEffectDone (ParticleSystemEvent target)
	{
		if(asked >= toAsk)
		{
			canClick = false;
			if(score >= toAsk/2)
			{
				Debug.Log ("END GAME GOOD");
				die(1); //end game good
			}
			else
			{
				Debug.Log ("END GAME BAD");
				die(0);
			}
		}
		else
		{
			putQ();
		}
	}

	void putQ()
	{
		// asked counts eggs started, so it already includes the current egg when the handlers
		// compare it with toAsk.
		asked++;

		if(currentEgg != null)
		{
			Destroy(currentEgg);
		}

		if(!rndEggLayingChicken.randomRule.hasNumbersLeft())
			rndEggLayingChicken.randomRule.Reset();

		currentEggLayingChickenIndex = rndEggLayingChicken.getRandom() - 1;
		Debug.Log ("Egg laying chicken index: " + currentEggLayingChickenIndex);
		// The chicken sound is created once and replayed afterwards; StopChickenSound cuts it 2.1
		// seconds later.
		if(chickenSound == null)
			chickenSound = sManager.Play(chickenFXClip);
		else
			chickenSound.Play();
		
		Invoke ("StopChickenSound", 2.1f);
		chickens[currentEggLayingChickenIndex].GetComponent<ObjectSequence>().CurrentChild.GetComponent<Animator>().Play("move_gaina");
		Invoke ("StartEggFalling", chickensShakeDuration);
	}

	void StartEggFalling()
	{
		currentEgg = Instantiate (eggPrefab, chickens [currentEggLayingChickenIndex].transform.position, Quaternion.identity);
		// Moves to y = -6 over eggFallingSpeed seconds with a linear ease; the floor or basket
		// trigger stops it.
		currentEgg.transform.DOMoveY (-6, eggFallingSpeed).SetEase (Ease.Linear);
		canClick = true;
	}

	void StopChickenSound()
	{
		if(chickenSound != null)
			chickenSound.Stop();
	}
}
