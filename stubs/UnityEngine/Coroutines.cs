// A stand-in for the Unity engine: coroutines and what they may yield
// (null, WaitForSeconds, WaitForEndOfFrame).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Method;
        internal bool m_Done;
        internal object m_Wait;
        internal int m_Frame;
        internal Phase m_Phase;
        internal double m_Until;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, as the engine does.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started: routine is null"); return null; }
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
            all.Add(c);
            Step(c);
            return c;
        }

        /// <summary>An exception ends this coroutine only, and is logged.</summary>
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (System.Exception e) { Engine.LogException(e); more = false; }
            if (!more) { c.m_Done = true; return; }
            c.m_Wait = c.m_Routine.Current;
            c.m_Frame = Engine.frame;
            c.m_Phase = Engine.phase;
            if (c.m_Wait is WaitForSeconds w) c.m_Until = Engine.time + w.m_Seconds - 1e-6;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.m_Wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame && (c.m_Frame < Engine.frame || c.m_Phase < Phase.EndOfFrame);
                case WaitForSeconds _:
                    return !endOfFrame && c.m_Frame < Engine.frame && Engine.time >= c.m_Until;
                default:
                    return !endOfFrame && c.m_Frame < Engine.frame;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over: after Update, or at the end of the frame.</summary>
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.m_Done) continue;
                GameObject go = c.m_Owner.m_GameObject;
                if (c.m_Owner.m_Destroyed || go.m_Destroyed || !go.activeInHierarchy) { c.m_Done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            all.RemoveAll(c => c.m_Done);
        }

        /// <summary>Stops the owner's coroutines started under that name, or all of them if the name is null.</summary>
        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (Coroutine c in all)
                if (ReferenceEquals(c.m_Owner, owner) && (method == null || c.m_Method == method)) c.m_Done = true;
        }

        internal static void StopOwner(Component owner)
        {
            if (owner is MonoBehaviour mb) Stop(mb, null);
        }

        /// <summary>A deactivated object's scripts lose their coroutines.</summary>
        internal static void StopHierarchy(GameObject go)
        {
            foreach (Component c in go.m_Components) StopOwner(c);
            foreach (Transform child in go.transform.m_Children) StopHierarchy(child.gameObject);
        }
    }
}
