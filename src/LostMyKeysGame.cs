/*
 * Runs a find-the-key game in which each round picks a question at random, moves the camera to its
 * cameraPosition, plays its voice clip and pops its answer keys in. Clicking the good key shrinks
 * the answers and starts the next round until toAsk rounds are done. Each wrong key costs one
 * life, counted once per key per round. canClick gates key and replay clicks, and currentQIndex
 * selects both the question and its voice clip, so speechFX must match questions by index.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class LostMyKeysGame : MainGameScript
{
	public ParticleSystemCleaner effectPrefab;
	
	public int toAsk = 5;
	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;
	
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	/// <summary>
	/// Holds one voice clip per speechFX entry, looked up by question index.
	/// </summary>
	private SoundClip[] speechFXClip;
	private SoundClip bgClip;
	private AudibleSound reListenSound;
	
	public LifeHUD lifeHUD;
	public GameObject relistenButton;
	
	/// <summary>
	/// Counted up in putQ, so the game ends on the toAsk-th good answer: with toAsk 5, the fifth
	/// putQ sets it to 5 and the next good click calls die(1).
	/// </summary>
	public int asked;

	public TimeCalculator cameraSpeed = new TimeCalculator(15, 1);

	public bool canClick;

	public KeyQuestion[] questions;
	public GameObject[] allKeys;
	public Randomizer questionRandom;
	
	public Transform mainCamera;

	/// <summary>
	/// Holds the wrong keys already clicked this round, and putQ replaces the list.
	/// </summary>
	private List<GameObject> badClicks;
	private int currentQIndex = -1;
	
	public KeyQuestion currentQuestion
	{
		get
		{
			if (currentQIndex == -1) return null;
			return questions[currentQIndex];
		}
	}

	private void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		bgClip = sManager.addSound(bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound(goodFxSound, "SFX");
		badFXClip = sManager.addSound(badFxSound, "SFX");
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i < speechFX.Length; i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
		}

		sManager.Play(bgClip).loop = true;
		
		foreach (GameObject key in allKeys)
		{
			key.AddComponent<MouseEventSystem>().MouseEvent += doKeyClick;
		}
		
		questionRandom = new Randomizer(questions, false);
		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
		putQ();
	}

	private void RelistenButtonClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.Clicked)
		{
			if (canClick)
			{
				// Replays the last voice clip only once it has stopped, so a replay still playing
				// is not restarted.
				if (reListenSound != null)
				{
					if (!reListenSound.isPlaying)
					{
						reListenSound.Play();
					}
				}
				else
				{
					reListenSound = sManager.Play(speechFXClip[currentQIndex]);
				}
			}


		}
	}

	private void doKeyClick(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.Clicked)
		{
			if (canClick)
			{
				if (target == currentQuestion.goodAnswer)
				{
					canClick = false;
					Debug.Log("Good click");
					sManager.Play(goodFXClip);
					StartCoroutine(doKeyCleanup(target));
				}
				else
				{
					// A repeated click on the same wrong key costs no further life.
					if (!badClicks.Contains(target))
					{
						badClicks.Add(target);
						Debug.Log("Bad click");
						sManager.Play(badFXClip);
						if (lifeHUD.decreaseLifes() == 0)
						{
							Debug.Log("END GAME BAD");
							canClick = false;
							die(0);
						}
					}
					
				}

			}
		}
	}

	private IEnumerator doKeyCleanup(GameObject target)
	{
		target.GetComponent<SpriteRenderer>().color = Color.white;
		Instantiate(effectPrefab,target.transform.position, effectPrefab.transform.rotation);
		yield return new WaitForSeconds(1);
		target.GetComponent<SpriteRenderer>().color = new Color(0.294117647f, 0.294117647f, 0.294117647f, 1);
		
		List<GameObject> allAnswers = new List<GameObject>();
		allAnswers.AddRange(currentQuestion.badAnswers);
		allAnswers.Add(currentQuestion.goodAnswer);
		
		foreach (GameObject answer in allAnswers)
		{
			answer.transform.DOScale(new Vector3(0, 0, 1), 1).SetEase(Ease.OutBounce);
		}

		yield return new WaitForSeconds(1);

		if (asked < toAsk)
		{
			putQ();
		}
		else
		{
			Debug.Log("end game good");
			die(1);
		}
	}

	private void putQ()
	{
		badClicks = new List<GameObject>();
		foreach (GameObject key in allKeys)
		{
			// Every key starts at scale 0, and cameraMoveDone scales up only the current
			// question's answers.
			key.transform.localScale = new Vector3(0, 0, 1);
		}

		currentQIndex = questionRandom.getRandom(false);
		Debug.Log(currentQuestion.tag);
		// The move time comes from cameraSpeed using the two positions, and the voice and keys
		// wait for the camera to arrive.
		mainCamera.DOMove(currentQuestion.cameraPosition.position, cameraSpeed.calcTime(mainCamera.position, currentQuestion.cameraPosition.position)).OnComplete(cameraMoveDone).SetEase(Ease.Linear);

		asked++;
	}

	private void cameraMoveDone()
	{
		// Stops the previous round's voice so two clips do not overlap.
		if (reListenSound != null)
		{
			if (reListenSound.isPlaying)
				reListenSound.Stop();
		}
		reListenSound = sManager.Play(speechFXClip[currentQIndex]);

		List<GameObject> allAnswers = new List<GameObject>();
		allAnswers.AddRange(currentQuestion.badAnswers);
		allAnswers.Add(currentQuestion.goodAnswer);
		
		foreach (GameObject answer in allAnswers)
		{
			// Each answer's completion calls keyBounceDone, so the first one to finish enables
			// clicks.
			answer.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBounce).OnComplete(keyBounceDone);
		}
	}

	private void keyBounceDone()
	{
		canClick = true;
	}
}
