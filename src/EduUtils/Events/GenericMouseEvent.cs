using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Turns the mouse messages of its object into MouseEvent, passing the component T of the
	/// object. Enter and exit are passed on only while the processor captures mouse moves.
	/// </summary>
	public class GenericMouseEvent<T> : MonoBehaviour
	{
		public delegate void MouseDelegate(T target, MouseEventType type);

		public event MouseDelegate MouseEvent;

		protected virtual T Target
		{
			get { return gameObject.GetComponent<T>(); }
		}

		protected void OnMouseDown()
		{
			Raise(MouseEventType.CLICK_START);
		}

		protected void OnMouseUpAsButton()
		{
			Raise(MouseEventType.MOUSE_CLICKED);
		}

		protected void OnMouseUp()
		{
			Raise(MouseEventType.OUT);
		}

		protected void OnMouseEnter()
		{
			if (MouseEventProccessor.Instance.captureMouseMouveEvents)
			{
				Raise(MouseEventType.OVER);
			}
		}

		protected void OnMouseExit()
		{
			if (MouseEventProccessor.Instance.captureMouseMouveEvents)
			{
				Raise(MouseEventType.EXIT);
			}
		}

		private void Raise(MouseEventType type)
		{
			if (MouseEvent != null)
			{
				MouseEvent(Target, type);
			}
		}
	}
}
