/*
 * Returns the GameObject's existing component of type T, and adds one only when none is found.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static T GetOrAddComponent<T>(this GameObject target) where T : Component
	{
		T comp = target.GetComponent<T>();
		if (comp != null)
		{
			return comp;
		}
		return target.AddComponent<T>();
	}
}
