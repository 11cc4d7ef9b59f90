/*
 * Runs a two-stage pie game: a prompt asks for a number of pies, the player moves that many pies
 * onto plates, then picks the jar of the named jam. putQ draws the count and the jam and opens pie
 * clicks. PieClicked fills plates and, once the count is met, hands input to the jars. JarClicked
 * starts PutJamsOnPlates, which animates a spoon for each plated pie and then ends the game or
 * restores the pies and calls putQ. canClickPies and canClickJars decide which stage takes input,
 * and wrong clicks cost lives.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class GemPieMaker : MainGameScript{
    //SoundClips
    public AudioClip bgSound, goodFxSound, badFxSound;
    /// <summary>
    /// Count prompts sit at index count − 1, and jam prompts start at index 3, at 3 + jam index.
    /// </summary>
    public AudioClip[] speechFX;
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip bgClip;
    private AudibleSound reListenSound;
    
    public LifeHUD lifeHUD;
    public GameObject relistenButton;
    public GameObject goodEffectPrefab;
    public GameObject badEffectPrefab;
    public GameObject[] jars;
    public GameObject[] leftPies;
    public ObjectSequence[] spoons;
    public Transform[] spoonTransforms;

    /// <summary>
    /// Plate pies, plate jams, filled pies, spoons and spoonToMovePositions are indexed by pie
    /// slot. Each needs as many entries as the largest count putQ can draw, which is
    /// leftPies.Length.
    /// </summary>
    public GameObject[] platePies;
    public MultiDimensionalSpriteArray[] plateJams;

    public ObjectSequence[] filledPies;

    public Transform[] spoonToMovePositions;
    /// <summary>
    /// At most one is true at a time, and both are false while animations run.
    /// </summary>
    public bool canClickJars, canClickPies = false;

    public int toAsk = 5;
    private int asked = 0;

    private Randomizer rndJam;
    private Randomizer rndNumberOfPie;
    /// <summary>
    /// currentPieNumber counts from 1, while currentJamIndex is a zero-based index into jars.
    /// </summary>
    private int currentPieNumber, currentJamIndex;
    private int piesClicked = 0;
    private List<GameObject> clickedPies;
    private List<GameObject> clickedJars;
    private int currentPlateIndex;
    /// <summary>
    /// Recorded in Start so PutJamsOnPlates can return each spoon to its starting height.
    /// </summary>
    private float[] spoonInitialPositionY;

    // Start is called before the first frame update
    void Start(){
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

        foreach (GameObject obj in leftPies){
            obj.GetOrAddComponent<MouseEventSystem>().MouseEvent += PieClicked;
        }

        foreach (GameObject jar in jars){
            jar.GetOrAddComponent<MouseEventSystem>().MouseEvent += JarClicked;
        }

        // Both draws start at 1. The jam draw is reduced by 1, and the pie count is used as it is.
        rndJam = new Randomizer(1, jars.Length, false);
        rndNumberOfPie = new Randomizer(1, leftPies.Length, false);

        spoonInitialPositionY = new float[spoons.Length];
        for (int i = 0; i < spoonInitialPositionY.Length; i++){
            spoonInitialPositionY[i] = spoons[i].transform.position.y;
        }

        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        putQ();
    }

    void RelistenButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseClick){
            if (canClickPies || canClickJars){
                if (reListenSound != null){
                    if (!reListenSound.isPlaying){
                        reListenSound.Play();
                    }
                }
                else{
                    // During the pie stage the count prompt is replayed, and during the jar stage
                    // the jam prompt.
                    if (!canClickJars){
                        reListenSound =  sManager.Play(speechFXClip[currentPieNumber - 1]);
                        Debug.Log("Asking for " + currentPieNumber + " pies");
                    }
                    else{
                        reListenSound = sManager.Play(speechFXClip[3 + currentJamIndex]);
                        Debug.Log("Pie of type " + jars[currentJamIndex].name);
                    }
                }
            }
        }
    }

    private System.Collections.IEnumerator AnimateJam(int plateIndex, float waitTime){
        yield return new WaitForSeconds(waitTime);
        spoons[plateIndex].transform.DORotate(new Vector3(0, 0, 35f), 1f).SetEase(Ease.Linear);
    }

    private void JarClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseClick && canClickJars && !clickedJars.Contains(target)){
            // A jar is correct when its position in jars equals the drawn jam index.
            if (System.Array.IndexOf(jars, target) == currentJamIndex){
                Debug.Log("GOOD JAR CLICK");
                sManager.Play(goodFXClip);
                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                canClickJars = false;
                // The outline marks the chosen jar until PutJamsOnPlates clears it for the next
                // question.
                target.GetComponent<_2dxFX_Outline>().enabled = true;
                StartCoroutine(PutJamsOnPlates());
            }
            else{
                Debug.Log("BAD JAR CLICK");
                sManager.Play(badFXClip);
                Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);
                // A wrong jar is recorded so clicking it again costs nothing.
                clickedJars.Add(target);
                int currentLife = lifeHUD.decreaseLifes();
                if (currentLife == 0){
                    Debug.Log("END GAME BAD");
                    canClickJars = false;
                    die(0);
                }
            }
        }
    }

    private System.Collections.IEnumerator PutJamsOnPlates(){
        // Slots run one after another. The spoon takes the jam's sprite, descends for 1 s and
        // tilts 15° after a 1 s delay, so the 1.3 s wait covers both tweens.
        for (int i = 0; i < currentPieNumber; i++){
            spoons[i].setCurrentChildIndex(currentJamIndex);
            spoons[i].transform.DOMoveY(spoonToMovePositions[i].position.y, 1f).SetEase(Ease.Linear);
            spoons[i].transform.DORotate(new Vector3(0, 0, 15f), .3f).SetEase(Ease.Linear).SetDelay(1f);
            yield return new WaitForSeconds(1.3f);
            // A fresh local each pass, so every rise callback re-enables its own spoon.
            SpriteRenderer spoonRenderer = spoons[i].CurrentChild.GetComponent<SpriteRenderer>();
            spoonRenderer.enabled = false;
            // With the spoon hidden, the plate jam appears and switches to child 1 after 0.3 s.
            // The spoon then tilts back and rises after a 0.3 s delay, and the jam is reset to
            // child 0 and hidden so it can be reused.
            plateJams[i].elements[currentJamIndex].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            plateJams[i].elements[currentJamIndex].setCurrentChildIndex(1);
            spoons[i].transform.DORotate(Vector3.zero, .3f).SetEase(Ease.Linear);
            spoons[i].transform.DOMoveY(spoonInitialPositionY[i], 1f).SetEase(Ease.Linear).SetDelay(.3f).OnComplete(()=>{
                spoonRenderer.enabled = true;
            });
            yield return new WaitForSeconds(.3f);
            plateJams[i].elements[currentJamIndex].setCurrentChildIndex(0);
            plateJams[i].elements[currentJamIndex].gameObject.SetActive(false);
            
            // The plain plate pie is swapped for the filled pie showing the jam's child.
            filledPies[i].gameObject.SetActive(true);
            platePies[i].SetActive(false);
            filledPies[i].setCurrentChildIndex(currentJamIndex);
            Instantiate(goodEffectPrefab, filledPies[i].transform.position, Quaternion.identity);
        }
        
        yield return new WaitForSeconds(2f);
        // putQ already raised asked, so with toAsk 5 the fifth finished set ends the game.
        if (asked >= toAsk){
            Debug.Log("END GAME GOOD");
            canClickPies = false;
            canClickJars = false;
            die(1);
        }
        else{
            // Resets the scene for the next question: outline off, filled pies hidden, all left
            // pies shown.
            jars[currentJamIndex].GetComponent<_2dxFX_Outline>().enabled = false;
            for (int i = 0; i < currentPieNumber; i++){
                filledPies[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < leftPies.Length; i++){
                if (!leftPies[i].activeSelf){
                    leftPies[i].SetActive(true);
                }
            }
            
            putQ();
        }
    }

    private void PieClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseClick && canClickPies && !clickedPies.Contains(target)){
            piesClicked++;
            // piesClicked counts every accepted click. Each click up to the count fills the next
            // plate.
            if (piesClicked <= currentPieNumber){
                
                Debug.Log("GOOD PIE CLICK");
                sManager.Play(goodFXClip);
                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                platePies[currentPlateIndex].SetActive(true);
                currentPlateIndex++;
                // Keeps the index on the last plate. With 3 plates, the third click makes it 3,
                // which becomes 2.
                if (currentPlateIndex > platePies.Length - 1){
                    currentPlateIndex = platePies.Length - 1;
                }

                // Hiding the pie also takes it out of further clicks.
                target.SetActive(false);
                if (piesClicked == currentPieNumber){
                    Debug.Log("ACTIVATE JARS");
                    canClickPies = false;
                    canClickJars = true;
                    // The jam prompt plays only once the pies are placed.
                    reListenSound = sManager.Play(speechFXClip[3 + currentJamIndex]);
                }
            }
            else{
                Debug.Log("BAD PIE CLICK");
                sManager.Play(badFXClip);
                Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);
                clickedPies.Add(target);
                int currentLife = lifeHUD.decreaseLifes();
                if (currentLife == 0){
                    Debug.Log("END GAME BAD");
                    canClickPies = false;
                    die(0);
                }
            }
        }
    }

    private void putQ(){
        asked++;
        
        // Clears the per-question counters and clicked lists. Each pool is refilled when spent.
        piesClicked = 0;
        currentPlateIndex = 0;
        clickedPies = new List<GameObject>();
        clickedJars = new List<GameObject>();
        if (!rndNumberOfPie.randomRule.hasNumbersLeft()){
            rndNumberOfPie.randomRule.Reset();
        }
        currentPieNumber = rndNumberOfPie.getRandom(); 
        reListenSound = sManager.Play(speechFXClip[currentPieNumber - 1]);
        if (!rndJam.randomRule.hasNumbersLeft()){
            rndJam.randomRule.Reset();
        }
        currentJamIndex = rndJam.getRandom() - 1;
        
        Debug.Log("Asking for " + currentPieNumber + " pies of type " + jars[currentJamIndex].name);
        canClickPies = true;
    }
}
