using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Once the particle system on its object has stopped, raises ParticleSystemDone and destroys
	/// the object.
	/// </summary>
	public class ParticleSystemCleaner : ParticleSystemEvent
	{
		private ParticleSystem particles;
		private bool done;

		void Awake()
		{
			particles = GetComponent<ParticleSystem>();
		}

		void Update()
		{
			if (done || (particles != null && particles.IsAlive()))
			{
				return;
			}
			done = true;
			RaiseParticleSystemDone();
			Destroy(gameObject);
		}
	}
}
