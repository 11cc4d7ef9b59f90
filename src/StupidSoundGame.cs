/*
 * Runs a listen-and-find game in which a chosen animal's sound plays and the player must click an
 * animal showing the same picture. Start registers the clips, puts big animals and then small ones
 * into allAnimals, gives each animal a random picture and hooks up the click handlers. putQ picks
 * the question and plays its clip, and StartGame opens clicks. A correct click leads through
 * goodEffectDone to the next question or a win. Each wrong click costs a life.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Events;

public class StupidSoundGame : MainGameScript
{
	public int toAsk = 5;

	public AudioClip bgSound;
	
	public AudioClip goodFxSound;
	public AudioClip badFxSound;

	public AudioClip[] bigAnimalsSpeechFX;
	public AudioClip[] smallAnimalsSpeechFX;

	public LifeHUD lifeHUD;

	public GameObject relistenButton;

	public int asked;

	public ParticleSystemCleaner goodEffectPrefab;
	
	public ObjectSequence[] bigAnimals;
	public ObjectSequence[] smallAnimals;

	private System.Collections.Generic.List<ObjectSequence> allAnimals;

	private Randomizer qRandom;

	private bool canClick;

	private int questionIndex;

	private System.Collections.Generic.List<GameObject> alreadyClicked;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

	private SoundClip[] bigAnimalsSpeechFXClip;
	private SoundClip[] smallAnimalsSpeechFXClip;

	private SoundClip bgClip;

	private AudibleSound reListenSound;
	
	void Start ()
	{
		SoundManager.reset ();
		
		sManager = SoundManager.getInstance ();
		
		bgClip = sManager.addSound(bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		
		goodFXClip = sManager.addSound(goodFxSound, "SFX");
		badFXClip = sManager.addSound(badFxSound, "SFX");
		
		bigAnimalsSpeechFXClip = new SoundClip[bigAnimalsSpeechFX.Length];
		for(int i = 0; i < bigAnimalsSpeechFX.Length; i++)
		{
			bigAnimalsSpeechFXClip[i] = sManager.addSound(bigAnimalsSpeechFX[i], "VOICE");
		}
		smallAnimalsSpeechFXClip = new SoundClip[smallAnimalsSpeechFX.Length];
		for(int i = 0; i < smallAnimalsSpeechFX.Length; i++)
		{
			smallAnimalsSpeechFXClip[i] = sManager.addSound(smallAnimalsSpeechFX[i], "VOICE");
		}
		sManager.Play(bgClip).loop = true;

		allAnimals = new System.Collections.Generic.List<ObjectSequence>();
		allAnimals.AddRange(bigAnimals);
		allAnimals.AddRange(smallAnimals);
		qRandom = new Randomizer(allAnimals, false);

		// Every big animal's picture is drawn from the children of the first big animal, so all
		// big animals must share that child layout.
		Randomizer bigAnimalsRandom = new Randomizer(bigAnimals[0].children, false);

		foreach(ObjectSequence bigAnimal in bigAnimals)
		{
			bigAnimal.setCurrentChildIndex(bigAnimalsRandom.getRandom());
			bigAnimal.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += animalClick;
		}
		
		Randomizer smallAnimalsRandom = new Randomizer(smallAnimals[0].children, false);
		
		foreach(ObjectSequence smallAnimal in smallAnimals)
		{
			smallAnimal.setCurrentChildIndex(smallAnimalsRandom.getRandom());
			smallAnimal.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += animalClick;
		}

		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

		putQ();
	}

	void RelistenButtonClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_CLICKED && canClick)
		{
			if(reListenSound != null)
			{
				// Replays only when idle, so repeated presses do not restart a clip that is
				// playing.
				if(!reListenSound.isPlaying)
					reListenSound.Play ();
			}
			else
			{
				// Names "cal", "cow" and "magar" select the big-animal clips, and the picture's
				// child index picks the clip, so the clip arrays must follow child order.
				if(allAnimals[questionIndex].CurrentChild.name == "cal" || allAnimals[questionIndex].CurrentChild.name == "cow" || allAnimals[questionIndex].CurrentChild.name == "magar")
					reListenSound = sManager.Play (bigAnimalsSpeechFXClip[allAnimals[questionIndex].CurrentChildIndex]);
				else
					reListenSound = sManager.Play (smallAnimalsSpeechFXClip[allAnimals[questionIndex].CurrentChildIndex]); 
			}
		}
	}

	void putQ()
	{
		// Cleared for each question, so animals clicked wrongly before can be clicked again.
		alreadyClicked = new System.Collections.Generic.List<GameObject>();
		questionIndex = qRandom.getRandom();
		Debug.Log(allAnimals[questionIndex].CurrentChild.name);
		if(allAnimals[questionIndex].CurrentChild.name == "cal" || allAnimals[questionIndex].CurrentChild.name == "cow" || allAnimals[questionIndex].CurrentChild.name == "magar")
		{
			reListenSound = sManager.Play (bigAnimalsSpeechFXClip[allAnimals[questionIndex].CurrentChildIndex]);
		}
		else
		{
			reListenSound = sManager.Play (smallAnimalsSpeechFXClip[allAnimals[questionIndex].CurrentChildIndex]); 
		}
		// Clicks open one second before the clip ends: a 3.5-second clip enables them after 2.5
		// seconds, and a clip of one second or less does so at once.
		if(reListenSound.Length > 1f)
			Invoke("StartGame", reListenSound.Length-1f);
		else
			StartGame ();
	}

	void StartGame()
	{
		asked++;
		canClick = true;
	}
	
	void animalClick(ObjectSequence target, MouseEventType type)
	{
		if(type == MouseEventType.MOUSE_CLICKED && canClick && !alreadyClicked.Contains(target.gameObject))
		{
			// The match is by picture name, so any animal showing the question's picture counts as
			// correct.
			if(target.CurrentChild.name == allAnimals[questionIndex].CurrentChild.name)
			{
				Debug.Log ("good click!");
				sManager.Play(goodFXClip);
				// Clicking stays off until the next StartGame, so the same answer cannot be
				// counted twice.
				canClick = false;
				Instantiate (goodEffectPrefab, target.transform.position, Quaternion.identity).ParticleSystemDone += goodEffectDone;
				target.CurrentChild.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				Debug.Log ("bad click!");
				sManager.Play(badFXClip);
				// A wrong click leaves clicking enabled, and the listed animal is ignored for the
				// rest of this question.
				alreadyClicked.Add(target.gameObject);
				if(lifeHUD.decreaseLifes() == 0)
				{
					Debug.Log ("END GAME BAD");
					canClick = false;
					die(0);
				}
			}
		}
	}

	void goodEffectDone (ParticleSystemEvent target)
	{
		// asked is raised in StartGame, so with toAsk 5 the game is won right after the fifth
		// correct answer's effect ends.
		if(asked < toAsk)
		{
			putQ();
		}
		else
		{
			Debug.Log("end game good!");
			die(1);
		}
	}
}
