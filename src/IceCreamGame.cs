/*
 * Runs a shape quiz. Each round speaks the name of a random shape; a tap on the matching shape
 * drops a random ice cream onto that shape's cone, while wrong taps cost lives. The shape, speech
 * clip, spawn point and cone arrays share the same index. putQ starts a round and schedules
 * StartGame to open input. A correct tap's ice cream tween calls tweenDone, which updates the
 * progress bar and, after a one-second coroutine, starts the next round or wins with die(1).
 */
using System;
using System.Collections;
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
using Random = UnityEngine.Random;

public class IceCreamGame : MainGameScript{
    public int                    toAsk = 5;
    public AudioClip              bgSound;
    public AudioClip              goodFxSound;
    public AudioClip              badFxSound;
    public AudioClip[]            speechFX;
    public LifeHUD                lifeHUD;
    public GameObject             relistenButton;
    public ParticleSystemCleaner  goodEffectPrefab;
    public Transform              greenBar;
    public int                    asked;
    /// <summary>
    /// Ice cream prefabs, one of which is picked at random for each correct answer.
    /// </summary>
    public TweenCallbackHelper[]  iceCream;
    public GameObject[]           cones;
    public Transform[]            spawnPoints;
    public GameObject[]           shapes;

    private bool                  canClick;
    private Randomizer            qRandom;
    private Randomizer            iceRandom;
    private int                   currentQ;
    private List<GameObject>      alreadyClicked;
    private SoundManager          sManager;
    private SoundClip             goodFXClip;
    private SoundClip             badFXClip;
    private SoundClip[]           speechFXClip;
    private SoundClip             bgClip;
    private AudibleSound          reListenSound;

    void Start(){
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip   = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip            = sManager.addSound(goodFxSound, "SFX");
        badFXClip             = sManager.addSound(badFxSound, "SFX");

        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++){
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.Play(bgClip).loop = true;

        this.showProgress();
        foreach (var cone in this.cones){
            cone.SetActive(false);
        }

        foreach (var obj in shapes){
            obj.AddComponent<MouseEventSystem>().MouseEvent += answerClick;
        }

        // Randomizer for the question index; putQ refills it once it has no numbers left.
        this.qRandom    = new Randomizer(0, 2);
        this.iceRandom  = new Randomizer(this.iceCream);
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        this.putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            if (reListenSound != null){
                if (!reListenSound.isPlaying){
                    reListenSound.Play();
                }
            } else{
                reListenSound = sManager.Play(this.speechFXClip[this.currentQ]);
            }
        }
    }

    private void showProgress(){
        // Bar width is the fraction of rounds started, so asked 2 of toAsk 5 gives 0.4. It is 0 at
        // start and is refreshed after each correct answer, by which time asked already includes
        // that round.
        this.greenBar.localScale = new Vector3((float) this.asked / this.toAsk, 1f, 1f);
    }

    private void answerClick(GameObject target, MouseEventType type){
        // Shapes already tapped wrongly this round are ignored, so each one costs a life only
        // once.
        if (type == MouseEventType.MouseDown && canClick && !alreadyClicked.Contains(target)){
            // Matched by name, so the shape objects need distinct names.
            if (target.name == shapes[currentQ].name){
                Debug.Log("good click");
                sManager.Play(goodFXClip);
                // Input stays closed until the ice cream lands and the next round opens it again.
                this.canClick = false;
                var go = Instantiate(iceCream[iceRandom.getRandom(true)], spawnPoints[currentQ].position, new Quaternion());
                go.TweenEventTarget += tweenDone;
                cones[currentQ].SetActive(true);
            } else{
                Debug.Log("bad click!");
                sManager.Play(badFXClip);
                this.alreadyClicked.Add(target);
                if (lifeHUD.decreaseLifes() == 0){
                    Debug.Log("END GAME BAD");
                    canClick = false;
                    die(0);
                }
            }
        }
    }

    private void tweenDone(TweenCallbackHelper argument){
        this.showProgress();
        Instantiate(goodEffectPrefab, spawnPoints[currentQ].position, Quaternion.identity);
        // Leaves the filled cone on screen for a second before it is cleared.
        StartCoroutine(resetCornet(argument, 1.0f));
    }

    private IEnumerator resetCornet(TweenCallbackHelper argument, float delay){
        yield return new WaitForSeconds(delay);
        Destroy(argument.gameObject);
        // currentQ still holds this round's index, because putQ only runs after this line.
        cones[currentQ].SetActive(false);
        if (asked < toAsk){
            putQ();
        } else{
            Debug.Log("end game good!");
            die(1);
        }
    }

    private void putQ(){
        this.alreadyClicked = new List<GameObject>();
        // Refills the pool once every question index has been used.
        if (!qRandom.randomRule.hasNumbersLeft()){
            qRandom.randomRule.Reset();
        }

        currentQ = qRandom.getRandom();
        Debug.Log(shapes[currentQ].name);
        reListenSound = sManager.Play(this.speechFXClip[currentQ]);
        // Input opens half a second before the spoken name ends, and asked counts the round at
        // that moment.
        Invoke("StartGame", reListenSound.Length - 0.5f);
    }

    void StartGame(){
        canClick = true;
        asked++;
    }

}
