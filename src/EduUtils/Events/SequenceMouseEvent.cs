using EduUtils.Visual;

namespace EduUtils.Events
{
	/// <summary>
	/// Mouse event source that passes the ObjectSequence of its object to handlers.
	/// </summary>
	public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
	{
	}
}
