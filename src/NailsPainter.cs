/*
 * Runs rounds in which a spoken prompt names a finger whose nail is then painted. putQ picks a
 * finger, plays its voice clip and enables finger clicks shortly before the clip ends. Clicking
 * the right finger hides all fingers and switches to paint clicks, while each distinct wrong
 * finger costs a life and the last life calls die(0). Any paint click colors the chosen finger's
 * nail with that paint's index. When its effect finishes, GoodEffectDone either calls die(1) or
 * starts the next round. The fingers, nails and speechFX arrays share one finger index.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class NailsPainter : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public AudioClip[] speechFX;
    public LifeHUD lifeHUD;

    public GameObject relistenButton;
    public ParticleSystemCleaner goodEffectPrefab;
    
    public GameObject[] paints;
    public GameObject[] fingers;
    public GameObject[] nails;

    public Sprite pensula;

    public bool canClickFinger;
    public bool canClickPaint;
    
    private int fingerToFind;
    private int paintToFind;
    
    private Randomizer rndFinger;

    private List<GameObject> clickedFingers;
    
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip bgClip;
    private AudibleSound reListenSound;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        // One voice clip per finger: speechFXClip[i] is played for fingers[i], so speechFX needs
        // at least as many entries as fingers.
        speechFXClip = new SoundClip[speechFX.Length];
        for (var i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }
        
        sManager.Play(bgClip).loop = true;

        foreach (var item in paints)
        {
            item.GetOrAddComponent<MouseEventSystem>().MouseEvent += PaintClicked;
        }

        foreach (var item in fingers)
        {
            item.GetOrAddComponent<MouseEventSystem>().MouseEvent += FingerClicked;
        }

        rndFinger = new Randomizer(1, fingers.Length, false);
        
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        
        putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown :
                // Replay is allowed only while a click phase is open, so it does nothing during
                // the opening prompt before StartGame runs and after the game has ended.
                if(canClickFinger || canClickPaint)
                {
                    // reListenSound holds the prompt started by putQ, so a replay repeats the
                    // current finger's clip instead of starting a second copy while it is still
                    // playing.
                    if (reListenSound!=null)
                    {
                        if (!reListenSound.isPlaying)
                        {
                            reListenSound.Play();
                        }
                    }
                    else
                    {
                        reListenSound = sManager.Play(speechFXClip[fingerToFind]);
                    }
                }    
                break;
        }
    }

    private void FingerClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (canClickFinger)
                {
                    // Repeated clicks on a finger already judged wrong are ignored, so each wrong
                    // finger costs at most one life per round.
                    if (clickedFingers.Contains(target))
                        return;
                    
                    if (System.Array.IndexOf(fingers, target) == fingerToFind)
                    {
                        Debug.Log("GOOD CLICK");
                        sManager.Play(goodFXClip);
                        canClickFinger = false;
                        canClickPaint = true;
                        // This effect has no completion handler; the round moves on only through
                        // the paint click.
                        Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                        foreach (var item in fingers)
                        {
                            item.SetActive(false);
                        }
                    }
                    else
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        clickedFingers.Add(target);
                        if (lifeHUD.decreaseLifes() == 0)
                        {
                            Debug.Log("END GAME BAD");
                            canClickFinger = false;
                            die(0);
                        }
                    }
                }
                break;
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // rndFinger is never reset, so the game ends once it reports no numbers left after a nail
        // is painted.
        if (!rndFinger.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GAME GOOD");
            die(1);
        }
        else
        {
            putQ();
        }
    }

    private void PaintClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (canClickPaint)
                {
                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    canClickPaint = false;
                    
                    // Every paint is accepted; its position in paints selects the same-numbered
                    // child of the nail's ObjectSequence, so each nail's children must follow the
                    // order of paints.
                    paintToFind = System.Array.IndexOf(paints, target);
                    var os = nails[fingerToFind].GetComponent<ObjectSequence>();

                    os.setCurrentChildIndex(paintToFind);
                    os.CurrentChild.GetComponent<SpriteRenderer>().enabled = true;
                    
                    var obj = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    // GoodEffectDone runs once this effect finishes, so the next round or the end
                    // waits for the particles.
                    obj.ParticleSystemDone += GoodEffectDone;
                }

                break;
        }
    }

    void putQ()
    {
        // A fresh list per round lets fingers that were wrong before cost lives again.
        clickedFingers = new List<GameObject>();
        foreach (var item in fingers)
        {
            item.SetActive(true);
        }
        
        // Subtracting 1 turns the Randomizer's range of 1 to fingers.Length into an index into
        // fingers, nails and speechFXClip.
        fingerToFind = rndFinger.getRandom() - 1;
        Debug.Log("Finger to find: "+nails[fingerToFind].name);
        reListenSound = sManager.Play(speechFXClip[fingerToFind]);

        // Finger clicks open 0.2 seconds before the prompt ends; a 2.5-second clip enables them
        // after 2.3 seconds.
        Invoke("StartGame", reListenSound.Length - 0.2f);
    }

    /// <summary>
    /// Called by name through Invoke in putQ, so renaming it breaks the start of each round.
    /// </summary>
    void StartGame()
    {
        canClickFinger = true;
    }
}
