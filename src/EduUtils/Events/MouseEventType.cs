namespace EduUtils.Events
{
	/// <summary>
	/// What the mouse did to an object. Names with the same value mean the same thing.
	/// </summary>
	public enum MouseEventType
	{
		/// <summary>Button pressed on the object.</summary>
		CLICK_START = 0,
		MouseDown = 0,
		/// <summary>Button pressed and released on the object.</summary>
		MOUSE_CLICKED = 1,
		MouseClick = 1,
		Clicked = 1,
		/// <summary>Button released after it was pressed on the object, wherever the pointer is.</summary>
		OUT = 2,
		/// <summary>Pointer entered the object.</summary>
		OVER = 3,
		/// <summary>Pointer left the object.</summary>
		EXIT = 4
	}
}
