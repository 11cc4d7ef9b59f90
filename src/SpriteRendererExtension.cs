/*
 * Sets the same colour on every SpriteRenderer under the renderer's GameObject, including the
 * object itself and any inactive children.
 */
using UnityEngine;

public static class SpriteRendererExtension
{
	public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
	{
		foreach (var sr in sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true))
		{
			sr.color = c;
		}
	}
}
