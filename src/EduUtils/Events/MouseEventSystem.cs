using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Mouse event source that passes its own GameObject to handlers.
	/// </summary>
	public class MouseEventSystem : GenericMouseEvent<GameObject>
	{
		protected override GameObject Target
		{
			get { return gameObject; }
		}
	}
}
