/*
 * Runs a counting quiz. Each round shows either the fruit set or the vegetable set, gives every
 * shown item a random picture and a random number of visible copies, then speaks the name of one
 * item. The player must tap the number button that matches how many copies of that item are
 * showing. putQ sets up the round and schedules StartGame, which opens input and counts the
 * question. numberButtonClick checks the tap against currentCount, and a correct answer's particle
 * effect calls goodEffectDone to start the next round or win; lifeHUD takes lives for wrong taps.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.Events.System_Event;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CounterGame : MainGameScript{
    /// <summary>
    /// Number of rounds, compared with asked, which StartGame increments; with 3, the third correct
    /// answer wins the game.
    /// </summary>
    public int                   toAsk = 3;
    public AudioClip             bgSound;
    public AudioClip             goodFxSound;
    public AudioClip             badFxSound;
    public AudioClip[]           speechFX;
    public LifeHUD               lifeHUD;
    public GameObject            relistenButton;
    public int                   asked;
    public ParticleSystemCleaner goodEffectPrefab;
    public ObjectSequence[]      fruits;
    public ObjectSequence[]      vegetables;
    public ObjectSequence[]      numberButtons;
    public int                   currentCount;
    /// <summary>
    /// Wrong numbers already tapped this round, so each distinct wrong number costs a life only
    /// once per round.
    /// </summary>
    private List<int>            badClicks;
    private ObjectSequence[]     currentItemArray;
    private int                  currentQ   = -1;
    private bool                 canClick;
    /// <summary>
    /// Item index spoken in the previous round, kept so the next round picks a different item.
    /// </summary>
    private int                  lastQIndex;

    private bool isVegetable = true;
    private SoundManager sManager;
    private SoundClip    goodFXClip;
    private SoundClip    badFXClip;
    private SoundClip[]  speechFXClip;
    private SoundClip    bgClip;
    private AudibleSound reListenSound;

    void Start(){
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip   = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip            = sManager.addSound(goodFxSound, "SFX");
        badFXClip             = sManager.addSound(badFxSound, "SFX");
        speechFXClip          = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++){
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.Play(bgClip).loop = true;
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        foreach (var btn in numberButtons){
            btn.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += numberButtonClick;
        }

        this.putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            if (reListenSound != null){
                // Replays only once the clip has finished, so repeated taps do not stack voices.
                if (!reListenSound.isPlaying){
                    reListenSound.Play();
                }
            } else{
                // Same clip lookup as in putQ, with fruit clips placed after every vegetable clip.
                if (isVegetable)
                    reListenSound = sManager.Play(speechFXClip[currentItemArray[currentQ].CurrentChildIndex]);
                else
                    reListenSound = sManager.Play(speechFXClip[currentItemArray[currentQ].CurrentChildIndex + vegetables[0].children.Length]);
            }
        }
    }

    private void numberButtonClick(ObjectSequence target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            // Child indexes are zero-based, so the button at index 2 answers 3.
            var val = (int) target.CurrentChildIndex + 1;
            if (val == currentCount){
                Debug.Log("Good click!");
                sManager.Play(goodFXClip);
                var o  = Instantiate(goodEffectPrefab, currentItemArray[currentQ].transform.position, goodEffectPrefab.transform.rotation);
                o.ParticleSystemDone += goodEffectDone;
                // Input stays closed until the effect finishes and goodEffectDone moves on.
                canClick             =  false;
            } else{
                if (!badClicks.Contains(val)){
                    badClicks.Add(val);
                    Debug.Log("Bad click!");
                    sManager.Play(badFXClip);
                    if (lifeHUD.decreaseLifes() == 0){
                        Debug.Log("END GAME BAD");
                        canClick = false;
                        die(0);
                    }
                }
            }
        }
    }

    private void goodEffectDone(ParticleSystemEvent target){
        if (asked < toAsk){
            putQ();
        } else{
            Debug.Log("end game good!");
            die(1);
        }
    }

    private void putQ(){
        this.badClicks = new List<int>();

        ObjectSequence[] wrongItemArray;
        var              randomizer = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 3);
        // An even chance of fruits or vegetables; the other set is hidden for this round.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f){
            this.currentItemArray = this.fruits;
            wrongItemArray        = this.vegetables;
            this.isVegetable      = false;
        } else{
            this.currentItemArray = this.vegetables;
            wrongItemArray        = this.fruits;
            this.isVegetable      = true;
        }

        var indexRandom    = new Randomizer(this.currentItemArray[0].children);
        var itemRandomizer = new Randomizer(this.currentItemArray);


        // The loop runs over the hidden array's length but also indexes the shown one, so fruits
        // and vegetables must hold the same number of items. Each shown item gets a random picture
        // and a random copy count.
        for (var i = 0; i < wrongItemArray.Length; i++){
            wrongItemArray[i].gameObject.SetActive(false);
            this.currentItemArray[i].gameObject.SetActive(true);
            this.currentItemArray[i].setCurrentChildIndex(indexRandom.getRandom());
            setCount(this.currentItemArray[i], randomizer.getRandom());
        }

        // Redraws until the index differs from the previous round's, so at least two items are
        // needed or this loop never ends.
        do{
            this.currentQ = itemRandomizer.getRandom();
        } while (this.currentQ == this.lastQIndex);

        this.lastQIndex = this.currentQ;

        // Voice clips list every vegetable picture first and then the fruit pictures, so a fruit's
        // clip is offset by the vegetable picture count. For example, with 4 vegetable pictures,
        // fruit picture 1 uses clip 5.
        if (this.isVegetable)
            reListenSound = sManager.Play(this.speechFXClip[this.currentItemArray[this.currentQ].CurrentChildIndex]);
        else
            reListenSound = sManager.Play(this.speechFXClip[this.currentItemArray[this.currentQ].CurrentChildIndex + this.vegetables[0].children.Length]);

        // The answer is counted from what is actually active, so it matches what the player sees.
        this.currentCount = getCount(this.currentItemArray[this.currentQ]);
        Debug.Log(this.currentItemArray[this.currentQ].CurrentChild.name);
        // Input opens half a second before the spoken name ends.
        Invoke("StartGame", reListenSound.Length - 0.5f);
    }

    void StartGame(){
        canClick = true;
        asked++;
    }

    private int getCount(ObjectSequence item){
        var val = 0;
        // Only direct children that are active themselves are counted.
        foreach (Transform child in item.CurrentChild.transform){
            if (child.gameObject.activeSelf){
                val++;
            }
        }

        return val;
    }

    private void setCount(ObjectSequence item, int count){
        // Every copy is hidden first, so the previous round's count does not carry over.
        foreach (Transform child in item.CurrentChild.transform){
            child.gameObject.SetActive(false);
        }

        var randomizer = new Randomizer(0, 2);
        // Each pass switches on children chosen through the randomizer, and getCount later reads
        // back what ended up active.
        for (var j = 0; j < count; j++){
            item.CurrentChild.transform.GetChild(randomizer.getRandom()).gameObject.SetActive(true);
            item.CurrentChild.transform.GetChild(randomizer.randomRule.getLastBlock()).gameObject.SetActive(true);
        }
    }
}
