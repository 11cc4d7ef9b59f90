/*
 * Holds one question's correct answer, wrong answers, camera position and tag.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyQuestion
{
    public GameObject goodAnswer;
    public GameObject[] badAnswers;
    public Transform cameraPosition;
    public string tag;
}
