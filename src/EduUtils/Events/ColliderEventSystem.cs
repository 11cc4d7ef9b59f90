using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Passes the trigger contacts of its object to TriggerEntered.
	/// </summary>
	public class ColliderEventSystem : MonoBehaviour
	{
		public delegate void TriggerDelegate(ColliderEventSystem eventTarget, Collider2D other);

		public event TriggerDelegate TriggerEntered;

		void OnTriggerEnter2D(Collider2D other)
		{
			if (TriggerEntered != null)
			{
				TriggerEntered(this, other);
			}
		}
	}
}
