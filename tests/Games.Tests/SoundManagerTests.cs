/*
 * Plays a one-second clip through the SoundManager singleton. The tests check play time, looping,
 * stop and replay, and the AudioSource volume. They also check that reset stops every sound and
 * removes the AudioSource, and that playing works again afterwards.
 */
using EduUtils.Sound;
using UnityEngine;
using Xunit;

public class SoundManagerTests
{
	static AudibleSound PlayClip(float volume = 1)
	{
		var manager = SoundManager.getInstance();
		// 1000 samples at 1000 Hz last 1 s, so the clip is still playing at 0.9 s and has stopped
		// at 1.1 s.
		var clip = manager.addSound(AudioClip.Create("clip", 1000, 1, 1000, false), "SFX");
		clip.RelativeVolume = volume;
		return manager.Play(clip);
	}

	[Fact]
	public void SoundPlaysForItsClipLengthUnlessLooping()
	{
		Host.Clear();
		var once = PlayClip(0.5f);
		var looped = PlayClip();
		looped.loop = true;
		// GetComponent returns the first AudioSource, the one playing at relative volume 0.5.
		Assert.Equal(0.5f, SoundManager.getInstance().GetComponent<AudioSource>().volume);
		Host.Run(0.9f);
		Assert.True(once.isPlaying);
		Host.Run(0.2f);
		Assert.False(once.isPlaying);
		Host.Run(3);
		Assert.True(looped.isPlaying);
		looped.Stop();
		Assert.False(looped.isPlaying);
		once.Play();
		Assert.True(once.isPlaying);
	}

	[Fact]
	public void ResetStopsAndReleasesEverySound()
	{
		Host.Clear();
		var a = PlayClip();
		var b = PlayClip();
		a.loop = b.loop = true;
		SoundManager.reset();
		// A frame runs after reset before the sounds and the AudioSource are checked.
		Host.Frame();
		Assert.False(a.isPlaying || b.isPlaying);
		Assert.True(SoundManager.getInstance().GetComponent<AudioSource>() == null);
		Assert.True(PlayClip().isPlaying);
	}
}
