/*
 * Runs a true-or-false quiz in which each question is a sprite child with a spoken clip at the
 * same index. putQ draws a question, plays its clip and schedules StartGame to open input just
 * before the clip ends. A right answer spawns an effect whose completion event calls effectDone,
 * which asks the next question or ends the game. Only the first wrong answer per question costs a
 * life.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class SimpleTrueOrFalseGame : MainGameScript{
    //SoundClips
    public AudioClip bgSound, goodFxSound, badFxSound;
    public AudioClip[] speechFX;
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip bgClip;
    private AudibleSound reListenSound;
    
    public LifeHUD lifeHUD;
    public GameObject relistenButton;
    public int toAsk = 10;
    public int asked;
    public ObjectSequence questionSprite;
    public bool canClick;
    private Randomizer qRandom;
    /// <summary>
    /// Limits each question to one lost life, and StartGame re-arms it.
    /// </summary>
    private bool canClickBad;
    public GameObject trueButton;
    public GameObject falseButton;
    public ParticleSystemCleaner goodEffectPrefab;
    private int currentQuestionIndex;

    private void Start(){
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++){
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.Play(bgClip).loop = true;
        
        trueButton.AddComponent<MouseEventSystem>().MouseEvent += answerButtonClick;
        falseButton.AddComponent<MouseEventSystem>().MouseEvent += answerButtonClick;
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        // Each drawn index picks both the shown child and the speech clip, so speechFX must follow
        // the children's order.
        qRandom = new Randomizer(questionSprite.children);

        putQ();
    }

    void RelistenButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseClick){
            if (canClick){
                if (reListenSound != null){
                    if (!reListenSound.isPlaying){
                        reListenSound.Play();
                    }
                }
                else{
                    reListenSound = sManager.Play(speechFXClip[currentQuestionIndex]);
                }
            }
        }
    }

    private void answerButtonClick(GameObject target, MouseEventType type){
        if (canClick){
            if (type == MouseEventType.MouseClick){
                // Right when the shown child's name begins with the clicked button's name, for
                // example a child named True_4 matches a button named True.
                if (questionSprite.CurrentChild.name.StartsWith(target.name)){
                    Debug.Log("good click");
                    sManager.Play(goodFXClip);
                    ParticleSystemCleaner cleaner = Instantiate(goodEffectPrefab);
                    // The next question comes from effectDone once the effect reports it is done,
                    // not from this click.
                    cleaner.ParticleSystemDone += effectDone; 
                    canClick = false;
                }
                else{
                    if (canClickBad){
                        canClickBad = false;
                        Debug.Log("bad click!");
                        sManager.Play(badFXClip);
                    
                        int currentLife = lifeHUD.decreaseLifes();
                        if (currentLife == 0){
                            Debug.Log("END GAME BAD");
                            canClick = false;
                            die(0);
                        }
                    }

                }
            }
        }
    }

    private void effectDone(ParticleSystemEvent target){
        if (asked >= toAsk){
            Debug.Log("end game good!");
            die(1);
        }
        else{
            putQ();
        }
    }

    private void putQ(){
        currentQuestionIndex = qRandom.getRandom();
        questionSprite.setCurrentChildIndex(currentQuestionIndex);
        reListenSound = sManager.Play(speechFXClip[currentQuestionIndex]);
        Debug.Log(questionSprite.CurrentChild.name);
        // Opens input 0.7 s before the prompt ends, so a 3 s clip unlocks answers at 2.3 s.
        Invoke(nameof(StartGame), reListenSound.Length - 0.7f);
    }

    private void StartGame(){
        canClick = true;
        canClickBad = true;
        // asked counts opened questions, so with toAsk 10 the tenth right answer ends the game in
        // effectDone.
        asked++;
    }
}
