/*
 * Runs a counting game in which seated kids wear shirt numbers and must be stood up in counting
 * order, upward or downward. putQ deals numbers and looks, picks the direction and plays its voice
 * clip; StartGame enables clicks just before the clip ends. kidClick checks each click against
 * currentNumber + step. Three correct clicks play an effect whose end starts the next question or
 * wins, and a wrong click costs a life.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// This script supports screen ratio.
/// </summary>
public class TheaterGame : MainGameScript
{
    [Tooltip("1 chip!"), SerializeField]
    public AudioClip bgSound;

    [Tooltip("2 chip!"), SerializeField]
    public AudioClip goodFxSound;

    [Tooltip("3 chip!"), SerializeField]
    public AudioClip badFxSound;

    public LifeHUD lifeHUD;

    [Tooltip("4 chip!"), SerializeField]
    public AudioClip[] speechFX;

    public GameObject relistenButton;

    public KidBody[] kids;

    /// <summary>
    /// how many times this game should ask a question
    /// </summary>
    public int toAsk = 4;

    // 1 added, -1 removed
    private int step;

    private Randomizer numberRandom;

    private bool canClick;

    /// <summary>
    /// the current number the kids display
    /// </summary>
    private int currentNumber;

    /// <summary>
    /// how many questions were asked
    /// </summary>
    public int asked;

    /// <summary>
    /// went good, it's 3/3 !
    /// </summary>
    private int goodClick;

    public ParticleSystemCleaner goodEffectPrefab;

    private SoundManager sManager;

    private SoundClip goodFXClip;

    private SoundClip badFXClip;

    private SoundClip[] speechFXClip;

    private SoundClip bgClip;

    private AudibleSound reListenSound;

    private void Start()
    {
        //clean sound manager from all the mess that was stacked
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        // Clip 0 is played when counting up and clip 1 when counting down.
        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }
        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < kids.Length; i++)
        {
            kids[i].gameObject.AddComponent<KidMouseEvent>().MouseEvent += kidClick;
        }
        //the relistne button
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        putQ();
    }

    /// <summary>
    /// Replays the current prompt while clicking is allowed, unless it is already playing.
    /// </summary>
    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                {
                    reListenSound.Play();
                }
            }
            else
            {
                reListenSound = sManager.Play(speechFXClip[step == 1 ? 0 : 1]);
            }
        }
    }

    /// <summary>
    /// Only seated kids react, so a correct kid cannot count twice, while a wrong kid can be tried
    /// again after sitting back down.
    /// </summary>
    private void kidClick(KidBody target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (!target.isStanding)
            {
                target.Stand();
                target.doHappyFace();
                // Example counting down: currentNumber starts at 3, so the kid wearing 2 is
                // correct, then 1, then 0.
                if (currentNumber + step == target.NumberOnShirt)
                {
                    currentNumber += step;
                    Debug.Log("good click");
                    sManager.Play(goodFXClip);
                    goodClick++;
                    if (goodClick == 3)
                    {
                        canClick = false;
                        Debug.Log("good answer!");
                        Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity).ParticleSystemDone += goodEffectDone;
                    }
                }
                else
                {
                    target.doSadFace();
                    Debug.Log("bad click:" + (currentNumber + step) + " != " + target.NumberOnShirt);
                    sManager.Play(badFXClip);
                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        //END GAME BAD
                        Debug.Log("END GAME BAD");
                        canClick = false;
                        die(0);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// asked grows in StartGame, so with toAsk 4 the effect of the fourth question calls die(1).
    /// </summary>
    private void goodEffectDone(ParticleSystemEvent target)
    {
        //we are done!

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

    /// <summary>
    /// Shirt numbers come from a fresh 0 to 2 randomizer, and Init re-seats each kid with a new
    /// look. The direction is random for the first question and alternates after that.
    /// currentNumber starts one step before the first answer: -1 when counting up, 3 when counting
    /// down.
    /// </summary>
    private void putQ()
    {
        numberRandom = new Randomizer(0, 2);
        foreach (KidBody kid in kids)
        {
            kid.NumberOnShirt = numberRandom.getRandom();
            kid.Init();
        }

        //true - one step added
        if (step == 0)
        {
            step = Random.Range(0f, 1f) <= 0.5f ? 1 : -1;
        }
        else
        {
            step = step == 1 ? -1 : 1;
        }
        currentNumber = step == 1 ? -1 : 3;
        Debug.Log("step:" + step);
        reListenSound = sManager.Play(speechFXClip[step == 1 ? 0 : 1]);
        // Clicks stay disabled until 0.2 seconds before the prompt ends.
        Invoke("StartGame", reListenSound.Length - 0.2f);
    }

    private void StartGame()
    {
        //kids are listening!
        canClick = true;
        goodClick = 0;
        asked++;
    }
}
