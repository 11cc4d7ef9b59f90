using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// A clip known to the SoundManager, with the volume it plays at.
	/// </summary>
	public class SoundClip
	{
		internal readonly AudioClip clip;

		public float RelativeVolume { get; set; }

		internal SoundClip(AudioClip clip)
		{
			this.clip = clip;
			RelativeVolume = 1f;
		}
	}
}
