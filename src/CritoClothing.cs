/*
 * Drives a dress-up screen that shows one clothing category (tab) at a time. For the current
 * clothTabIndex, left and right carousels of three sprite holders scroll through garment pictures.
 * Tapping a holder copies its picture onto the matching side of the character in critoClothes.
 * Bottom buttons step between tabs, hiding the old tab's carousels, rating its star and showing
 * the new tab. canClick is off while a carousel slides so its tweens cannot overlap, and the
 * finish button ends the game with die(1) once at least one garment has been put on.
 */
using System;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.Events.System_Event;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CritoClothing : MainGameScript{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip clickFxSound;

    public ParticleSystemCleaner       goodEffectPrefab;
    /// <summary>
    /// For each tab, a carousel of three holders: index 0 is the one on show, and 1 and 2 wait to
    /// slide in from either side.
    /// </summary>
    public MultiDimensionalSpriteArray[] leftClothes;
    public MultiDimensionalSpriteArray[] rightClothes;
    /// <summary>
    /// Index 0 is the left side and 1 the right side. Elements are indexed by tab, so this array,
    /// the right carousels and stars must all cover every tab in leftClothes.
    /// </summary>
    public MultiDimensionalSpriteArray[] critoClothes;
    public GameObject[]                leftButtons;
    public GameObject[]                rightButtons;
    public GameObject[]                bottomButtons;
    /// <summary>
    /// One star per tab: child 1 marks the open tab, 2 a tab dressed on both sides, and 0 a tab
    /// that is not.
    /// </summary>
    public ObjectSequence[]            stars;
    public GameObject finishButton;
    /// <summary>
    /// Extra earring holder that is kept on the same picture as whichever earring was last chosen.
    /// </summary>
    public ObjectSequence rightSideEaring;

    public bool canClick;

    /// <summary>
    /// Tab currently open; every carousel, dress and star lookup is indexed by it.
    /// </summary>
    private int clothTabIndex;
    /// <summary>
    /// Only tested against zero by the finish button.
    /// </summary>
    private int nrClothOn;
    private SoundManager sManager;
    private SoundClip    goodFXClip;
    private SoundClip    clickFXClip;
    private SoundClip    bgClip;

    void Start(){
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip   = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip            = sManager.addSound(goodFxSound, "SFX");
        clickFXClip           = sManager.addSound(clickFxSound, "SFX");

        sManager.Play(bgClip).loop = true;
        foreach (var obj in leftButtons){
            obj.GetOrAddComponent<MouseEventSystem>().MouseEvent += LeftButtonClicked;
        }

        foreach (var obj in rightButtons){
            obj.GetOrAddComponent<MouseEventSystem>().MouseEvent += RightButtonClicked;
        }

        foreach (var obj in bottomButtons){
            obj.GetOrAddComponent<MouseEventSystem>().MouseEvent += BottomButtonClicked;
        }

        for (var i = 0; i < leftClothes.Length; i++){
            for (var j = 0; j < leftClothes[i].elements.Length; j++){
                leftClothes[i].elements[j].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += LeftClothClicked;
            }
        }

        for (var i = 0; i < rightClothes.Length; i++){
            for (var j = 0; j < rightClothes[i].elements.Length; j++){
                rightClothes[i].elements[j].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += RightClothClicked;
            }
        }

        finishButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += FinishButtonClicked;

        this.putQ();
    }

    private void LeftClothClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            // The holder's current picture index is the garment that gets put on.
            var val = (int) target.GetComponent<ObjectSequence>().CurrentChildIndex;
            DressCrito(0, val);
        }
    }

    private void FinishButtonClicked(GameObject target, MouseEventType type){
        // Not guarded by canClick; the first tap stops listening, so one effect ends the game.
        // nrClothOn counts every dress action, including repeats.
        if (type == MouseEventType.MouseDown && nrClothOn > 0){
            finishButton.GetComponent<MouseEventSystem>().MouseEvent -= FinishButtonClicked;
            sManager.Play(goodFXClip);
            var o = Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity);
            o.ParticleSystemDone += GoodEffectDone;
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target){
        Debug.Log("END GAME GOOD");
        canClick = false;
        die(1);
    }

    private void RightClothClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            var val = (int) target.GetComponent<ObjectSequence>().CurrentChildIndex;
            DressCrito(1, val);
        }
    }

    /// <summary>
    /// The first dress on a side switches that garment slot on, and if both sides of this tab are
    /// then dressed, a celebration effect plays. Later taps only swap the picture.
    /// </summary>
    private void DressCrito(int sideIndex, int clothIndex){
        sManager.Play(clickFXClip);
        this.nrClothOn++;
        var crito = critoClothes[sideIndex].elements[clothTabIndex].gameObject;
        var cloth = critoClothes[sideIndex].elements[clothTabIndex];
        if (!crito.activeSelf){
            crito.SetActive(true);
            if (this.critoClothes[0].elements[this.clothTabIndex].gameObject.activeSelf && this.critoClothes[1].elements[this.clothTabIndex].gameObject.activeSelf){
                // Nothing listens to this effect, so it does not end the game the way the finish
                // effect does.
                Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity);
            }
        }

        cloth.setCurrentChildIndex(clothIndex);
        // Matched by object name: any slot whose name contains Earrings also drives
        // rightSideEaring.
        if (crito.name.Contains("Earrings")){
            rightSideEaring.setCurrentChildIndex(clothIndex);
        }
    }

    private void BottomButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            sManager.Play(clickFXClip);
            canClick = false;
            var val = Array.IndexOf(bottomButtons, target);
            // Hides the old tab before clothTabIndex changes, because ShowOrHideCloths works on
            // the current index.
            ShowOrHideCloths(false);
            // The tab being left gets the full star only if both sides were dressed.
            if (this.critoClothes[0].elements[clothTabIndex].gameObject.activeSelf && this.critoClothes[1].elements[clothTabIndex].gameObject.activeSelf){
                stars[clothTabIndex].setCurrentChildIndex(2);
            } else{
                stars[clothTabIndex].setCurrentChildIndex(0);
            }

            // Button 0 steps back and any other button steps forward. Both directions clamp, so on
            // the first or last tab the same tab reopens.
            if (val == 0){
                clothTabIndex--;
                if (clothTabIndex < 0){
                    clothTabIndex = 0;
                }
            } else{
                clothTabIndex++;
                if (clothTabIndex >= leftClothes.Length){
                    clothTabIndex = leftClothes.Length - 1;
                }
            }

            ShowOrHideCloths(true);
            stars[clothTabIndex].setCurrentChildIndex(1);
            canClick = true;
        }
    }

    private void ShowOrHideCloths(bool isShowing){
        for (var i = 0; i < leftClothes[clothTabIndex].elements.Length; i++){
            leftClothes[clothTabIndex].elements[i].gameObject.SetActive(isShowing);
        }

        for (var i = 0; i < rightClothes[clothTabIndex].elements.Length; i++){
            rightClothes[clothTabIndex].elements[i].gameObject.SetActive(isShowing);
        }
    }

    private void RightButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            var val = Array.IndexOf(rightButtons, target);
            MoveCloths(rightClothes, val);
        }
    }

    private void LeftButtonClicked(GameObject target, MouseEventType type){
        if (type == MouseEventType.MouseDown && canClick){
            var val = Array.IndexOf(leftButtons, target);
            MoveCloths(leftClothes, val);
        }
    }

    /// <summary>
    /// Scrolls the current tab's three-holder carousel in the direction of the tapped button.
    /// </summary>
    private void MoveCloths(MultiDimensionalSpriteArray[] clothes, int btnIndex){
        sManager.Play(clickFXClip);
        // Button 0 scrolls back: holder 2 is parked at holder 1's spot, the shown holder 0 slides
        // up to y 7, and holder 1, set to the previous picture, slides to y 1. Wrap example: with
        // 4 pictures and holder 0 on picture 0, the new holder shows picture 3.
        if (btnIndex == 0){
            canClick                                                                                                                 = false;
            clothes[clothTabIndex].elements[2].transform.position                                                                    = clothes[clothTabIndex].elements[1].transform.position;
            clothes[clothTabIndex].elements[0].transform.DOMoveY( 7f, 0.3f).SetEase(Ease.Linear);
            var nextIndex = (int) clothes[clothTabIndex].elements[0].CurrentChildIndex - 1;
            if (nextIndex < 0){
                nextIndex = clothes[clothTabIndex].elements[0].children.Length - 1;
            }

            clothes[clothTabIndex].elements[1].setCurrentChildIndex(nextIndex);
            // When the slide finishes, the references rotate so the newly shown holder becomes 0,
            // the parked one 1 and the old one 2. canClick stays off until this point, which also
            // keeps clothTabIndex unchanged for the lambda.
            clothes[clothTabIndex].elements[1].transform.DOMoveY( 1f, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
                var temp                 = clothes[clothTabIndex].elements[0];
                clothes[clothTabIndex].elements[0] = clothes[clothTabIndex].elements[1];
                clothes[clothTabIndex].elements[1] = clothes[clothTabIndex].elements[2];
                clothes[clothTabIndex].elements[2] = temp;
                canClick                           = true;
            });
        } else{
            // Any other button scrolls forward: holder 1 is parked at holder 2's spot, holder 0
            // slides down to y -6, and holder 2, set to the next picture (wrapping to 0), slides
            // to y 1.
            canClick                                                                                                                 = false;
            clothes[clothTabIndex].elements[1].transform.position                                                                    = clothes[clothTabIndex].elements[2].transform.position;
            clothes[clothTabIndex].elements[0].transform.DOMoveY(-6f, 0.3f).SetEase(Ease.Linear);
            var nextIndex = (int) clothes[clothTabIndex].elements[0].CurrentChildIndex + 1;
            if (nextIndex >= clothes[clothTabIndex].elements[0].children.Length){
                nextIndex = 0;
            }

            clothes[clothTabIndex].elements[2].setCurrentChildIndex(nextIndex);
            // Rotation for this direction: the shown holder 2 becomes 0, the old 0 becomes 1 and
            // the parked 1 becomes 2.
            clothes[clothTabIndex].elements[2].transform.DOMoveY(1f, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
                var temp                 = clothes[clothTabIndex].elements[0];
                clothes[clothTabIndex].elements[0] = clothes[clothTabIndex].elements[2];
                clothes[clothTabIndex].elements[2] = clothes[clothTabIndex].elements[1];
                clothes[clothTabIndex].elements[1] = temp;
                canClick                           = true;
            });
        }
    }

    /// <summary>
    /// This game has no question rounds, so starting it only opens input.
    /// </summary>
    private void putQ(){
        this.canClick = true;
    }
}
