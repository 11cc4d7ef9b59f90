/*
 * Builds bare GameObjects in code after Host.Clear to check two visual helpers. ObjectSequence
 * must keep only its current child active and reject indexes outside its children.
 * ParticleSystemCleaner must raise ParticleSystemDone with itself as target and destroy its object
 * after the effect's duration.
 */
using System;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class VisualTests
{
	[Fact]
	public void ObjectSequenceShowsOnlyItsCurrentChild()
	{
		Host.Clear();
		var go = new GameObject("seq");
		for (int i = 0; i < 3; i++) new GameObject("look" + i).transform.parent = go.transform;
		var seq = go.AddComponent<ObjectSequence>();
		// A new sequence starts at index 0.
		Assert.Equal(new[] { true, false, false }, Array.ConvertAll(seq.children, c => c.activeSelf));
		seq.CurrentChildIndex = 2;
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(seq.children, c => c.activeSelf));
		Assert.Same(seq.children[2], seq.CurrentChild);
		// Both setters throw past either end, and the index stays at 2.
		Assert.Throws<IndexOutOfRangeException>(() => seq.CurrentChildIndex = 3);
		Assert.Throws<IndexOutOfRangeException>(() => seq.setCurrentChildIndex(-1));
		Assert.Equal(2u, seq.CurrentChildIndex);
	}

	[Fact]
	public void ParticleSystemCleanerRaisesDoneAndDestroysItsObjectWhenTheEffectEnds()
	{
		Host.Clear();
		var go = new GameObject("fx");
		go.AddComponent<ParticleSystem>().duration = 1;
		var cleaner = go.AddComponent<ParticleSystemCleaner>();
		int done = 0;
		cleaner.ParticleSystemDone += target => { Assert.Same(cleaner, target); done++; };
		// With a duration of 1, 0.8 seconds is before the end and 0.4 more passes it.
		Host.Run(0.8f);
		Assert.Equal(0, done);
		Assert.True(go != null);
		Host.Run(0.4f);
		Assert.Equal(1, done);
		// Unity's == treats a destroyed object as null.
		Assert.True(go == null);
	}
}
