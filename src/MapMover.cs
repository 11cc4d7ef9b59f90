/*
 * Moves this object left by speed every frame. Past the x limit it calls bird.doneGame once and
 * disables itself.
 */
using UnityEngine;

public class MapMover : MonoBehaviour
{
    public BirdieControler bird;
    public float speed = 0.1f;
    void Update()
    {
        if (transform.position.x >= -134.1f)
        {

            transform.position -= new Vector3(speed, 0, 0);
        }
        else
        {
            bird.doneGame();
            enabled = false;
        }
    }
}
