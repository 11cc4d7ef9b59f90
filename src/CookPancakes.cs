/*
 * Runs a pancake-frying game on several pans at once. Each pan uses the same index across the
 * fryPans, fires, bars, barYellows, polonics, polonicsYPos, panCakeFlipAnim and burningSmokes
 * arrays. A first click on a pan starts PourCakeSauce, which animates the ladle and schedules the
 * yellow bar tweens and a FlipThePie coroutine that move the pan through raw, cooked and burnt
 * frames. A second click stops that pan's timeline and judges the pancake by the frame shown:
 * cooked reveals the next cookedPancakes entry, anything else costs a life. The per-pan canClick
 * and isAnimating flags and the shared isEnd flag gate the scheduled steps.
 */
using System.Collections;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CookPancakes : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    public LifeHUD lifeHUD;
    public GameObject goodEffectPrefab;
    /// <summary>
    /// One entry is shown per good click, in array order, so the array length is the number of good
    /// clicks that wins the game.
    /// </summary>
    public GameObject[] cookedPancakes;
    
    public GameObject[] bars;
    /// <summary>
    /// Scaled on X from 0 to 1 while a pan cooks, and the tweens on these transforms switch the
    /// pan's frames, so killing them freezes that pan's progress.
    /// </summary>
    public Transform[] barYellows;
    public GameObject[] fryPans;
    public GameObject[] fires;
    public GameObject[] polonics;
    public GameObject[] panCakeFlipAnim;
    public Transform[] polonicsYPos;
    public GameObject[] burningSmokes;

    /// <summary>
    /// Per pan and reassigned in Start, so values set on the component are replaced; it is false
    /// while the ladle pours, so the second click cannot land before the bar starts.
    /// </summary>
    public bool[] canClick;
    /// <summary>
    /// True from the first click until the second click or the automatic reset at 12.5 s, and it
    /// tells FryPanClicked whether a click starts or ends cooking.
    /// </summary>
    private bool[] isAnimating;
    private int currentCookedPancakeIndex;

    /// <summary>
    /// Holds the running FlipThePie enumerator per pan so StopCoroutine can stop that exact
    /// coroutine; pans with index 2 or higher all share flipCoroutines2.
    /// </summary>
    private IEnumerator flipCoroutines0;
    private IEnumerator flipCoroutines1;
    private IEnumerator flipCoroutines2;

    /// <summary>
    /// Set when either ending is reached, and the scheduled steps check it so no pan keeps cooking
    /// after die is called.
    /// </summary>
    private bool isEnd;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");

        sManager.Play(bgClip).loop = true;

        // Only fry pans get this handler, so the IndexOf lookup in FryPanClicked finds the clicked
        // target among them.
        foreach (GameObject friPan in fryPans)
        {
            friPan.GetOrAddComponent<MouseEventSystem>().MouseEvent += FryPanClicked;
        }

        // Both flag arrays match fryPans in length because every handler indexes them by pan
        // index; clicks stay blocked until putQ enables all pans.
        isAnimating = new bool[fryPans.Length];
        for (int i = 0; i < isAnimating.Length; i++)
        {
            isAnimating[i] = false;
        }

        canClick = new bool[fryPans.Length];
        for (int i = 0; i < canClick.Length; i++)
        {
            canClick[i] = false;
        }

        putQ();
    }

    private void FryPanClicked(GameObject target, MouseEventType type)
    {
        int fryPanIndex = System.Array.IndexOf(fryPans, target);

        if (type == MouseEventType.Clicked)
        {
            if (canClick[fryPanIndex])
            {
                // The pan is not cooking yet, so this click starts the pour.
                if (isAnimating[fryPanIndex] == false)
                {
                    isAnimating[fryPanIndex] = true;
                
                    fires[fryPanIndex].SetActive(true);


                    polonics[fryPanIndex].transform.GetChild(0).gameObject.SetActive(true);
                    // The ladle descends over 1 s, matching the 1 s wait passed to PourCakeSauce,
                    // so pouring begins as it arrives.
                    polonics[fryPanIndex].transform.DOMoveY(polonicsYPos[fryPanIndex].position.y, 1).SetEase(Ease.Linear);

                    StartCoroutine(PourCakeSauce(fryPanIndex, 1f));
                }
                else
                {
                    // The pan is already cooking, so this click takes the pancake off; clearing
                    // isAnimating first makes any pending step that checks it do nothing.
                    canClick[fryPanIndex] = false;
                    isAnimating[fryPanIndex] = false;

                    // Kills every tween on this pan's bar, including delayed ones not yet started,
                    // so their OnComplete callbacks that switch frames or reset the pan never run.
                    DOTween.Kill(barYellows[fryPanIndex].transform);
                    if (fryPanIndex == 0)
                    {
                        if (flipCoroutines0 != null)
                        {
                            StopCoroutine(flipCoroutines0);
                        }
                    }
                    else if (fryPanIndex == 1)
                    {
                        if (flipCoroutines1 != null)
                        {
                            StopCoroutine(flipCoroutines1);
                        }
                    }
                    else
                    {
                        if (flipCoroutines2 != null)
                        {
                            StopCoroutine(flipCoroutines2);
                        }
                    }

                    // The flip coroutine can be stopped mid-animation with the flip object still
                    // visible on a later frame, so it is rewound to frame 0 and hidden here.
                    if (panCakeFlipAnim[fryPanIndex].activeSelf)
                    {
                        panCakeFlipAnim[fryPanIndex].GetComponent<ObjectSequence>().setCurrentChildIndex(0);
                        panCakeFlipAnim[fryPanIndex].SetActive(false);
                    }

                    if (burningSmokes[fryPanIndex].activeSelf)
                    {
                        burningSmokes[fryPanIndex].SetActive(false);
                    }

                    fires[fryPanIndex].SetActive(false);
                    bars[fryPanIndex].SetActive(false);

                    barYellows[fryPanIndex].transform.localScale = new Vector3(0, 1, 1);

                    ObjectSequence fryPanSpriteSequence = fryPans[fryPanIndex].GetComponent<ObjectSequence>();
                    // Frame 1 is set 2.5 s after the bar appears and replaced by frame 2 at 10 s,
                    // so only a click inside that window is good; frame 0 means too early and
                    // frame 2 means burnt.
                    if (fryPanSpriteSequence.CurrentChildIndex == 1)
                    {
                        Debug.Log("GOOD CLICK");
                        sManager.Play(goodFXClip);
                        Instantiate(goodEffectPrefab, new Vector3(target.transform.position.x - 1, target.transform.position.y, 0), Quaternion.identity);
                        cookedPancakes[currentCookedPancakeIndex].SetActive(true);
                        currentCookedPancakeIndex++;
                        // For example, with 6 cooked pancakes the sixth good click raises the
                        // index to 6 and ends the game.
                        if (currentCookedPancakeIndex >= cookedPancakes.Length)
                        {
                            isEnd = true;
                            Debug.Log("END GAME GOOD");

                            if (flipCoroutines0 != null)
                            {
                                StopCoroutine(flipCoroutines0);
                            }

                            if (flipCoroutines1 != null)
                            {
                                StopCoroutine(flipCoroutines1);
                            }

                            if (flipCoroutines2 != null)
                            {
                                StopCoroutine(flipCoroutines2);
                            }

                            for (int i = 0; i < canClick.Length; i++)
                            {
                                canClick[i] = false;
                            }

                            for (int i = 0; i < burningSmokes.Length; i++)
                            {
                                burningSmokes[i].SetActive(false);
                            }

                            // Removes the remaining tweens on every pan, so no bar callback
                            // reopens a pan after the end.
                            DOTween.KillAll();

                            fryPans[fryPanIndex].GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().enabled = false;

                            die(1);

                            // Returning skips the reset below, so the pan is not made clickable
                            // again.
                            return;
                        }
                    }
                    else
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        
                        // A bad click with lives left falls through to the reset below, so the pan
                        // can be cooked again.
                        if(lifeHUD.decreaseLifes() == 0)
                        {
                            isEnd = true;
                            if (flipCoroutines0 != null)
                            {
                                StopCoroutine(flipCoroutines0);
                            }

                            if (flipCoroutines1 != null)
                            {
                                StopCoroutine(flipCoroutines1);
                            }

                            if (flipCoroutines2 != null)
                            {
                                StopCoroutine(flipCoroutines2);
                            }

                            for (int i = 0; i < canClick.Length; i++)
                            {
                                canClick[i] = false;
                            }

                            for (int i = 0; i < burningSmokes.Length; i++)
                            {
                                burningSmokes[i].SetActive(false);
                            }
                            
                            Debug.Log("END GAME BAD");

                            DOTween.KillAll();

                            fryPans[fryPanIndex].GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().enabled = false;

                            die(0);

                            return;
                        }
                    }

                    // Returns the pan to the hidden raw frame and makes it clickable, ready for a
                    // new first click.
                    fryPanSpriteSequence.setCurrentChildIndex(0);
                    fryPanSpriteSequence.CurrentChild.GetComponent<SpriteRenderer>().enabled = false;
                    canClick[fryPanIndex] = true;
                }
            }
        }
    }


    /// <summary>
    /// Runs from the first click: after waitTime the ladle tips and pours, the bar appears and the
    /// cooking timeline is scheduled, then the ladle returns and the pan reopens for the second
    /// click. Measured from the moment the bar appears, the flip plays at 1.47 s, cooked shows at
    /// 2.5 s, burnt with smoke at 10 s, and the pan resets itself at 12.5 s.
    /// </summary>
    private IEnumerator PourCakeSauce(int fryPanIndex, float waitTime)
    {
        // This runs before the first yield, so it takes effect within the same click and blocks a
        // second click for the whole pour, about 2.62 s (1 + 1.02 + 0.3 + 0.3).
        canClick[fryPanIndex] = false;
        yield return new WaitForSeconds(waitTime);
        
        Transform polonicTransform = polonics[fryPanIndex].transform;
        GameObject animObject = polonicTransform.GetChild(1).gameObject;
        ObjectSequence fryPanSpriteSequence = fryPans[fryPanIndex].GetComponent<ObjectSequence>();
        // Captured while the sequence is on frame 0, and FlipThePie hides and restores this same
        // renderer.
        SpriteRenderer fryPanRenderer = fryPanSpriteSequence.CurrentChild.GetComponent<SpriteRenderer>();
        
        // Detached so the pour animation stays in place while the ladle rotates; it is reattached
        // once the ladle has turned back.
        animObject.transform.parent = null;
        animObject.SetActive(true);

        polonicTransform.DORotate(new Vector3(0, 0, 35), 1.02f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1.02f);
       
        
        bars[fryPanIndex].SetActive(true);
        fryPanRenderer.enabled = true;

        if (isAnimating[fryPanIndex] && !isEnd)
        {
            // The bar tweens chain by delay on one transform: from 0 to 0.1 over 1.47 s, to 0.17
            // by 2.5 s, to 0.82 by 10 s, and to 1 by 12.5 s.
            barYellows[fryPanIndex].transform.DOScaleX(0.1f, 1.47f).SetEase(Ease.Linear);
        }

        if (isAnimating[fryPanIndex] && !isEnd)
        {
            // Stored per pan so the second click stops only this pan's flip.
            if (fryPanIndex == 0)
            {
                flipCoroutines0 = FlipThePie(fryPanIndex, fryPanRenderer, 1.47f);
                StartCoroutine(flipCoroutines0);
            }
            else if (fryPanIndex == 1)
            {
                flipCoroutines1 = FlipThePie(fryPanIndex, fryPanRenderer, 1.47f);
                StartCoroutine(flipCoroutines1);
            }
            else
            {
                flipCoroutines2 = FlipThePie(fryPanIndex, fryPanRenderer, 1.47f);
                StartCoroutine(flipCoroutines2);
            }
        }
        
        if (isAnimating[fryPanIndex] && !isEnd)
        {
            barYellows[fryPanIndex].transform.DOScaleX(0.17f, 1.03f).SetEase(Ease.Linear).SetDelay(1.47f).OnComplete(() =>
            {
                if (isAnimating[fryPanIndex] && !isEnd)
                {
                    fryPanSpriteSequence.setCurrentChildIndex(1);
                }
            });
        }

        if (isAnimating[fryPanIndex] && !isEnd)
        {
            barYellows[fryPanIndex].transform.DOScaleX(0.82f, 7.5f).SetEase(Ease.Linear).SetDelay(2.5f).OnComplete(() =>
            {
                if (isAnimating[fryPanIndex] && !isEnd)
                {
                    fryPanSpriteSequence.setCurrentChildIndex(2);
                    burningSmokes[fryPanIndex].SetActive(true);
                }
            });
        }

        if (isAnimating[fryPanIndex] && !isEnd)
        {
            // When the bar fills, this reset clears the pan and makes it startable again without
            // taking a life.
            barYellows[fryPanIndex].transform.DOScaleX(1, 2.5f).SetEase(Ease.Linear).SetDelay(10).OnComplete(() =>
            {
                burningSmokes[fryPanIndex].SetActive(false);
                fires[fryPanIndex].SetActive(false);
                bars[fryPanIndex].SetActive(false);

                barYellows[fryPanIndex].transform.localScale = new Vector3(0, 1, 1);

                ObjectSequence resetSequence = fryPans[fryPanIndex].GetComponent<ObjectSequence>();
                resetSequence.setCurrentChildIndex(0);
                resetSequence.CurrentChild.GetComponent<SpriteRenderer>().enabled = false;
                canClick[fryPanIndex] = true;
                isAnimating[fryPanIndex] = false;
            });
        }

        polonicTransform.GetChild(0).gameObject.SetActive(false);
        animObject.SetActive(false);

        polonicTransform.DORotate(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.3f);
        animObject.transform.parent = polonicTransform;

        // Raises the ladle to a fixed world Y of 7.04, not to a recorded starting position.
        polonicTransform.DOMoveY(7.04f, 0.3f, false).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.3f);

        // Enables the second click, but after an ending the pan stays locked.
        if (!isEnd)
        {
            canClick[fryPanIndex] = true;
        }
    }
    
    
    /// <summary>
    /// After waitTime, plays the three-frame flip at 0.15 s per frame and hides the pan sprite
    /// meanwhile; the check after the wait skips it if the pan was taken off or the game ended.
    /// </summary>
    private IEnumerator FlipThePie(int fryPanIndex, SpriteRenderer fryPanRenderer, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        
        if (isAnimating[fryPanIndex] && !isEnd)
        {
            fryPanRenderer.enabled = false;
            
            panCakeFlipAnim[fryPanIndex].SetActive(true);
            ObjectSequence pieSpriteSequence = panCakeFlipAnim[fryPanIndex].GetComponent<ObjectSequence>();
            yield return new WaitForSeconds(0.15f);
            pieSpriteSequence.setCurrentChildIndex(1);
            yield return new WaitForSeconds(0.15f);
            pieSpriteSequence.setCurrentChildIndex(2);
            yield return new WaitForSeconds(0.15f);
            pieSpriteSequence.setCurrentChildIndex(0);
            panCakeFlipAnim[fryPanIndex].SetActive(false);
            
            fryPanRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Enables every pan, and Start calls it once after the flag arrays are built.
    /// </summary>
    private void putQ()
    {
        for (int i = 0; i < canClick.Length; i++)
        {
            canClick[i] = true;
        }
    }
}
