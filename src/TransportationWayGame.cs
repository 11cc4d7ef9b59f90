/*
 * Plays a spoken two-card quiz. putQ picks a question child on questionCard, and StartSpeech plays
 * its voice clip, then pops the cards in one by one, giving each a child derived from the question
 * and speaking its answer for most questions. Clicking a card whose current child name contains
 * "good" plays an effect whose callback asks again until asked reaches toAsk and then reports a
 * win. A wrong card costs at most one life per question. The relisten button replays the speech
 * and brings the same cards back without reassigning them. canClick turns true only when
 * StartSpeech finishes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class TransportationWayGame : MainGameScript
{
    /// <summary>
    /// Number of questions to answer correctly, compared with asked in goodEffectDone.
    /// </summary>
    public int toAsk = 5;
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public AudioClip[] speechFX;
    public AudioClip[] speechGoodAnswersFX;
    public AudioClip[] speechBadAnswersFX;
    public GameObject relistenButton;
    public LifeHUD lifeHUD;
    /// <summary>
    /// Increased when a new question's speech finishes. For example, with toAsk 5, the fifth
    /// correct answer sees asked equal to 5 and ends the game.
    /// </summary>
    public int asked;
    public ParticleSystemCleaner goodEffectPrefab;
    public ObjectSequence questionCard;
    public ObjectSequence[] card;
    public bool canClick;
    /// <summary>
    /// Set by the first wrong click of a question, so later wrong clicks cost no more lives. Only a
    /// new question's speech clears it.
    /// </summary>
    private bool badClicked;
    private Randomizer qRandom;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip[] speechGoodAnswersFXClip;
    private SoundClip[] speechBadAnswersFXClip;
    private SoundClip bgClip;
    /// <summary>
    /// Last question speech played, checked by the relisten button so replays do not overlap.
    /// </summary>
    private AudibleSound reListenSound;
    private AudibleSound reListenGoodAnswerSound;
    private AudibleSound reListenBadAnswerSound;
    int currentQuestionIndex;

    // Start is called before the first frame update
    void Start()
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
            // The speech arrays are indexed by question index, so each needs one clip per
            // questionCard child.
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }
        speechGoodAnswersFXClip = new SoundClip[speechGoodAnswersFX.Length];
        for (int i = 0; i < speechGoodAnswersFX.Length; i++)
        {
            speechGoodAnswersFXClip[i] = sManager.addSound(speechGoodAnswersFX[i], "VOICE");
        }
        speechBadAnswersFXClip = new SoundClip[speechBadAnswersFX.Length];
        for (int i = 0; i < speechBadAnswersFX.Length; i++)
        {
            speechBadAnswersFXClip[i] = sManager.addSound(speechBadAnswersFX[i], "VOICE");
        }
        sManager.Play(bgClip).loop = true;
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        // Values from this randomizer are used directly as questionCard child indices, with no
        // shift.
        qRandom = new Randomizer(questionCard.children);
        putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK_START && canClick)
        {
            // Before any speech has played there is nothing to check, and while speech is playing
            // the click is ignored.
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                {
                    canClick = false;
                    card[0].gameObject.SetActive(false);
                    card[1].gameObject.SetActive(false);
                    StartCoroutine(StartSpeech(true));
                }
            }
            else
            {
                card[0].gameObject.SetActive(false);
                card[1].gameObject.SetActive(false);
                StartCoroutine(StartSpeech(true));
            }
        }
    }

    void putQ()
    {
        card[0].gameObject.SetActive(false);
        card[1].gameObject.SetActive(false);
        currentQuestionIndex = qRandom.getRandom();
        questionCard.setCurrentChildIndex(currentQuestionIndex);
        StartCoroutine(StartSpeech());
    }

    IEnumerator StartSpeech(bool isRelisten = false)
    {
        reListenSound = sManager.Play(speechFXClip[currentQuestionIndex]);
        // The cards appear only after the whole question clip has played.
        yield return new WaitForSeconds(reListenSound.Length);

        // A fresh randomizer for every speech decides which card gets which answer.
        Randomizer cardRandom = new Randomizer(card);
        for (int i = 0; i < card.Length; i++)
        {
            if (!isRelisten)
            {
                int r = cardRandom.getRandom();
                // Each question owns a pair of children: the block value times two plus the card's
                // draw. For example, block 3 with draw 1 gives child 7.
                card[i].setCurrentChildIndex(qRandom.randomRule.getLastBlock() * 2 + r);
                // One listener per card: the one from an earlier question is taken off first.
                card[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent -= cardClick;
                card[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += cardClick;
                Debug.Log(card[cardRandom.randomRule.getLastBlock()].name + " is correct");
            }
            // Each card pops from zero to full scale over 0.3 seconds.
            card[i].transform.localScale = Vector3.zero;
            card[i].gameObject.SetActive(true);
            card[i].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);

            if (card[i].CurrentChild.name.Contains("good"))
            {
                // For question indices 6, 9 and 11 no answer is spoken, so the next card appears
                // without waiting.
                if (currentQuestionIndex != 6 && currentQuestionIndex != 9 && currentQuestionIndex != 11)
                {
                    reListenGoodAnswerSound = sManager.Play(speechGoodAnswersFXClip[currentQuestionIndex]);
                    // Waits for the answer clip plus the 0.3-second pop before the next card.
                    yield return new WaitForSeconds(reListenGoodAnswerSound.Length + 0.3f);
                }
            }
            else
            {
                if (currentQuestionIndex != 6 && currentQuestionIndex != 9 && currentQuestionIndex != 11)
                {
                    reListenBadAnswerSound = sManager.Play(speechBadAnswersFXClip[currentQuestionIndex]);
                    yield return new WaitForSeconds(reListenBadAnswerSound.Length + 0.3f);
                }
            }
        }
        canClick = true;
        // A replay does not count as a new question and keeps the earlier wrong-click penalty in
        // place.
        if (!isRelisten)
        {
            badClicked = false;
            asked++;
        }
    }

    private void cardClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK_START && canClick)
        {
            if (target.CurrentChild.name.Contains("good"))
            {
                Debug.Log("good click");
                sManager.Play(goodFXClip);
                // Both cards shrink away, and the next step waits for the particle effect's done
                // event.
                canClick = false;
                card[0].transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.Linear);
                card[1].transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.Linear);
                ParticleSystemCleaner t =
                    Instantiate(goodEffectPrefab, target.transform.position, goodEffectPrefab.transform.rotation);
                t.ParticleSystemDone += goodEffectDone;
            }
            else
            {
                // Only the first wrong click of a question costs a life.
                if (badClicked) return;
                badClicked = true;
                Debug.Log("bad click");
                sManager.Play(badFXClip);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("END GAME BAD");
                    // Blocking clicks stops every card from responding after the loss.
                    canClick = false;
                    //gameEnd & lost
                    die(0);
                }
            }
        }
    }

    private void goodEffectDone(ParticleSystemEvent target)
    {
        if (asked < toAsk)
        {
            putQ();
        }
        else
        {
            Debug.Log("end game good!");
            //gameEnd & won
            die(1);
        }
    }
}
