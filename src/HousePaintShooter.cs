/*
 * Runs a shooting game in which one house at a time blinks and the player must click it. A correct
 * click aims the gun, tweens a bullet to a random paint spot on that house and leaves a randomly
 * coloured splash where it lands. Each house has its own colour randomizer, and when it runs empty
 * the house's splashes are removed, child 0 of its current look is switched on and a particle
 * effect plays. The effect's callback reports a win once every house's colour randomizer is empty,
 * otherwise putQ picks the next house. putQ and BlinkHouse share houseToShoot and blinkCoroutine,
 * so the blink is stopped before houseToShoot changes.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual;

public class HousePaintShooter : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip shootFxSound;
    public AudioClip badFxSound;
    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffectPrefab;
    public GameObject[] houses;
    /// <summary>
    /// Indexed in step with houses: houseToShoot selects both the clicked object and the look that
    /// is shown.
    /// </summary>
    public ObjectSequence[] houseSequences;
    public ObjectSequence gun;
    /// <summary>
    /// One water sequence per gun direction, and the same direction also selects the gun child and
    /// bulletStartPositions entry.
    /// </summary>
    public ObjectSequence[] gunWaters;

    public Transform[] bulletStartPositions;
    public GameObject bulletPrefab;
    public GameObject paintPrefab;
    /// <summary>
    /// Paint spots per house, indexed by house.
    /// </summary>
    public MultiDimensionalGameObjectArray[] paintPositions;

    public bool canClick;

    //used util
    private Randomizer rndHouse;
    private Randomizer rndHouseToShoot;
    private Randomizer[] rndPaint;
    private Randomizer[] rndPaintPosition;
    /// <summary>
    /// calcTime turns a bullet's start and end positions into the tween duration used in
    /// HouseClicked.
    /// </summary>
    private TimeCalculator timeCalc = new TimeCalculator(1.0f,0.1f);
    private List<GameObject> alreadyClicked;
    private int houseToShoot;
    /// <summary>
    /// Set by putQ from houseToShoot to 0, 1 or 2.
    /// </summary>
    private int gunDirection;
    /// <summary>
    /// Splashes placed on each house, kept so they can all be destroyed when that house is
    /// finished.
    /// </summary>
    private List<GameObject>[] paints;
    /// <summary>
    /// Shared by every gun direction and advanced once per shot.
    /// </summary>
    private int waterIndex = 0;
    /// <summary>
    /// Null when no blink is running, so StopBlinkCoroutine can tell whether there is anything to
    /// stop.
    /// </summary>
    private Coroutine blinkCoroutine;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip shootFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        shootFXClip = sManager.addSound(shootFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        sManager.Play(bgClip).loop = true;
        foreach(GameObject go in houses)
        {
            go.GetOrAddComponent<MouseEventSystem>().MouseEvent += HouseClicked;
        }
        //home chooser
        rndHouse = new Randomizer(1, houseSequences[0].children.Length);
        //house to shoot
        rndHouseToShoot = new Randomizer(1, houses.Length);
        //paint position
        rndPaintPosition = new Randomizer[houses.Length];
        for(int i = 0; i < rndPaintPosition.Length; i++)
        {
            // Every house's paint-spot randomizer takes its range from the first house's spot
            // count.
            rndPaintPosition[i] = new Randomizer(1, paintPositions[0].elements.Length);
        }
        //paint colors
        rndPaint = new Randomizer[houses.Length];
        for (int i = 0; i < rndPaint.Length; i++)
        {
            rndPaint[i] = new Randomizer(1, 4);
        }
        paints = new List<GameObject>[houses.Length];
        for (int i = 0; i < paints.Length; i++)
        {
            paints[i] = new List<GameObject>();
        }

        //Start game houses
        foreach(ObjectSequence ho in houseSequences)
        {
            // A house whose child 0 is already active keeps its current look, and every other
            // house gets a random one.
            if(!ho.CurrentChild.transform.GetChild(0).gameObject.activeSelf)
            {
                // Refilled when empty so that more houses than looks still each receive one.
                if (!rndHouse.randomRule.hasNumbersLeft())
                {
                    rndHouse.randomRule.Reset();
                }
                ho.setCurrentChildIndex((rndHouse.getRandom() - 1));
            }
        }

        putQ();
    }

    private void HouseClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK_START && canClick && !alreadyClicked.Contains(target))
        {
            // IndexOf gives -1 for an object not in houses, which can never equal houseToShoot.
            int clickedHouseIndex = System.Array.IndexOf(houses, target);
            if (clickedHouseIndex == houseToShoot)
            {
                // Clicks stay blocked until the bullet lands and putQ, directly or through
                // GoodEffectDone, opens the next turn.
                canClick = false;
                Debug.Log("GOOD CLICK");
                sManager.Play(shootFXClip);

                if (gun.CurrentChildIndex != gunDirection)
                {
                    gun.setCurrentChildIndex(gunDirection);
                }
                
                // Cycles the water child. With three children it shows 1, 2, 0, 1 and so on, so
                // the first shot shows child 1.
                waterIndex++;
                if (waterIndex >= gunWaters[gunDirection].children.Length)
                {
                    waterIndex = 0;
                }
                gunWaters[gunDirection].setCurrentChildIndex(waterIndex);
                GameObject bullet = Instantiate(bulletPrefab, bulletStartPositions[gunDirection].position, Quaternion.identity);
                Vector3 nextPos = paintPositions[houseToShoot].elements[rndPaintPosition[clickedHouseIndex].getRandom() - 1].transform.position;
                float t = timeCalc.calcTime(bullet.transform.position, nextPos);
                // The lambda captures this bullet and its target, so the callback destroys and
                // paints the right one.
                bullet.transform.DOMove(nextPos, t).SetEase(Ease.Linear).OnComplete(()=>BulletHitHouse(bullet, nextPos));
            }
            else
            {
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                alreadyClicked.Add(target);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("END GAME BAD");
                    canClick = false;
                    //gameEnd & lost
                    die(0);
                }
            }
        }
    }

    private void BulletHitHouse(GameObject bullet, Vector3 bulletPos)
    {
        Destroy(bullet);
        GameObject paint = Instantiate(paintPrefab, bulletPos, Quaternion.identity);
        // Draws start at 1 and are shifted down by one to give the paint child index.
        paint.GetComponent<ObjectSequence>().setCurrentChildIndex((rndPaint[houseToShoot].getRandom() - 1));
        paints[houseToShoot].Add(paint);
        // An empty colour randomizer marks the house as finished, so the number of hits a house
        // needs equals the number of values its randomizer hands out.
        if (!rndPaint[houseToShoot].randomRule.hasNumbersLeft())
        {
            //All paints are used
            StopBlinkCoroutine();
            foreach (GameObject go in paints[houseToShoot])
            {
                Destroy(go);
            }
            // Switching child 0 on also makes Start-style checks treat this house as done.
            houseSequences[houseToShoot].CurrentChild.transform.GetChild(0).gameObject.SetActive(true);
            sManager.Play(goodFXClip);
            ParticleSystemCleaner t = Instantiate(goodEffectPrefab, houseSequences[houseToShoot].transform.position, Quaternion.identity);
            t.ParticleSystemDone += GoodEffectDone;
        }
        else
        {
            //Continue other paints
            putQ();
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        bool isDone = true;
        // Any house with colours left keeps the game going, and the win comes only when every
        // randomizer is empty.
        for (int i = 0; i < rndPaint.Length; i ++)
        {
            if(rndPaint[i].randomRule.hasNumbersLeft())
            {
                isDone = false;
                break;
            }
        }
        if (isDone)
        {
            Debug.Log("END GAME GOOD");
            die(1);
        }
        else
        {
            putQ();
        }
    }

    private void putQ()
    {
        // Stopped first because StopBlinkCoroutine reads houseToShoot to find the outline it must
        // hide.
        StopBlinkCoroutine();
        alreadyClicked = new List<GameObject>();
        //house choose
        if (!rndHouseToShoot.randomRule.hasNumbersLeft())
        {
            rndHouseToShoot.randomRule.Reset();
        }
        houseToShoot = rndHouseToShoot.getRandom() - 1;
        Debug.Log("House to shoot: " + houseToShoot);

        //gun direction
        if (houseToShoot == 1 || houseToShoot == 2)
        {
            gunDirection = 0;
        }
        else if (houseToShoot == 0)
        {
            gunDirection = 1;
        }
        else
        {
            gunDirection = 2;
        }

        canClick = true;
        //blink chosen house
        blinkCoroutine = StartCoroutine(BlinkHouse());
    }

    IEnumerator BlinkHouse()
    {
        GameObject houseOutline = houseSequences[houseToShoot].CurrentChild.transform.GetChild(1).gameObject;
        // Ten toggles, 0.15 seconds apart, take 1.5 seconds, and an even count leaves the outline
        // as it started.
        for (int i = 0; i < 10; i++)
        {
            houseOutline.SetActive(!houseOutline.activeSelf);
            yield return new WaitForSeconds(0.15f);
        }
        blinkCoroutine = null;
    }

    /// <summary>
    /// A blink stopped halfway may leave the outline on, so it is hidden explicitly.
    /// </summary>
    private void StopBlinkCoroutine()
    {
        if(blinkCoroutine != null)
        {
            StopCoroutine(blinkCoroutine);
            GameObject houseOutline = houseSequences[houseToShoot].CurrentChild.transform.GetChild(1).gameObject;
            if (houseOutline.activeSelf)
            {
                houseOutline.SetActive(false);
            }
        }
    }
}
