using System;
using UnityEngine;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// Turns a distance into a duration at a fixed speed: moving `distance` units takes `time`
	/// seconds.
	/// </summary>
	[Serializable]
	public class TimeCalculator
	{
		[SerializeField]
		private float distance;

		[SerializeField]
		private float time;

		public TimeCalculator(float distance, float time)
		{
			this.distance = distance;
			this.time = time;
		}

		public float calcTime(Vector3 from, Vector3 to)
		{
			return Vector3.Distance(from, to) / distance * time;
		}
	}
}
