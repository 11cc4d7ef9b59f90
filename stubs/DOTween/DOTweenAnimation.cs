// Small stand-in replacement for DOTween's DOTweenAnimation component (namespace DG.Tweening), written
// from the project's callers: from its Start it moves its own transform as its fields describe.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3;
        public bool isRelative; // endValueV3 is added to the start position
        public float duration = 1;
        public float delay;
        public int loops = 1;
        public Ease easeType = Ease.OutQuad;
        public bool autoPlay = true;
        // Listeners are added at run time only, so a clone starts with none of its original's.
        public UnityEvent onComplete = new UnityEvent();

        private Tweener tween;

        void Start()
        {
            tween = ShortcutExtensions.Move(transform, endValueV3, duration, false, isRelative).SetEase(easeType)
                .SetLoops(loops).SetDelay(delay).OnComplete(() => { if (onComplete != null) onComplete.Invoke(); });
            tween.paused = !autoPlay;
        }

        public void DOPlay() { if (tween != null) tween.paused = false; else autoPlay = true; }
        public void DOPause() { if (tween != null) tween.paused = true; else autoPlay = false; }
    }
}
