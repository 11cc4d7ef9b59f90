/*
 * Runs a merge game in which buttons spawn on a fixed starting row, tween to random resting spots,
 * and are clicked two at a time to send them toward each other. Start loads the sounds and
 * schedules addButton on a repeating timer. A click goes through buttonClick, and the second
 * selection hands the pair to doCheck, which starts the swap tweens and queues the pair in
 * pairsToCheck. Update polls those pairs every frame: at the halfway point, buttons on the same
 * frame merge into one on the next frame, and mismatched ones cost a life. Counting
 * BUTTONS_TO_COLLECT final-frame buttons wins through EndGame; reaching maxButtons or losing the
 * last life calls die(0).
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ButtonsMatch : MainGameScript
{
    //less is left, more is right
    private const float MIN_START_X = -6.81237f;

    //more is to the right
    private const float MAX_START_X = 2.93f;

    /// <summary>
    /// Every new button spawns at this height, with x drawn between MIN_START_X and MAX_START_X.
    /// </summary>
    private const float START_Y = -7.06f;

    //bottom border to top
    private const float MIN_TARGET_Y = -3.94f;

    //top border to bottom
    private const float MAX_TARGET_Y = 4.25f;

    //less is left, more is right
    private const float MIN_TARGET_X = -8.54f;

    //less is left, more is right
    private const float MAX_TARGET_X = 8.57f;

    private const float FINAL_SCALE = 0.3f;

    /// <summary>
    /// Update compares currentGoodIndex against this; the tenth final-frame button it counts
    /// triggers EndGame.
    /// </summary>
    private const int BUTTONS_TO_COLLECT = 10;

    /// <summary>
    /// Index BUTTONS_SPRITES - 1 (2) is the final frame of a button's ObjectSequence, and the value
    /// 3 itself is the marker Update uses for a pair that does not merge.
    /// </summary>
    private const int BUTTONS_SPRITES = 3;

    [Tooltip("1 chip!"), SerializeField]
    public AudioClip bg;

    [Tooltip("2 chip!"), SerializeField]
    public AudioClip goodFX;

    [Tooltip("3 chip!"), SerializeField]
    public AudioClip badFX;

    [Tooltip("4 chip!"), SerializeField]
    public AudioClip clickFX;

    /// <summary>
    /// One life is lost per mismatched pair; when decreaseLifes returns 0 the game ends lost.
    /// </summary>
    public LifeHUD lifeHUD;

    /// <summary>
    /// Pairs whose swap tweens are running; doCheck fills it and Update empties it once a pair
    /// reaches its halfway point.
    /// </summary>
    public List<ButtonPair> pairsToCheck = new List<ButtonPair>();

    /// <summary>
    /// Slot 0 holds an outlined first pick between clicks; filling slot 1 triggers doCheck at once,
    /// which replaces the array with two empty slots.
    /// </summary>
    private ObjectSequence[] selectedButtons = new ObjectSequence[2];

    private bool canClick = true;

    /// <summary>
    /// Gives the swap duration for a selected pair from the two buttons' positions.
    /// </summary>
    private TimeCalculator timeCalc = new TimeCalculator(5, 2);

    private int currentGoodIndex;

    /// <summary>
    /// Set once the game has ended for good; Update returns at once, and EndGame uses it so die
    /// runs only once.
    /// </summary>
    private bool reallyEndTheGame;

    public GameObject buttonPrefab;

    public GameObject ZappPrefab;

    public ParticleSystemCleaner goodeffectPrefab;

    [Tooltip("How much time before adding a new button")]
    public float addButtonInterval = 3f;

    [Tooltip("Seconds per unit of distance")]
    public float buttonSpeed = 5f;

    [Tooltip("minimal distance allowed between two tweens. the greater the value, the bigger the space")]
    public float minDistanceBetween2 = 1.27f;

    /// <summary> maximum buttons that can be at screen, after it is reached the game is lost </summary>
    public int maxButtons = 30;

    /// <summary>
    /// Buttons that count toward maxButtons and whose destinations isTooClose checks; selected,
    /// merged-away and final-frame buttons are taken out of it.
    /// </summary>
    public List<ButtonObject> buttons = new List<ButtonObject>();

    /// <summary> buttons are added faster once a hidden key or touch combination was used </summary>
    private bool hardMode;

    /// <summary>
    /// Picks the starting frame of each spawned button and is reset whenever its rule runs out of
    /// numbers.
    /// </summary>
    private Randomizer rndNumber;

    private SoundManager sManager;

    private SoundClip goodFXClip;

    private SoundClip badFXClip;

    private SoundClip clickFXClip;

    private SoundClip bgClip;

    /// <summary>
    /// Set on a win or on losing the last life, after which Update does nothing.
    /// </summary>
    private bool isEnd;

    /// <summary>
    /// Buttons created by a merge; each is taken out again when its own pair is cleaned up in
    /// Update.
    /// </summary>
    private List<GameObject> completedButtons = new List<GameObject>();

    /// <summary>
    /// Two selected buttons and the tweens moving each one to the other's position; Update reads
    /// the tweens' progress to decide when to resolve the pair.
    /// </summary>
    [Serializable]
    public struct ButtonPair
    {
        public ObjectSequence button1;

        public ObjectSequence button2;

        public Tweener tween1;

        public Tweener tween2;

        public bool isFinal;

        public ButtonPair(ObjectSequence b1, ObjectSequence b2, Tweener t1, Tweener t2)
        {
            this.button1 = b1;
            this.button2 = b2;
            this.tween1 = t1;
            this.tween2 = t2;
            isFinal = false;
        }
    }

    /// <summary>
    /// The sound manager is reset before any clip is registered. The randomizer range is 1 to
    /// BUTTONS_SPRITES - 1, and addButton subtracts one to get the starting frame. InvokeRepeating
    /// finds addButton by its name string, so renaming the method stops spawning. A delay of 0
    /// spawns the first button at once and then one every addButtonInterval seconds.
    /// </summary>
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.Play(bgClip).loop = true;
        reallyEndTheGame = false;

        rndNumber = new Randomizer(1, BUTTONS_SPRITES - 1);
        InvokeRepeating("addButton", 0, addButtonInterval);
    }

    /// <summary>
    /// Adds a button
    /// </summary>
    private void addButton()
    {
        // Reaching maxButtons loses the game: every tween stops and the click handlers are removed
        // so no new pair can form. The spawn timer is cancelled, and die(0) reports the loss.
        if (buttons.Count >= maxButtons)
        {
            DOTween.KillAll(false);

            Debug.Log("End game bad!");
            foreach (ButtonObject b in buttons)
            {
                if (b.GetComponent<MouseEventSystem>() != null)
                {
                    Destroy(b.GetComponent<MouseEventSystem>());
                }
            }

            CancelInvoke();
            die(0);
            //END GAME!!!
            return;
        }

        GameObject newButton = Instantiate(buttonPrefab);
        newButton.name = "button" + buttons.Count;

        Vector3 startPosition = new Vector3(UnityEngine.Random.Range(MIN_START_X, MAX_START_X), START_Y);
        if (!rndNumber.randomRule.hasNumbersLeft())
        {
            rndNumber.randomRule.Reset();
        }
        uint rndFrame = (uint)rndNumber.getRandom() - 1;  // the randomizer gives 1 or 2, the child index is 0 or 1

        newButton.GetComponent<ObjectSequence>().CurrentChildIndex = rndFrame;

        newButton.transform.position = startPosition;
        // moveButton runs before the button is added to buttons, so the new button's own
        // destination takes no part in the spacing check.
        moveButton(newButton);
        // The shake goes on the visible child and not the root, so it plays on top of the root's
        // DOMove; SetLoops(-1) repeats it without end.
        newButton.GetComponent<ObjectSequence>().CurrentChild.transform.DOShakePosition(10f, new Vector3(0.1f, 0f)).SetEase(Ease.Linear).SetLoops(-1);

        //add callbeck for mouse down
        newButton.AddComponent<MouseEventSystem>().MouseEvent += buttonClick;

        buttons.Add(newButton.GetComponent<ButtonObject>());
    }

    /// <summary>
    /// Draws random targets inside the MIN/MAX_TARGET rectangle until isTooClose accepts one. It
    /// then stores the target in destionation so later checks see it, and tweens the button there
    /// over a time the calculator gives for the start and target positions.
    /// </summary>
    private void moveButton(GameObject button)
    {
        TimeCalculator calculator = new TimeCalculator(10, buttonSpeed);

        Vector3 targetPosition = new Vector3();
        bool foundTarget = false;
        // Every pass draws a new point, so the number of tries grows with how crowded the listed
        // destinations are.
        while (!foundTarget)
        {
            //create a random position
            targetPosition = new Vector3(UnityEngine.Random.Range(MIN_TARGET_X, MAX_TARGET_X), UnityEngine.Random.Range(MIN_TARGET_Y, MAX_TARGET_Y));
            foundTarget = !isTooClose(targetPosition);
        }
        button.GetComponent<ButtonObject>().destionation = targetPosition;
        button.transform.DOMove(targetPosition, calculator.calcTime(button.transform.position, targetPosition));
    }

    /// <summary>
    /// Returns true as soon as one listed destination is nearer than minDistanceBetween2, and false
    /// for an empty list. Example: with the default 1.27, a destination 1.0 away rejects the point,
    /// and one 1.5 away does not.
    /// </summary>
    private bool isTooClose(Vector3 targetPosition)
    {
        foreach (ButtonObject b in buttons)
        {
            if (Vector3.Distance(b.destionation, targetPosition) < minDistanceBetween2)
            {
                //this is too close, should not move here
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only a mouse-down while canClick is true counts. An outline component on the current child
    /// marks a selected button: without one, the button goes into the first free slot; with one,
    /// the click deselects it.
    /// </summary>
    private void buttonClick(GameObject myTarget, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            ObjectSequence myBut = myTarget.GetComponent<ObjectSequence>();
            _2dxFX_Outline outline = myBut.CurrentChild.GetComponent<_2dxFX_Outline>();
            sManager.Play(clickFXClip);
            if (outline == null)
            {
                // The first pick is remembered and outlined; nothing else happens until a second
                // button is picked.
                if (selectedButtons[0] == null)
                {
                    selectedButtons[0] = myBut;
                    outline = myBut.CurrentChild.AddComponent<_2dxFX_Outline>();
                    outline._OutLineSpread = 0.0011f;
                    outline._ColorX = new Color(9f / 255f, 0f / 255f, 255f / 255f);
                }
                else if (selectedButtons[1] == null)
                {
                    //second button
                    outline = myBut.CurrentChild.AddComponent<_2dxFX_Outline>();
                    outline._OutLineSpread = 0.0011f;
                    outline._ColorX = new Color(9f / 255f, 0f / 255f, 255f / 255f);
                    // Filling the second slot resolves the selection right away, so slot 1 never
                    // keeps a value between clicks.
                    selectedButtons[1] = myBut;
                    doCheck();
                }
            }
            else
            {
                //already contain outline
                //unslect it
                selectedButtons[0] = null;
                // Only slot 0 can hold an outlined button between clicks, so clearing slot 0 is
                // enough to deselect.
                Destroy(outline);
            }
        }
    }

    /// <summary>
    /// Turns the two selected buttons into a pair in flight. Their outlines and click handlers are
    /// removed so neither can be picked again, their sorting order is raised, and each tweens
    /// linearly to where the other stood. Both leave buttons, so they stop counting toward
    /// maxButtons and no longer block destinations.
    /// </summary>
    private void doCheck()
    {
        ObjectSequence button1 = selectedButtons[0];
        ObjectSequence button2 = selectedButtons[1];
        Destroy(button1.CurrentChild.GetComponent<_2dxFX_Outline>());
        Destroy(button2.CurrentChild.GetComponent<_2dxFX_Outline>());

        canClick = false;
        Destroy(button1.gameObject.GetComponent<MouseEventSystem>());
        Destroy(button2.gameObject.GetComponent<MouseEventSystem>());
        //sprites that are animateing should change sorting order
        button1.CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 1;
        button2.CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 1;

        // Stops the tween toward the resting spot so it does not compete with the swap;
        // DOKill(false) leaves the buttons where they are.
        button1.gameObject.transform.DOKill(false);
        button2.gameObject.transform.DOKill(false);

        Vector3 _b1pos = button1.transform.position;
        Vector3 _b2pos = button2.transform.position;
        buttons.Remove(button1.GetComponent<ButtonObject>());
        buttons.Remove(button2.GetComponent<ButtonObject>());

        // Both tweens share this duration, which lets Update compare either tween against half of
        // tween1's duration.
        float time = timeCalc.calcTime(_b1pos, _b2pos);
        Tweener tween1 = button1.gameObject.transform.DOMove(_b2pos, time).SetEase(Ease.Linear);
        Tweener tween2 = button2.gameObject.transform.DOMove(_b1pos, time).SetEase(Ease.Linear);
        pairsToCheck.Add(new ButtonPair(button1, button2, tween1, tween2));
        canClick = true;
        selectedButtons = new ObjectSequence[2];
    }

    /// <summary>
    /// Every frame this checks the hard-mode input, counts final-frame buttons toward the win, and
    /// resolves every pair whose swap is half done. A resolved pair merges, costs a life or just
    /// vanishes, and the buttons of resolved pairs are destroyed at the end.
    /// </summary>
    private void Update()
    {
        if (reallyEndTheGame)
        {
            return;
        }
        if (isEnd)
        {
            //we don't want the game to end before we finish the results screen
            return;
        }
        if (!hardMode)
        {
            // && binds tighter than ||, so this means Left Ctrl and H held together, or exactly
            // four touches.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H) || Input.touchCount == 4)
            {
                hardMode = true;
                addButtonInterval = 1;
                // Cancelling by name stops only the spawn timer, which restarts at once with the
                // one-second interval; hardMode keeps this from running twice.
                CancelInvoke("addButton");
                InvokeRepeating("addButton", 0, addButtonInterval);
            }
        }

        List<ButtonObject> toRemove = new List<ButtonObject>();
        foreach (ButtonObject b in buttons)
        {
            if (b != null)
            {
                // A button on frame 2 comes from merging two frame-1 buttons and counts as one
                // collected; dropping it from buttons also keeps it from being counted again.
                if (b.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex == BUTTONS_SPRITES - 1)
                {
                    //little hack to remove this obj from the list
                    toRemove.Add(b);
                    Debug.Log("Found a final bubble!");
                    currentGoodIndex++;
                    // The win stops the tweens of all listed buttons, cancels spawning and removes
                    // clicks before EndGame.
                    if (currentGoodIndex >= BUTTONS_TO_COLLECT)
                    {
                        canClick = false;
                        foreach (var item in buttons)
                        {
                            DOTween.Kill(item.GetComponent<ObjectSequence>().CurrentChild.transform);
                            DOTween.Kill(item.transform);
                        }
                        CancelInvoke();
                        isEnd = true;
                        foreach (ButtonObject button in buttons)
                        {
                            if (button.GetComponent<MouseEventSystem>() != null)
                            {
                                Destroy(button.GetComponent<MouseEventSystem>());
                            }
                        }
                        EndGame();
                    }
                }
            }
        }

        // Removal waits until after the loop, because changing a List inside a foreach over it
        // throws.
        foreach (ButtonObject b in toRemove)
        {
            buttons.Remove(b);
        }

        //to remove these from pair check if and only if done
        Vector3 pPos = Vector3.zero;
        List<ButtonPair> pairsToRemove = new List<ButtonPair>();

        foreach (ButtonPair p in pairsToCheck)
        {
            // With equal durations this fires when the buttons meet midway. Example: a 2-second
            // swap resolves after 1 second has elapsed.
            if
            (
                p.tween1.Elapsed() >= (p.tween1.Duration() / 2) ||
                p.tween2.Elapsed() >= (p.tween1.Duration() / 2)
            )
            {
                Debug.Log(p.isFinal);
                // A merged button or a zap appears where button1 is at this moment.
                pPos = (p.button1.gameObject.transform.position);
                uint child;
                if (!p.isFinal && p.button1 != null && p.button2 != null)
                {
                    // Equal frames merge into the next frame, so 0 and 0 give 1, and 1 and 1 give
                    // 2. Different frames give the marker BUTTONS_SPRITES, which creates no
                    // button, and cost a life.
                    if (p.button1.CurrentChildIndex == p.button2.CurrentChildIndex)
                    {
                        child = p.button1.CurrentChildIndex + 1;
                    }
                    else
                    {
                        child = BUTTONS_SPRITES;
                        sManager.Play(badFXClip);
                        // Losing the last life ends the game at once, and the return leaves the
                        // remaining pairs and their buttons untouched.
                        if (lifeHUD.decreaseLifes() == 0)
                        {
                            isEnd = true;
                            reallyEndTheGame = true;
                            //we are doomed
                            DOTween.KillAll(false);
                            Debug.Log("End game bad!");
                            foreach (ButtonObject b in buttons)
                            {
                                if (b.GetComponent<MouseEventSystem>() != null)
                                {
                                    Destroy(b.GetComponent<MouseEventSystem>());
                                }
                            }
                            CancelInvoke();
                            die(0);
                            //END GAME!!!
                            return;
                        }
                    }
                }
                else
                {
                    child = BUTTONS_SPRITES;
                }
                // The swap tweens are killed and the buttons leave the list here; the objects
                // themselves are destroyed in the cleanup loop below.
                if (p.button1 != null)
                {
                    DOTween.Kill(p.button1.transform);
                    buttons.Remove(p.button1.GetComponent<ButtonObject>());
                }

                if (p.button2 != null)
                {
                    DOTween.Kill(p.button2.transform);
                    buttons.Remove(p.button2.GetComponent<ButtonObject>());
                }
                pairsToRemove.Add(p);

                if (p.button1 != null && p.button2 != null)
                {
                    // Only a matching pair spawns a merged button, at pPos with the zap effect.
                    // Unless the pair is marked final, the new button gets a target and a click
                    // handler and rejoins buttons, where a frame-2 result is counted on the next
                    // frame.
                    if (child < BUTTONS_SPRITES)
                    {
                        Instantiate(ZappPrefab, pPos, new Quaternion());
                        Debug.Log("Should unite 2 buttons");
                        GameObject newButton = Instantiate(buttonPrefab);
                        newButton.name = "button" + buttons.Count;

                        newButton.GetComponent<ObjectSequence>().CurrentChildIndex = child;

                        newButton.transform.position = pPos;
                        completedButtons.Add(newButton);

                        if (!p.isFinal)
                        {
                            moveButton(newButton);
                            if (child < BUTTONS_SPRITES)
                            {
                                //add callbeck for mouse down
                                newButton.AddComponent<MouseEventSystem>().MouseEvent += buttonClick;
                            }
                            buttons.Add(newButton.GetComponent<ButtonObject>());
                        }
                    }
                    else
                    {
                        Debug.Log("Yellow face, explode the 2 buttons");
                    }
                }
            }
        }

        // Cleanup runs after the scan so that pairsToCheck is not changed while it is enumerated.
        foreach (ButtonPair p in pairsToRemove)
        {
            //we have a final button from this pair!
            if (p.button1 != null && p.button2 != null)
            {
                // These are still the old buttons' frames, so equality here means this pair
                // merged.
                if (p.button1.CurrentChildIndex == p.button2.CurrentChildIndex)
                {
                    //good
                    sManager.Play(goodFXClip);
                    // Each pair's effect appears where its button1 is, as its zap did.
                    Instantiate(goodeffectPrefab, p.button1.transform.position, new Quaternion());
                }
            }
            // Each old button is dropped from completedButtons if a merge created it, then
            // unhooked from buttonClick and destroyed.
            if (p.button1 != null)
            {
                if (completedButtons.Contains(p.button1.gameObject))
                {
                    completedButtons.Remove(p.button1.gameObject);
                }
                p.button1.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= buttonClick;
                Destroy(p.button1.gameObject);
            }
            if (p.button2 != null)
            {
                if (completedButtons.Contains(p.button2.gameObject))
                {
                    completedButtons.Remove(p.button2.gameObject);
                }
                p.button2.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= buttonClick;
                Destroy(p.button2.gameObject);
            }

            // Remove on a list of structs matches by field values, so the copy collected above
            // finds its entry.
            pairsToCheck.Remove(p);
        }
    }

    /// <summary>
    /// assumes this is called after the 10th button "scored" by the player
    /// </summary>
    private void EndGame()
    {
        // Setting both flags keeps Update returning early from now on, and the guard makes die(1)
        // run only once.
        if (!reallyEndTheGame)
        {
            isEnd = true;
            reallyEndTheGame = true;
            DOTween.KillAll(false);
            Debug.Log("End game good!");
            die(1);
            //END GAME!!!
        }
    }
}
