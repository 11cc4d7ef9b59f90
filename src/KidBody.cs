/*
 * Shows one kid who can sit or stand, choosing per pose among parallel sequences for head, body
 * look, shirt number and dots. Init draws a look index from a randomizer that all kids share and
 * sits the kid down. Setting NumberOnShirt and each pose change call enforceApperance, so the
 * current pose shows that look and number. A sad face is allowed only while standing and returns
 * to sitting after sadFaceBlock seconds.
 */
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KidBody : MonoBehaviour
{
    public float sadFaceBlock = 0.5f;

    /// <summary>
    /// 0 == standing
    /// 1 == sitting
    /// </summary>
    public ObjectSequence body;

    public ObjectSequence[] head;

    public ObjectSequence[] number;

    public ObjectSequence[] dots;

    public ObjectSequence[] bodyAppierences;

    public KidHead[] headStateUp;

    public KidHead[] headStateDown;

    private bool _isStandin;

    /// <summary>
    /// Indexed by body.CurrentChildIndex, so headStateUp serves standing (0) and headStateDown
    /// serves sitting (1); the order of the Adds in Awake matters.
    /// </summary>
    private List<KidHead[]> headStates = new List<KidHead[]>();

    /// <summary>
    /// Static, so every kid draws its look from the same randomizer.
    /// </summary>
    private static Randomizer headRandom;

    private static Randomizer bodyIndexRandom;

    private int appieranceIndex;

    private int _numberOnShirt;

    public bool isStanding
    {
        get
        {
            return _isStandin;
        }
    }

    public int NumberOnShirt
    {
        get
        {
            return _numberOnShirt;
        }
        set
        {
            _numberOnShirt = value;
            enforceApperance();
        }
    }

    private void Awake()
    {
        headStates.Add(headStateUp);
        headStates.Add(headStateDown);
        Init();
    }

    public void Init()
    {
        if (headRandom == null)
        {
            headRandom = new Randomizer(head[0].children);
        }
        if (!headRandom.randomRule.hasNumbersLeft())
        {
            headRandom.randomRule.Reset();
        }
        appieranceIndex = headRandom.getRandom();

        Sit();
    }

    /// <summary>
    /// Only the entries for the current pose are updated, so each pose change must call this again.
    /// </summary>
    private void enforceApperance()
    {
        head[body.CurrentChildIndex].setCurrentChildIndex(appieranceIndex);
        bodyAppierences[body.CurrentChildIndex].setCurrentChildIndex(appieranceIndex);

        number[body.CurrentChildIndex].setCurrentChildIndex(_numberOnShirt);

        dots[body.CurrentChildIndex].setCurrentChildIndex(_numberOnShirt);
    }

    private void Sit()
    {
        _isStandin = false;
        body.setCurrentChildIndex(1);
        enforceApperance();
        //headstate, body = 1, head = appieranceIndex
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = false;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = true;
    }

    public void doHappyFace()
    {
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = false;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = true;
    }

    public void doSadFace()
    {
        if (!isStanding)
        {
            Debug.LogWarning("Kid should not have sad face while sitting!");
            return;
        }
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = true;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = false;
        StartCoroutine(sadFaceReset());
    }

    private IEnumerator sadFaceReset()
    {
        yield return new WaitForSeconds(sadFaceBlock);
        Sit();
    }

    public void Stand()
    {
        _isStandin = true;
        body.setCurrentChildIndex(0);
        enforceApperance();
    }
}
