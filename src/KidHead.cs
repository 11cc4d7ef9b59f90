/*
 * Holds the sad and happy head sprites that KidBody switches between.
 */
using UnityEngine;

public class KidHead : MonoBehaviour
{
    public SpriteRenderer sadHead;

    public SpriteRenderer happyHead;
}
