using UnityEngine;

/// <summary>
/// Turns a transform about z so that its right axis points at a target.
/// </summary>
public static class TransformExtension
{
	public static void LookAt2D(this Transform transform, Vector3 target)
	{
		Vector3 direction = target - transform.position;
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	public static void LookAt2D(this Transform transform, Transform target)
	{
		transform.LookAt2D(target.position);
	}
}
