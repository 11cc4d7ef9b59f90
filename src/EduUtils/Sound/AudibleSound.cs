using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// One playing (or played) sound; it can be stopped and played again.
	/// </summary>
	public class AudibleSound
	{
		private readonly AudioSource source;
		private readonly SoundClip clip;

		internal AudibleSound(AudioSource source, SoundClip clip)
		{
			this.source = source;
			this.clip = clip;
		}

		public bool loop
		{
			get { return source != null && source.loop; }
			set
			{
				if (source != null)
				{
					source.loop = value;
				}
			}
		}

		public bool isPlaying
		{
			get { return source != null && source.isPlaying; }
		}

		/// <summary>
		/// Length of the clip in seconds.
		/// </summary>
		public float Length
		{
			get { return clip.clip.length; }
		}

		/// <summary>
		/// Plays the clip from its start.
		/// </summary>
		public void Play()
		{
			if (source == null)
			{
				return;
			}
			source.clip = clip.clip;
			source.volume = clip.RelativeVolume;
			source.Play();
		}

		public void Stop()
		{
			if (source != null)
			{
				source.Stop();
			}
		}

		internal void Release()
		{
			Stop();
			if (source != null)
			{
				Object.Destroy(source);
			}
		}
	}
}
