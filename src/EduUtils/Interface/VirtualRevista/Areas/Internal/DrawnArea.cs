using System;

namespace EduUtils.Interface.VirtualRevista.Areas.Internal
{
	/// <summary>
	/// The page of an open book spread that an area was drawn on.
	/// </summary>
	public enum RevistaPageSide
	{
		LEFT,
		RIGHT
	}

	/// <summary>
	/// An area drawn on a page of the virtual book.
	/// </summary>
	[Serializable]
	public class DrawnArea
	{
		public RevistaPageSide Side;
	}
}
