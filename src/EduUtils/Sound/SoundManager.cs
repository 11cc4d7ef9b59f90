using System;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// Plays clips through AudioSources on a GameObject of its own, made on first use.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		private static SoundManager instance;

		private readonly List<AudibleSound> sounds = new List<AudibleSound>();

		/// <summary>
		/// The manager, made anew when there is none or the old one was destroyed.
		/// </summary>
		public static SoundManager getInstance()
		{
			if (instance == null)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return instance;
		}

		/// <summary>
		/// Stops every sound played so far and forgets them.
		/// </summary>
		public static void reset()
		{
			if (instance == null)
			{
				return;
			}
			foreach (AudibleSound sound in instance.sounds)
			{
				sound.Release();
			}
			instance.sounds.Clear();
		}

		/// <summary>
		/// Registers a clip in a group (BACKGROUND, SFX, VOICE) and returns its handle.
		/// </summary>
		public SoundClip addSound(AudioClip clip, string group)
		{
			return new SoundClip(clip);
		}

		/// <summary>
		/// Plays the clip at its relative volume on an AudioSource of its own.
		/// </summary>
		public AudibleSound Play(SoundClip clip)
		{
			AudibleSound sound = new AudibleSound(gameObject.AddComponent<AudioSource>(), clip);
			sounds.Add(sound);
			sound.Play();
			return sound;
		}
	}
}
