/*
 * Runs a balloon game. Holding either mouse button inflates the ship by a fixed step each frame,
 * while arrows spawn on a timer from a random side and fly toward the origin. An arrow that hits
 * the ship while it is inflating bursts it, costs a life and resets its size. A hit while the ship
 * is not inflating counts as good and only removes the arrow. Reaching the goTo scale wins with
 * die(1), and losing the last life ends the game with die(0).
 */
using System;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using Random = UnityEngine.Random;

public class ExplodyBaloon : MainGameScript{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public LifeHUD   lifeHUD;
    /// <summary>
    /// Ship scale at start and after each burst. goTo is the winning scale and speed the growth per
    /// held frame; with the defaults, five held frames reach 0.7 and the sixth reaches 0.8, which
    /// wins.
    /// </summary>
    public float     startFrom = 0.2f;
    public float     goTo      = 0.75f;
    public float     speed     = 0.1f;

    public ParticleSystemCleaner explosionEffectPrefab;
    public GameObject            ship;
    public GameObject            shipOutline;
    public float                 arrowSpawnInterval = 2;
    public GameObject            arrowPrefab;
    public Transform[]           leftSpawnPoints;
    public Transform[]           rightSpawnPoints;
    /// <summary>
    /// Seconds an arrow takes to reach the origin, so larger values make arrows slower.
    /// </summary>
    public float                 arrowSpeed = 1;

    private bool             isGameRuning = true;
    private bool             isInflating;
    /// <summary>
    /// Built from leftSpawnPoints but also used to index rightSpawnPoints, so the right array needs
    /// at least as many points as the left.
    /// </summary>
    private Randomizer       spawnRandom;
    private SoundManager     sManager;
    private SoundClip        goodFXClip;
    private SoundClip        badFXClip;
    private SoundClip        bgClip;

    void Start(){
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip   = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip            = sManager.addSound(goodFxSound, "SFX");
        badFXClip             = sManager.addSound(badFxSound, "SFX");

        sManager.Play(bgClip).loop = true;

        this.spawnRandom            = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(this.leftSpawnPoints);
        this.ship.transform.localScale = new Vector3(startFrom, startFrom, 1);
        // Spawns one arrow at once and then one every arrowSpawnInterval seconds.
        this.InvokeRepeating("spawnArrow", 0.0f, this.arrowSpawnInterval);

        this.ship.AddComponent<ColliderEventSystem>().TriggerEntered += shipTriggered;
    }

    private void shipTriggered(ColliderEventSystem eventTarget, Collider2D other){
        if (this.isInflating){
            this.isGameRuning                 = false;
            // Shrinks and hides the ship, and stops spawning until the explosion finishes;
            // ExplosionEffectDone restarts both unless the last life is gone.
            this.ship.transform.localScale = new Vector3(startFrom, startFrom, 1);
            this.ship.SetActive(false);
            Debug.Log("bad hit!");
            sManager.Play(badFXClip);
            this.CancelInvoke();
            var o = Instantiate(explosionEffectPrefab, this.ship.transform.position, Quaternion.identity);
            o.ParticleSystemDone += ExplosionEffectDone;
            if (lifeHUD.decreaseLifes() == 0){
                Debug.Log("END GAME BAD");
                // The game is over, so the explosion does not bring the ship back.
                o.ParticleSystemDone -= ExplosionEffectDone;
                die(0);
                return;
            }
        } else{
            Debug.Log("good hit");
            sManager.Play(goodFXClip);
        }

        // Whatever entered the trigger is destroyed, whether or not the hit was good.
        Destroy(other.gameObject);
    }

    private void ExplosionEffectDone(ParticleSystemEvent target){
        this.ship.SetActive(true);
        this.isGameRuning = true;
        // Restarts spawning with an immediate arrow, as in Start.
        this.InvokeRepeating("spawnArrow", 0.0f, this.arrowSpawnInterval);
    }

    public void spawnArrow(){
        var size = 1f;
        Transform[] sp;
        if (Random.Range(0f, 1f) <= 0.5f){
            sp = leftSpawnPoints;
        } else{
            sp = rightSpawnPoints;
        }

        var arr = Instantiate(arrowPrefab, sp[spawnRandom.getRandom()].position, Quaternion.identity);
        arr.transform.localScale = new Vector3(size, size, 1);
        // Turns the arrow toward the ship, then tweens it in a straight line to the origin.
        arr.transform.LookAt2D(this.ship.transform);
        arr.transform.DOMove(Vector3.zero, arrowSpeed).SetEase(Ease.Linear);
    }

    private void Update(){
        // Stops both inflating and the win check while the ship is burst or the game is over.
        if (!isGameRuning) return;
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1)){
            var size = this.ship.transform.localScale.x + speed;
            ship.transform.localScale = new Vector3(size, size, 1);
            shipOutline.SetActive(true);
            isInflating = true;
        } else{
            this.isInflating = false;
            shipOutline.SetActive(false);
        }

        if (this.ship.transform.localScale.x >= this.goTo){
            isGameRuning = false;
            Debug.Log("end game good!");
            // Kills every running tween so arrows in flight stop once the game is won.
            DOTween.KillAll();
            this.CancelInvoke();
            die(1);
        }
    }
}
