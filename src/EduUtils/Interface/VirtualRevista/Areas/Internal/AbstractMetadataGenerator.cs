using UnityEngine;

namespace EduUtils.Interface.VirtualRevista.Areas.Internal
{
	/// <summary>
	/// Makes the metadata string of a clickable area drawn on a page of the virtual book.
	/// </summary>
	public abstract class AbstractMetadataGenerator : ScriptableObject
	{
		public abstract string Generate(DrawnArea area, int leftPageNumber, int indexOnPage);

		public abstract void Reset();
	}
}
