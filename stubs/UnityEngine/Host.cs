// Stand-in for the Unity engine: the player loop (Awake, Start, Update, Invoke, coroutines, physics,
// deferred Destroy) and the host's side of it, which is not Unity API: frames, input and contacts
// are given here by the program that runs a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt;
        Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Holds(IEnumerator routine) { return stack.Contains(routine); }

        internal void Step()
        {
            if (done || Time.time + 1e-4f < resumeAt || (waitingFor != null && !waitingFor.done)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (y is Coroutine c) waitingFor = c;
                else if (y is IEnumerator nested) { stack.Push(nested); continue; }
                return;
            }
            done = true;
        }
    }

    /// <summary>The host's side: runs frames and passes on input and contacts (not Unity API).</summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> pending = new List<Action>();
        static GameObject hovered;

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.childCount - 1; i >= 0; i--) stack.Push(go.transform.GetChild(i).gameObject);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return AllObjects().ToList().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).ToList();
        }

        /// <summary>Awakes every component under an object that has just become active.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) WakeComponent(c);
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static void WakeComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken || mb.destroyed) return;
                mb.awoken = true;
                // Only Awake is sent. Unity follows Awake with OnEnable for each enabled script.
                mb.Send("Awake");
            }
            else c.EngineAwake();
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (var co in coroutines)
                if (IsUnder(co.owner.transform, go.transform)) co.done = true;
        }

        static bool IsUnder(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.time += FrameTime;
            foreach (var a in pending.ToList()) a();
            pending.Clear();
            foreach (var rb in AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                rb.Step(FrameTime);
            foreach (var mb in Behaviours())
                if (!mb.started && mb.enabled && !mb.destroyed)
                {
                    mb.started = true;
                    if (mb.Send("Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Send("Update");
            foreach (var inv in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (inv.repeat < 0) invokes.Remove(inv); else inv.time += Math.Max(inv.repeat, FrameTime);
                inv.owner.Send(inv.method);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                co.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var obj in destroyQueue.ToList()) DestroyNow(obj);
            destroyQueue.Clear();
            invokes.RemoveAll(i => i.owner == null);
            Input.EndFrame();
        }

        /// <summary>Lets this much game time pass.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        /// <summary>
        /// Destroying sends no message. Unity calls OnDisable and OnDestroy on the scripts of a
        /// destroyed object that had been awoken.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                StopCoroutinesIn(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Message(GameObject go, string message, params object[] args)
        {
            // No collider is needed here. Unity sends mouse messages only to an object whose
            // collider is under the pointer. Disabled scripts are skipped for every message,
            // although Unity also sends trigger messages to disabled scripts.
            if (go == null || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && !mb.destroyed) mb.Send(message, args);
        }

        /// <summary>Presses the mouse button on an object (or anywhere) for the next frame.</summary>
        public static void Press(GameObject target = null)
        {
            if (target != null) PointAt(target);
            pending.Add(() => { Input.SetButton(true); Message(target, "OnMouseDown"); });
            Frame();
        }

        /// <summary>Lets go of the mouse button; over the pressed object it counts as a click.</summary>
        public static void Release(GameObject target = null)
        {
            // The given object gets OnMouseUp and OnMouseUpAsButton wherever it is. Unity sends
            // OnMouseUp to the object that was pressed, and OnMouseUpAsButton only when the button
            // is released over that same collider.
            pending.Add(() => { Input.SetButton(false); Message(target, "OnMouseUp"); Message(target, "OnMouseUpAsButton"); });
            Frame();
        }

        /// <summary>A mouse click on an object: button down, OnMouseDown, button up, OnMouseUp, OnMouseUpAsButton.</summary>
        public static void Click(GameObject target)
        {
            Press(target);
            Release(target);
        }

        /// <summary>The pointer moves onto an object (null: off the last one).</summary>
        public static void Hover(GameObject target)
        {
            if (target == hovered) return;
            var left = hovered;
            hovered = target;
            if (target != null) PointAt(target);
            pending.Add(() => { Message(left, "OnMouseExit"); Message(target, "OnMouseEnter"); });
            Frame();
        }

        static void PointAt(GameObject target)
        {
            Input.mousePosition = Camera.WorldToScreen(target.transform.position);
        }

        /// <summary>Holds these keys for one frame, then lets them go.</summary>
        public static void Keys(params KeyCode[] keys)
        {
            pending.Add(() => Input.SetKeys(keys, true));
            Frame();
            pending.Add(() => Input.SetKeys(keys, false));
            Frame();
        }

        /// <summary>The collider of a touches the trigger of b: OnTriggerEnter2D to both. False when either has no enabled collider.</summary>
        public static bool Touch(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            // Neither isTrigger nor a Rigidbody2D is required here. Unity sends OnTriggerEnter2D
            // only when one of the two colliders is a trigger and one of the objects has a
            // Rigidbody2D.
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            pending.Add(() => { Message(a, "OnTriggerEnter2D", cb); Message(b, "OnTriggerEnter2D", ca); });
            Frame();
            return true;
        }

        /// <summary>Ends the scene: every object, timer and coroutine is gone.</summary>
        public static void Clear()
        {
            foreach (var go in roots.ToList()) DestroyNow(go);
            roots.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            pending.Clear();
            hovered = null;
            Input.Reset();
        }
    }
}
