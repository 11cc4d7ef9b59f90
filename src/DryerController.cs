/*
 * Aims the dryer at the pointer each frame. While the mouse button or Space is held, it shows the
 * dryer effect, loops the fan sound held in BubbleMover.fanSound and pushes the bubble's
 * Rigidbody2D. The fan sound field is shared with BubbleMover, which stops and clears it when the
 * bubble hits an obstacle.
 */
using EduUtils.Common;
using UnityEngine;

public class DryerController : MonoBehaviour
{
    public BubbleMover mainScript;
    public Transform bubbleTransform;
     public Rigidbody2D bubbleRigidbody;
    public Transform dryerObjectTransform;
    public GameObject dryerEffect;

    public float forceToAdd = 1;

    private bool isFlipped = false;
    
    // Update is called once per frame
    void Update()
    {
        var newPos = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);

        // Zeroing z keeps the aim target in the 2D plane rather than at the camera's depth.
        newPos.z = 0;

        transform.LookAt2D(newPos);
        
        // The y scale is mirrored while the dryer is left of the bubble; isFlipped limits the
        // scale write to the frame where the side changes.
        if (dryerObjectTransform.position.x < bubbleTransform.position.x && !isFlipped)
        {
            isFlipped = true;
            dryerObjectTransform.localScale = new Vector3(1, -1, 1);
        }

        else if (dryerObjectTransform.position.x >= bubbleTransform.position.x && isFlipped)
        {
            isFlipped = false;
            dryerObjectTransform.localScale = new Vector3(1, 1, 1);
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            if (!dryerEffect.activeSelf)
            {
                dryerEffect.SetActive(true);

                // A null fanSound means no sound is held yet or BubbleMover cleared it after a
                // hit, so a new looping sound is started; otherwise the held one is restarted.
                if (mainScript.fanSound == null)
                {
                    mainScript.fanSound = mainScript.sManager.Play(mainScript.fanFXClip);
                    mainScript.fanSound.loop = true;
                }
                else
                {
                    mainScript.fanSound.Play();
                    mainScript.fanSound.loop = true;
                }
            }
        }
        
        if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Space))
        {
            if (dryerEffect.activeSelf)
            {
                dryerEffect.SetActive(false);
                if(mainScript.fanSound!=null){
                    mainScript.fanSound.Stop();
                    mainScript.fanSound = null;
                }
            }
        }

        if (dryerEffect.activeSelf)
        {
            // The force points against this object's right axis and is added on every frame the
            // effect is visible, so its total grows with the number of frames held.
            bubbleRigidbody.AddForce(transform.right * forceToAdd * -1);
        }
    }
}
