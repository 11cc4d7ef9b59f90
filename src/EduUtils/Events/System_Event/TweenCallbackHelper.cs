using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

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
		private UnityAction onTweenComplete;
		private bool raised;

		/// <summary>
		/// Hooked in Awake, so the handler a caller adds right after Instantiate is in place long
		/// before the tween can end.
		/// </summary>
		void Awake()
		{
			tweenAnimation = GetComponent<DOTweenAnimation>();
			if (tweenAnimation == null)
			{
				Debug.LogWarning(name + " has no DOTweenAnimation to wait for");
				return;
			}
			if (tweenAnimation.onComplete == null)
			{
				tweenAnimation.onComplete = new UnityEvent();
			}
			onTweenComplete = TweenCompleted;
			tweenAnimation.onComplete.AddListener(onTweenComplete);
		}

		private void TweenCompleted()
		{
			if (raised)
			{
				return;
			}
			raised = true;
			tweenAnimation.onComplete.RemoveListener(onTweenComplete);
			if (TweenEventTarget != null)
			{
				TweenEventTarget(this);
			}
		}
	}
}
