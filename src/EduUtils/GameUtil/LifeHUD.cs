using UnityEngine;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// Shows the lives left; each active child of the HUD is one life icon.
	/// </summary>
	public class LifeHUD : MonoBehaviour
	{
		/// <summary>
		/// Hides the last shown life icon and returns how many are left (0 when none, never below).
		/// </summary>
		public int decreaseLifes()
		{
			int left = 0;
			GameObject last = null;
			foreach (Transform life in transform)
			{
				if (life.gameObject.activeSelf)
				{
					left++;
					last = life.gameObject;
				}
			}
			if (last == null)
			{
				return 0;
			}
			last.SetActive(false);
			return left - 1;
		}
	}
}
