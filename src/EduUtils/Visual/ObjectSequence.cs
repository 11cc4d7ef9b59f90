/*
 * Keeps one child of its object visible and the rest hidden. Setting the index checks it against
 * the child count and reapplies visibility. Awake applies the serialized index.
 */
using System;
using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Shows exactly one of its children, the one at CurrentChildIndex, and hides the others.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		[SerializeField]
		private uint currentChildIndex;

		/// <summary>
		/// The transform's children in order.
		/// </summary>
		public GameObject[] children
		{
			get
			{
				GameObject[] result = new GameObject[transform.childCount];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = transform.GetChild(i).gameObject;
				}
				return result;
			}
		}

		public uint CurrentChildIndex
		{
			get { return currentChildIndex; }
			set
			{
				// With 3 children, any value from 3 up throws and leaves the current child
				// unchanged.
				if (value >= transform.childCount)
				{
					throw new IndexOutOfRangeException(name + " has no child " + value);
				}
				currentChildIndex = value;
				ShowCurrentChild();
			}
		}

		public GameObject CurrentChild
		{
			get { return transform.GetChild((int)currentChildIndex).gameObject; }
		}

		public void setCurrentChildIndex(int index)
		{
			// A negative int would wrap around in the uint cast, so it is rejected here first.
			if (index < 0)
			{
				throw new IndexOutOfRangeException(name + " has no child " + index);
			}
			CurrentChildIndex = (uint)index;
		}

		void Awake()
		{
			// Only children existing at wake are shown or hidden, and later ones stay as they are
			// until the index is set.
			ShowCurrentChild();
		}

		private void ShowCurrentChild()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(i == currentChildIndex);
			}
		}
	}
}
