/*
 * Editor-executing component holding an audio clip array; Awake and Update do nothing.
 */
using EduUtils.Sound;
using UnityEngine;

[ExecuteInEditMode]
public class AddStandaloneSounds : MonoBehaviour
{
	public AudioClip[] sounds;

	void Awake()
	{
	}

    void Update ()
    {

	}
}
