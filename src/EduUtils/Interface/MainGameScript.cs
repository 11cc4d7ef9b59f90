using System;
using UnityEngine;

namespace EduUtils.Interface
{
	/// <summary>
	/// Base of every mini-game. The game calls die once it is over; whoever hosts the game learns of
	/// the result through GameEnded.
	/// </summary>
	public class MainGameScript : MonoBehaviour
	{
		/// <summary>
		/// Raised by die with the game and its result (0 lost, 1 won).
		/// </summary>
		public static event Action<MainGameScript, int> GameEnded;

		/// <summary>
		/// Ends the game: 0 means lost, 1 means won.
		/// </summary>
		public void die(int result)
		{
			Debug.Log(GetType().Name + " ended: " + (result == 1 ? "won" : "lost"));
			if (GameEnded != null)
			{
				GameEnded(this, result);
			}
		}
	}
}
