using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Source of the event raised when a particle effect has finished.
	/// </summary>
	public class ParticleSystemEvent : MonoBehaviour
	{
		public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

		public event ParticlySystemDoneDelegate ParticleSystemDone;

		protected void RaiseParticleSystemDone()
		{
			if (ParticleSystemDone != null)
			{
				ParticleSystemDone(this);
			}
		}
	}
}
