/*
 * Runs a color-matching game: a spoken prompt names a color, and the player clicks, row by row,
 * the one brick of that color while a character walks to each brick. putQ picks the color, paints
 * every row of the active brick set with one target brick per row, and puts the character on row
 * 0's target. BrickClicked checks clicks against the row in clickCount. StopCritoMove runs when
 * the walk tween ends and either opens the next row or, after the last row, slides in the other
 * brick set for a new round.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FindBrickByColor : MainGameScript{
    //SoundClips
    public AudioClip bgSound, goodFxSound, badFxSound;
    public AudioClip[] speechFX;
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip bgClip;
    private AudibleSound reListenSound;
    
    //timers
    private TimeCalculator timeCalc = new TimeCalculator(1f, 0.3f);

    public LifeHUD lifeHUD;
    public GameObject relistenButton;
    public GameObject goodEffectPrefab;
    public Transform critoTransform;
    public Animator critoAnimator;

    public Transform[] brickParents;
    /// <summary>
    /// Indexed by row, then column. Rounds alternate between bricks and secondBricks, and row 0 of
    /// each set is only the starting row.
    /// </summary>
    public MultiDimensionalSpriteArray[] bricks;
    public MultiDimensionalSpriteArray[] secondBricks;
    /// <summary>
    /// Row that accepts clicks. It starts at 1, and reaching bricks.Length means the round is done.
    /// </summary>
    private int clickCount = 1;
    public bool canClick;
    public int toAsk = 3;
    /// <summary>
    /// Counted in putQ, so the win check in StopCritoMove already includes the round just finished.
    /// </summary>
    private int asked = 0;
    private bool isFirstBricks = true;

    private Randomizer rndGoodColor, rndBadColor, rndPosition;
    /// <summary>
    /// A brick in this list is ignored, so a wrong brick costs at most one life per round.
    /// </summary>
    private List<GameObject> clickedBricks;
    private int goodColorIndex;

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

        // Starting at 1 keeps row 0 unclickable. Both sets use the same indices, so secondBricks
        // needs at least as many rows and columns as bricks.
        for (int i = 1; i < bricks.Length; i++){
            for (int j = 0; j < bricks[i].elements.Length; j++){
                bricks[i].elements[j].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BrickClicked;
                secondBricks[i].elements[j].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BrickClicked;
            }
        }

        // Color draws span the first brick's child count and position draws span the column count.
        // Each draw is reduced by 1 before it is used as an index.
        rndGoodColor = new Randomizer(1, bricks[0].elements[0].children.Length, false);
        rndPosition = new Randomizer(1, bricks[0].elements.Length, false);

        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        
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
                    reListenSound = sManager.Play(speechFXClip[goodColorIndex]);
                }
            }
        }
    }

    private void BrickClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseClick && canClick && !clickedBricks.Contains(target)){
            MultiDimensionalSpriteArray[] usedBricks = isFirstBricks
                ? bricks
                : secondBricks;

            // A brick outside the active row is dropped before it is recorded or costs a life, for
            // example a row-3 brick while clickCount is 2.
            if (System.Array.IndexOf(usedBricks[clickCount].elements, target.GetComponent<ObjectSequence>()) == -1){
                return;
            }
            
            clickedBricks.Add(target);
            // The brick's shown child index is its color, so a match with goodColorIndex is a
            // correct pick.
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex == goodColorIndex){
                Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                // Input stays off until the walk tween calls StopCritoMove. clickCount is advanced
                // now so that method sees the next row.
                canClick = false;
                clickCount++;
                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);

                critoAnimator.enabled = true;
                Vector3 direction = (target.transform.position - critoTransform.position);
                // Atan2 gives the direction's angle from the x axis, and subtracting 90° turns the
                // sprite's up side toward it. A brick straight above gives 90 − 90 = 0°, and one
                // to the right gives −90°.
                Quaternion toRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f, Vector3.forward);
                critoTransform.rotation = toRotation;
                float time = timeCalc.calcTime(critoTransform.position, target.transform.position);
                critoTransform.DOMove(target.transform.position, time).SetEase(Ease.Linear).OnComplete(StopCritoMove);
            }
            else{
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                // decreaseLifes returns the lives left. At 0 the game ends with die(0) and input
                // stays closed.
                int currentLife = lifeHUD.decreaseLifes();
                if (currentLife == 0){
                    Debug.Log("END GAME BAD");
                    canClick = false;
                    die(0);
                }
            }
        }
    }

    private void StopCritoMove(){
        critoTransform.rotation = Quaternion.identity;
        critoAnimator.enabled = false;
        // With 4 rows, the fourth good click raises clickCount to 4 and completes the round.
        if (clickCount >= bricks.Length){
            if (asked >= toAsk){
                Debug.Log("END GAME GOOD");
                die(1);
            }
            else{
                // Toggling first makes putQ paint the incoming set. putQ reopens input, so
                // canClick is cleared right after it until the slide ends.
                isFirstBricks = !isFirstBricks;
                putQ();
                canClick = false;
                critoTransform.parent = brickParents[0];
                // The outgoing set drops over 3 s, then jumps to y 10.8 so it can later slide down
                // to 0 as the incoming set. The character rides on brickParents[0] until then.
                brickParents[isFirstBricks ? 1 : 0].DOMoveY(-10.8f, 3f).SetEase(Ease.Linear).OnComplete(()=>{
                    critoTransform.parent = null;
                    brickParents[isFirstBricks ? 1 : 0].position = new Vector3(0f, 10.8f, 0f);
                });
                brickParents[isFirstBricks ? 0 : 1].DOMoveY(0f, 3f).SetEase(Ease.Linear).OnComplete(()=>{
                    canClick = true;
                });
            }
        }
        else{
            //turn off the outlines
            MultiDimensionalSpriteArray[] usedBricks = isFirstBricks
                ? bricks
                : secondBricks;
            // Removes the outline from the row that now accepts clicks. putQ outlines rows from
            // index 2 on.
            for (int i = 0; i < usedBricks[clickCount].elements.Length; i++){
                _2dxFX_Color outline = usedBricks[clickCount].elements[i].CurrentChild.GetComponent<_2dxFX_Color>();
                if (outline != null){
                    outline.enabled = false;
                }
            }
            
            canClick = true;
        }
    }

    private void putQ(){
        asked++;
        clickCount = 1;
        clickedBricks = new List<GameObject>();
        if (!rndGoodColor.randomRule.hasNumbersLeft()){
            rndGoodColor.randomRule.Reset();
        }
        // The color pool is refilled when spent, so every round gets a color.
        goodColorIndex = rndGoodColor.getRandom() - 1;
        reListenSound = sManager.Play(speechFXClip[goodColorIndex]);
        bricks[0].elements[0].setCurrentChildIndex(goodColorIndex);
        Debug.Log("Color to click: " + bricks[0].elements[0].CurrentChild.name);
        
        MultiDimensionalSpriteArray[] usedBricks = isFirstBricks
            ? bricks
            : secondBricks;
        
        Vector3 critoPos = usedBricks[0].elements[0].transform.position;
        for (int i = 0; i < usedBricks.Length; i++){
            // A fresh bad-color pool per row. The do-while redraws until the color differs from
            // the target, so the brick children need at least two colors for it to finish.
            rndBadColor = new Randomizer(1, bricks[0].elements[0].children.Length, false);
            if (!rndPosition.randomRule.hasNumbersLeft()){
                rndPosition.randomRule.Reset();
            }

            // One column per row gets the target color. The position pool is shared across rows
            // and refilled when spent.
            int brickIndex = rndPosition.getRandom() - 1;
            for (int j = 0; j < usedBricks[i].elements.Length; j++){
                if (j == brickIndex){
                    usedBricks[i]
                        .elements[j]
                        .setCurrentChildIndex(goodColorIndex);
                    if (i == 0){
                        // Row 0's target brick becomes the character's start.
                        critoPos = usedBricks[i].elements[j].transform.position;
                    }
                }
                else{
                    int toSetColorIndex;
                    do{
                        if (!rndBadColor.randomRule.hasNumbersLeft()){
                            rndBadColor.randomRule.Reset();
                        }

                        toSetColorIndex = rndBadColor.getRandom() - 1;
                    } while (toSetColorIndex == goodColorIndex);
                    usedBricks[i]
                        .elements[j]
                        .setCurrentChildIndex(toSetColorIndex);
                }

                // Rows 2 and up start outlined, so row 1 is the only unmarked clickable row at the
                // start.
                if (i >= 2){
                    _2dxFX_Color outline = usedBricks[i].elements[j].CurrentChild.GetComponent<_2dxFX_Color>();
                    if (outline != null && !outline.enabled){
                        outline.enabled = true;
                    }
                }
            }
        }

        critoTransform.position = critoPos;
        canClick = true;
    }
}
