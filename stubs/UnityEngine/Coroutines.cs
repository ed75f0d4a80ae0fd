// Stands in for the Unity engine: yield instructions, coroutines and invokes, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_WaitFrame;
        internal bool m_Done;
    }

    internal static class Coroutines
    {
        internal enum Phase { Update, EndOfFrame }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
            public int frame;
        }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        internal static void Reset() { s_Running.Clear(); s_Invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) Finish(co);
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = current;
                co.m_WaitFrame = Time.frameCount;
                if (current is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); s_Running.Remove(co); }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update) return false;
            if (w is Coroutine other) return other.m_Done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            if (co.m_WaitFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            return true;
        }

        internal static void Run(Phase phase)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done) continue;
                if (!co.m_Owner) { Finish(co); continue; }
                if (Ready(co, phase)) Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Running.ToArray())
                if (co.m_Owner == owner && match(co)) Finish(co);
        }

        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine co in s_Running.ToArray())
                if ((object)co.m_Owner.m_GameObject == go) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv)) continue;
                if (!inv.owner) { s_Invokes.Remove(inv); continue; }
                if (Time.time < inv.due || inv.frame >= Time.frameCount) continue;
                if (inv.repeat < 0f) s_Invokes.Remove(inv);
                else { inv.due += Mathf.Max(inv.repeat, 0f); inv.frame = Time.frameCount; }
                if (!Messages.Has(inv.owner, inv.method))
                {
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    continue;
                }
                Messages.Call(inv.owner, inv.method, null, false);
            }
        }
    }
}
