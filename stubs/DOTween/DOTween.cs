// Small stand-in replacement for DOTween (namespace DG.Tweening), written from the project's callers:
// tweens on Transforms, advanced every frame of the engine stand-in's player loop by a component of
// their own. Only the members the project calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { OutQuad, Linear, OutBounce }
    public enum PathType { CatmullRom, Linear }
    public enum PathMode { TopDown2D }

    public class Tween
    {
        internal Transform target;
        internal float duration, delay, position;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool paused, active = true;
        internal Func<Action<float>> begin; // reads the start value, gives the setter for progress 0..1
        Action<float> apply;
        const float Eps = 1e-4f;

        public float Elapsed(bool includeLoops = true) { return includeLoops ? position : position - Loop() * duration; }
        public float Duration(bool includeLoops = true)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        int Loop()
        {
            int n = duration > 0 ? (int) (position / duration) : 0;
            return loops > 0 && n >= loops ? loops - 1 : n;
        }

        internal void Step(float dt)
        {
            if (!active || paused) return;
            if (target == null) { active = false; return; } // its object was destroyed: dropped silently
            if (delay > 0)
            {
                delay -= dt;
                if (delay > Eps) return;
                dt = Math.Max(-delay, 0);
                delay = 0;
            }
            if (apply == null) apply = begin();
            position += dt;
            if (duration <= 0 || position >= Duration() - Eps) Complete(); // frame times add up inexactly
            else apply(Eval((position - Loop() * duration) / duration));
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && target != null) Complete();
            active = false;
        }

        void Complete()
        {
            active = false;
            if (apply == null) apply = begin();
            if (loops >= 0) position = Duration();
            apply(1);
            if (onComplete != null) onComplete();
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    const float k = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return k * t * t;
                    if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
                    if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
                    t -= 2.625f / d;
                    return k * t * t + 0.984375f;
                default: return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Runs the tweens: made on first use, made again when the scene was cleared.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static Tweener Add(Transform target, float duration, Func<Action<float>> begin)
        {
            // DOTween marks its [DOTween] object DontDestroyOnLoad, so that object and its tweens
            // outlive a scene change. Here, once the scene has been cleared, the next tween makes
            // a new object and drops every tween left from before.
            if (driver == null)
            {
                tweens.Clear(); // the world they ran in is gone
                driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            Tweener t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            int n = tweens.Count; // tweens made by callbacks start next frame
            for (int i = 0; i < n; i++) tweens[i].Step(dt);
            tweens.RemoveAll(t => !t.active);
        }

        internal static int Each(object target, Action<Tween> action)
        {
            // Any component stands for its object's transform here, so DOKill, DOPause or DOPlay
            // called through a renderer or script also reaches that transform's tweens. DOTween
            // matches the given object itself as target or id.
            Component c = target as Component;
            if (c != null) target = c.transform;
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && (target == null || ReferenceEquals(t.target, target))) { action(t); n++; }
            }
            return n;
        }

        public static int Kill(object target, bool complete = false)
        {
            return target == null ? 0 : Each(target, t => t.Kill(complete));
        }

        public static int KillAll(bool complete = false) { return Each(null, t => t.Kill(complete)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }
        static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }
        static Vector3 Snap(Vector3 v, bool s) { return new Vector3(Snap(v.x, s), Snap(v.y, s), Snap(v.z, s)); }

        internal static Tweener Move(Transform t, Vector3 end, float duration, bool snapping, bool relative)
        {
            return DOTween.Add(t, duration, () =>
            {
                Vector3 s = t.position, e = relative ? s + end : end;
                return k => t.position = Snap(Lerp(s, e, k), snapping);
            });
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return Move(t, end, duration, snapping, false);
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () =>
            {
                float s = t.position.x;
                return k => { Vector3 p = t.position; p.x = Snap(s + (end - s) * k, snapping); t.position = p; };
            });
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () =>
            {
                float s = t.position.y;
                return k => { Vector3 p = t.position; p.y = Snap(s + (end - s) * k, snapping); t.position = p; };
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Add(t, duration, () => { Vector3 s = t.localScale; return k => t.localScale = Lerp(s, end, k); });
        }

        public static Tweener DOScaleX(this Transform t, float end, float duration)
        {
            return DOTween.Add(t, duration, () =>
            {
                float s = t.localScale.x;
                return k => { Vector3 v = t.localScale; v.x = s + (end - s) * k; t.localScale = v; };
            });
        }

        /// <summary>2D: turns about z only, the short way round.</summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Add(t, duration, () =>
            {
                float s = t.rotation.eulerAngles.z, d = ((end.z - s) % 360 + 540) % 360 - 180;
                return k => t.rotation = Quaternion.AngleAxis(s + d * k, Vector3.forward);
            });
        }

        /// <summary>Random local offsets within strength, fading out; back at the start at the end.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength)
        {
            // A new random offset is picked every frame, with no vibrato or randomness setting.
            // DOTween's DOShakePosition takes these as parameters that shape the shake.
            return DOTween.Add(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return k => t.localPosition = k >= 1 ? s : s + new Vector3(
                    UnityEngine.Random.Range(-strength.x, strength.x), UnityEngine.Random.Range(-strength.y, strength.y),
                    UnityEngine.Random.Range(-strength.z, strength.z)) * (1 - k);
            });
        }

        /// <summary>From the current position through the points, at even speed along the curve.</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution)
        {
            // pathMode is not read. In DOTween it only decides how the orientation is worked out
            // when SetLookAt is used, and this stub has no SetLookAt.
            return DOTween.Add(t, duration, () =>
            {
                List<Vector3> p = new List<Vector3> { t.position }, line = new List<Vector3> { t.position };
                p.AddRange(path);
                int res = pathType == PathType.Linear ? 1 : Math.Max(1, resolution);
                for (int i = 0; i + 1 < p.Count; i++)
                {
                    Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Count - 1)];
                    for (int j = 1; j < res; j++)
                    {
                        float u = (float) j / res;
                        line.Add((p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u)
                                  + (p3 - p0 + (p1 - p2) * 3) * (u * u * u)) * 0.5f);
                    }
                    line.Add(p2);
                }
                line.Add(line[line.Count - 1]);
                float[] len = new float[line.Count];
                for (int i = 1; i < len.Length; i++) len[i] = len[i - 1] + Vector3.Distance(line[i - 1], line[i]);
                return k =>
                {
                    float d = k * len[len.Length - 1];
                    int i = 1;
                    while (i < len.Length - 1 && len[i] < d) i++;
                    float seg = len[i] - len[i - 1];
                    t.position = Lerp(line[i - 1], line[i], seg > 0 ? (d - len[i - 1]) / seg : 1);
                };
            });
        }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOPause(this Component c) { return DOTween.Each(c, t => t.paused = true); }
        public static int DOPlay(this Component c) { return DOTween.Each(c, t => t.paused = false); }
    }
}
