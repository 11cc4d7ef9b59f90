/*
 * Keeps the camera's x and z and copies the bubble's y each frame, clamped between 0 and
 * maxYPosition; with the default, a bubble at y 80 puts the camera at 74.9 and one at y -3 puts it
 * at 0.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform bubbleTransform;
    public float maxYPosition = 74.9f;

    private Vector3 newPosition;
    
    // Update is called once per frame
    void Update()
    {
        newPosition = new Vector3(transform.position.x, bubbleTransform.position.y, transform.position.z);

        if (newPosition.y > maxYPosition)
        {
            newPosition.y = maxYPosition;
        }
        else if (newPosition.y < 0)
        {
            newPosition.y = 0;
        }

        transform.position = newPosition;
    }
}
