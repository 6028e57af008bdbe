// A stand-in for the Unity engine: the player loop. The host calls PlayerLoop.Frame once per frame;
// this file also holds Time and the engine's own bookkeeping (objects, messages, destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The entry points of the host.</summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// Runs one frame of <paramref name="deltaTime"/> seconds, in this order:
        /// Time advances; Start of new scripts; every fixed step of 0.02 s now due (FixedUpdate with
        /// Time.deltaTime = 0.02, then the 2D triggers); the mouse (OnMouseDown/OnMouseUpAsButton); Update;
        /// the pointer handlers of EventSystems; coroutines waiting on null or WaitForSeconds; OnGUI;
        /// coroutines waiting on WaitForEndOfFrame; objects given to Destroy; a scene given to LoadScene.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Engine.frame++;
            Engine.time += deltaTime;
            Time.s_DeltaTime = deltaTime;
            Time.s_Time = (float)Engine.time;
            Input.Latch();

            Engine.phase = Phase.Start;
            Engine.RunStarts();

            Engine.phase = Phase.Fixed;
            while (Engine.fixedTime + Engine.FixedStep <= Engine.time + 1e-9)
            {
                Engine.fixedTime += Engine.FixedStep;
                Time.s_Time = (float)Engine.fixedTime;
                Time.s_DeltaTime = (float)Engine.FixedStep;
                Engine.Broadcast("FixedUpdate");
                Physics2DStep.Step();
            }
            Time.s_Time = (float)Engine.time;
            Time.s_DeltaTime = deltaTime;

            Engine.phase = Phase.Input;
            Pointer.Dispatch();

            Engine.phase = Phase.Update;
            Engine.RunStarts();
            Engine.Broadcast("Update");
            Pointer.DispatchEvents();

            Engine.phase = Phase.Coroutines;
            Coroutines.Run(false);

            Engine.phase = Phase.GUI;
            Engine.Broadcast("OnGUI");

            Engine.phase = Phase.EndOfFrame;
            Coroutines.Run(true);
            Engine.FlushDestroy();
            SceneManager.ProcessLoad();
            Engine.phase = Phase.None;
        }

        /// <summary>Forgets every object and all the engine's state (time, input, resources, scene
        /// hooks but SceneBuilder, screen), so that another game can run in the same process.
        /// SceneManager.SceneBuilder and Output.Write are the host's and are kept.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects) go.m_Destroyed = true;
            foreach (MonoBehaviour mb in Engine.behaviours) mb.m_Destroyed = true;
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.pendingDestroy.Clear();
            Engine.frame = 0;
            Engine.time = Engine.fixedTime = 0;
            Engine.phase = Phase.None;
            Engine.building = false;
            Time.s_Time = Time.s_DeltaTime = 0f;
            Coroutines.all.Clear();
            Physics2DStep.Reset();
            Input.Reset();
            Pointer.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Screen.Reset();
            Random.s_Random = new System.Random(0);
        }
    }

    public static class Time
    {
        internal static float s_Time, s_DeltaTime;
        /// <summary>Seconds since the start; inside FixedUpdate, the time of that fixed step.</summary>
        public static float time => s_Time;
        /// <summary>The frame's length; 0.02 inside FixedUpdate.</summary>
        public static float deltaTime => s_DeltaTime;
    }

    internal enum Phase { None, Start, Fixed, Input, Update, Coroutines, GUI, EndOfFrame }

    internal static class Engine
    {
        internal const double FixedStep = 0.02;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int serial, frame;
        internal static double time, fixedTime;
        internal static Phase phase;
        /// <summary>True while the scene builder runs: Awake waits until the whole scene exists.</summary>
        internal static bool building;

        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>An instance method of any visibility, on the type or its bases, as the engine finds messages.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return s_Methods[(type, name)] = m;
        }

        /// <summary>Calls the message on the script if it has it; returns whether it has. An exception is logged.</summary>
        internal static bool Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) Coroutines.Start(mb, e, null);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            catch (Exception ex) { LogException(ex); }
            return true;
        }

        /// <summary>Sends the message to the enabled scripts of a live object.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if ((object)go == null || !go.Live) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.enabled && go.Live) Send(mb, message, arg);
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
            Debug.LogError(e.GetType().FullName + ": " + e.Message + (at == null ? "" : " (" + at + ")"));
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.m_Awoken) return;
            mb.m_Awoken = true;
            Send(mb, "Awake");
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (building || !go.Live) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.Live) Awake(mb);
            foreach (Transform child in go.transform.m_Children.ToArray()) AwakeHierarchy(child.gameObject);
        }

        internal static void AwakeAll()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Destroyed && !mb.m_Awoken && mb.gameObject.Live) Awake(mb);
        }

        internal static void RunStarts()
        {
            AwakeAll();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Destroyed && !mb.m_Started && mb.m_Awoken && mb.enabled && mb.gameObject.Live)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
        }

        /// <summary>Update, FixedUpdate, OnGUI: to the enabled, started scripts of live objects.</summary>
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.enabled && mb.gameObject.Live) Send(mb, message);
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed || pendingDestroy.Contains(obj)) return;
            pendingDestroy.Add(obj);
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            objects.RemoveAll(o => o.m_Destroyed);
            behaviours.RemoveAll(b => b.m_Destroyed);
        }

        /// <summary>OnDestroy to the scripts that had woken, then the object is gone (== null).</summary>
        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            switch (o)
            {
                case GameObject go:
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                    foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                    foreach (Component c in go.m_Components) { c.m_Destroyed = true; Coroutines.StopOwner(c); }
                    Transform t = go.transform;
                    if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                    go.m_Destroyed = true;
                    break;
                default:
                    o.m_Destroyed = true;
                    break;
            }
        }

        internal static Object Instantiate(Object original)
        {
            if ((object)original == null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject source)) return original.CloneObject();
            var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (Object o in map.Values.ToArray()) if (o is Component c && !(c is Transform)) FixReferences(c, map);
            AwakeHierarchy(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, m_Active = source.m_Active };
            if (source.transform is RectTransform srt) go.ReplaceTransform(new RectTransform { sizeDelta = srt.sizeDelta });
            Transform t = go.transform, st = source.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalScale = st.m_LocalScale; t.m_LocalEuler = st.m_LocalEuler;
            if ((object)parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)c.CloneObject();
                copy.m_GameObject = go;
                copy.OnCloned();
                go.m_Components.Add(copy);
                if (copy is MonoBehaviour mb) { mb.m_Awoken = mb.m_Started = false; behaviours.Add(mb); }
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children) CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>The copy's fields that point into the original hierarchy point into the copy.</summary>
        static void FixReferences(Component c, Dictionary<object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is object v && map.TryGetValue(v, out Object mapped))
                        f.SetValue(c, mapped);
        }
    }
}
