/*
 * Runs a round in which the bubble must reach the upper wall while avoiding obstacles. Start
 * registers the sounds, builds one shared Randomizer and calls putQ, which picks a random child of
 * every obstacle sequence and subscribes to its trigger. Touching a chosen obstacle costs a life
 * and pauses the background until the bad effect finishes. Reaching the upper wall plays the good
 * effect, then calls die(1).
 */
using System;
using EduUtils.Events;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;

public class BubbleMover : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public AudioClip fanFxSound;
    public LifeHUD lifeHUD;

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;
    
    public Transform bg;
    public GameObject bubble;
    public GameObject dryerEffect;

    public ObjectSequence[] obstacles;
    public GameObject upperWall;

    public bool canClick;

    private Randomizer rndObstacle;
    
    public SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    public SoundClip fanFXClip;
    private SoundClip bgClip;
    public AudibleSound fanSound;
    
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        fanFXClip = sManager.addSound(fanFxSound, "SFX");
        
        sManager.Play(bgClip).loop = true;

        // The range comes from the first sequence's child count only, so every sequence in
        // obstacles needs at least that many children for the index picked in putQ to exist.
        rndObstacle = new Randomizer(1,obstacles[0].children.Length, false);
        upperWall.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += UpperWallEntered;
        
        putQ();
    }

    private void UpperWallEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Unsubscribing first stops later contacts with the wall from replaying the sound or
        // spawning more effects; no name check is made, so any collider entering the wall counts.
        upperWall.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= UpperWallEntered;
        sManager.Play(goodFXClip);
        var obj = Instantiate(goodEffectPrefab, bubble.transform.position, Quaternion.identity);
        obj.ParticleSystemDone += GoodEffectDone;
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD");
        canClick = false;
        die(1);
    }

    private void BubbleTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(!other.name.Contains("bula"))return;
        
        // Stopping and clearing the looping fan sound here makes DryerController start a fresh one
        // on the next press.
        if(fanSound!=null){
            fanSound.Stop();
            fanSound = null;
        }

        sManager.Play(badFXClip);

        bg.DOPause();
        // The hit obstacle is unsubscribed and hidden, so each chosen obstacle can cost at most
        // one life.
        eventTarget.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= BubbleTriggerEntered;
        eventTarget.gameObject.SetActive(false);

        bubble.SetActive(false);
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("END GAME BAD");
            canClick = false;
            die(0);
        }
        else
        {
            var obj = Instantiate(badEffectPrefab, bubble.transform.position , Quaternion.identity);
            obj.ParticleSystemDone += BadEffectDone;
        }
    }

    /// <summary>
    /// Restores play after a hit that was not fatal: shows the bubble again, hides the dryer effect
    /// if it was left on and resumes the background tweens paused by DOPause.
    /// </summary>
    private void BadEffectDone(ParticleSystemEvent target)
    {
        bubble.SetActive(true);
        if (dryerEffect.activeSelf)
        {
            dryerEffect.SetActive(false);
        }
        bg.DOPlay();
    }

    void putQ()
    {
        foreach (var item in obstacles)
        {
            // All sequences draw from the one Randomizer, so it is reset whenever it runs out
            // before every obstacle has a child.
            if (!rndObstacle.randomRule.hasNumbersLeft())
            {
                rndObstacle.randomRule.Reset();
            }

            // Subtracting 1 maps the Randomizer's range, which starts at 1, to a zero-based child
            // index.
            item.setCurrentChildIndex(rndObstacle.getRandom() - 1);
            item.CurrentChild.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += BubbleTriggerEntered;
        }
        
        canClick = true;
    }
}
