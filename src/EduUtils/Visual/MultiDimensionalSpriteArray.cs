using System;
using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// One row of sequences, so that an array of these serializes as a two-dimensional array.
	/// </summary>
	[Serializable]
	public class MultiDimensionalSpriteArray
	{
		public ObjectSequence[] elements;
	}

	/// <summary>
	/// One row of objects, so that an array of these serializes as a two-dimensional array.
	/// </summary>
	[Serializable]
	public class MultiDimensionalGameObjectArray
	{
		public GameObject[] elements;
	}
}
