/*
 * Builds a brick puzzle row by row. Each row starts with three bricks alternating two randomly
 * chosen forms, and the player must click, among the bricks at leftBrickPositions, the ones whose
 * form continues the alternation. putQ sets up a row. LeftBrickClicked checks each click against
 * brickForms[nextBrickIndex] and places a matching brick. A finished row starts a particle effect
 * whose completion callback fades that row, removes the choice bricks, picks a brick style from
 * rowCount and calls putQ again. Wrong clicks cost a life, and a wrong brick stops responding
 * until the next correct click. Six completed rows end in a win.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using System.Collections.Generic;

public class GeometricColoredPuzzle : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffectPrefab;
    public GameObject[] brickPrefabs;
    public float startBrickXPos = -3.3f;
    public float startBrickYPos = -3.86f;
    public bool canClick;
    public Transform[] leftBrickPositions;

    //used util
    private Randomizer rndBrick;
    /// <summary>
    /// Index into brickPrefabs, set to 0, 1 or 2 from rowCount in GoodeEffectDone.
    /// </summary>
    private int brickStyle;
    private GameObject[] leftBricks;
    /// <summary>
    /// The two forms that alternate in the current row, as child indices of the brick's
    /// ObjectSequence.
    /// </summary>
    private int[] brickForms = new int[2];
    /// <summary>
    /// The previous row's first and second forms, kept so the next row does not repeat them in the
    /// same place. -1 leaves the first row unconstrained.
    /// </summary>
    private int firstBrickType = -1;
    private int secondBrickType = -1;
    private float brickXPos;
    /// <summary>
    /// Which entry of brickForms the next correct click must show. The row is A B A when putQ
    /// finishes, so it starts at 1, then 0, and a correct click while it is 0 completes a
    /// five-brick row.
    /// </summary>
    private int nextBrickIndex;
    private int rowCount;
    private List<GameObject> alreadyClicked;
    /// <summary>
    /// Bricks placed in the current row only, since putQ replaces the list, and GoodeEffectDone
    /// fades exactly these.
    /// </summary>
    private List<GameObject> completedBricks;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        sManager.Play(bgClip).loop = true;
        // Draws start at 1 and are shifted down by one wherever they are used, so every brick
        // prefab needs at least leftBrickPositions.Length children.
        rndBrick = new Randomizer(1, leftBrickPositions.Length);
        putQ();
    }

    void putQ()
    {
        completedBricks = new List<GameObject>();
        alreadyClicked = new List<GameObject>();
        //Left Bricks
        leftBricks = new GameObject[leftBrickPositions.Length];
        for (int i = 0; i < leftBrickPositions.Length; i++)
        {
            GameObject brick = Instantiate(brickPrefabs[brickStyle], leftBrickPositions[i].position, Quaternion.identity);
            // Each choice brick shows a random form, so the needed form may appear more than once
            // or not at all.
            brick.GetComponent<ObjectSequence>().setCurrentChildIndex((rndBrick.getRandom()-1));
            brick.GetComponent<BoxCollider2D>().enabled = true;
            brick.GetOrAddComponent<MouseEventSystem>().MouseEvent += LeftBrickClicked;
            leftBricks[i] = brick;
        }

        //middle bricks
        do
        {
            if (!rndBrick.randomRule.hasNumbersLeft())
            {
                rndBrick.randomRule.Reset();
            }
            brickForms[0] = rndBrick.getRandom() - 1;
        } while (brickForms[0] == firstBrickType);
        firstBrickType = brickForms[0];
        do
        {
            if (!rndBrick.randomRule.hasNumbersLeft())
            {
                rndBrick.randomRule.Reset();
            }
            brickForms[1] = rndBrick.getRandom() - 1;
        } while (brickForms[1] == brickForms[0] || brickForms[1] == secondBrickType);
        secondBrickType = brickForms[1];
        brickXPos = startBrickXPos;
        // i % 2 lays out forms 0, 1, 0 from brickForms.
        for (int i = 0; i < 3; i++)
        {
            GameObject brick = Instantiate(brickPrefabs[brickStyle], new Vector3(brickXPos, startBrickYPos, 0), Quaternion.identity);
            ObjectSequence brickSequence = brick.GetComponent<ObjectSequence>();
            brickSequence.setCurrentChildIndex(brickForms[i % 2]);
            // The next brick is placed one sprite width further, less 0.02, so neighbouring bricks
            // overlap slightly.
            brickXPos += brickSequence.CurrentChild.GetComponent<SpriteRenderer>().bounds.size.x - 0.02f;
            completedBricks.Add(brick);
        }
        nextBrickIndex = 1;
        canClick = true;
    }

    private void LeftBrickClicked(GameObject target, MouseEventType type)
    {
        // Only the start of a click counts, and only while a row is open and the brick has not
        // already been clicked wrongly.
        if (type == MouseEventType.CLICK_START && canClick && !alreadyClicked.Contains(target))
        {
            // The match is made on the clicked brick's shown child index, not on which object was
            // clicked.
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex == brickForms[nextBrickIndex])
            {
                Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                GameObject brick = Instantiate(brickPrefabs[brickStyle], new Vector3(brickXPos, startBrickYPos, 0), Quaternion.identity);
                completedBricks.Add(brick);
                ObjectSequence brickSequence = brick.GetComponent<ObjectSequence>();
                brickSequence.setCurrentChildIndex(brickForms[nextBrickIndex]);
                // Wrong-click memory is cleared after each correct click, so earlier wrong bricks
                // can be clicked again.
                alreadyClicked = new List<GameObject>();
                if (nextBrickIndex == 0)
                {
                    rowCount += 1;
                    // Clicks stay blocked until putQ opens the next row, or for good once the game
                    // ends.
                    canClick = false;
                    if (rowCount >= 6)
                    {
                        ParticleSystemCleaner t = Instantiate(goodEffectPrefab, new Vector3(2.32f, brick.transform.position.y, 0), Quaternion.identity);
                        t.ParticleSystemDone += GoodEffectDoneGameEnd;
                    }
                    else
                    {
                        ParticleSystemCleaner t = Instantiate(goodEffectPrefab, new Vector3(2.32f, brick.transform.position.y, 0), Quaternion.identity);
                        t.ParticleSystemDone += GoodeEffectDone;
                        // The next row's y rises by one brick height, less 0.02, so the rows
                        // stack.
                        startBrickYPos += brickSequence.CurrentChild.GetComponent<SpriteRenderer>().bounds.size.y - 0.02f;
                    }
                }
                else
                {
                    // After the second-form brick, the row still needs one more brick of the first
                    // form.
                    nextBrickIndex = 0;
                    brickXPos += brickSequence.CurrentChild.GetComponent<SpriteRenderer>().bounds.size.x - 0.02f;
                }
            }
            else
            {
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                alreadyClicked.Add(target);
                // A return of 0 means no lives are left. Blocking clicks keeps any further wrong
                // clicks from reaching decreaseLifes.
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

    /// <summary>
    /// Completed rows stay on screen at half alpha, while the choice bricks are destroyed because
    /// putQ creates a new set.
    /// </summary>
    private void GoodeEffectDone(ParticleSystemEvent target)
    {
        foreach (GameObject completedBrick in completedBricks)
        {
            SpriteRenderer child = completedBrick.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>();
            child.color = new Color(child.color.r, child.color.g, child.color.b, 0.5f);
        }
        foreach (GameObject leftBrick in leftBricks)
        {
            Destroy(leftBrick);
        }

        // Rows 0 to 1 use style 0, rows 2 to 3 style 1, and rows 4 and up style 2. For example,
        // after the second row rowCount is 2, so style 1 is used.
        if (rowCount >= 4)
        {
            brickStyle = 2;
        }
        else if (rowCount >= 2)
        {
            brickStyle = 1;
        }
        else
        {
            brickStyle = 0;
        }
        // A refilled randomizer lets the new row's choice bricks draw from every form again.
        rndBrick.randomRule.Reset();

        putQ();
    }

    private void GoodEffectDoneGameEnd(ParticleSystemEvent target)
    {
        //end game
        Debug.Log("END GAME GOOD");
        die(1);
    }
}
