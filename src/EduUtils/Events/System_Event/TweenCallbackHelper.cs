using DG.Tweening;
using UnityEngine;

namespace EduUtils.Events.System_Event
{
	/// <summary>
	/// Raises TweenEventTarget once, when the DOTweenAnimation on its object completes.
	/// </summary>
	public class TweenCallbackHelper : MonoBehaviour
	{
		public delegate void TweenCallbackHelperDelegate(TweenCallbackHelper target);

		public event TweenCallbackHelperDelegate TweenEventTarget;

		private DOTweenAnimation tweenAnimation;

		/// <summary>
		/// Hooked in Awake, so the handler a caller adds right after Instantiate is in place long
		/// before the tween can end.
		/// </summary>
		void Awake()
		{
			tweenAnimation = GetComponent<DOTweenAnimation>();
			tweenAnimation.onComplete.AddListener(TweenCompleted);
		}

		private void TweenCompleted()
		{
			tweenAnimation.onComplete.RemoveListener(TweenCompleted);
			if (TweenEventTarget != null)
			{
				TweenEventTarget(this);
			}
		}
	}
}
