/*
 * Holds a destination vector and records, in Awake, when the object was created.
 */
using UnityEngine;

public class ButtonObject : MonoBehaviour
{
    public Vector3 destionation;
    public float createdTime;

    public void Awake()
    {
        createdTime = Time.time;
    }
}
