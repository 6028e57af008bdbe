// A stand-in for the Unity engine: scene loading (the engine holds no scene files: the host's
// SceneBuilder makes each scene's objects) and Resources (objects the host registers, else blanks).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single = 0 }

    public static class SceneManager
    {
        static string s_Pending;

        /// <summary>For the host: builds the objects of the scene of that name (called by the engine).
        /// Awake of what it builds runs once it returns.</summary>
        public static Action<string> SceneBuilder;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => s_Pending = sceneName;

        internal static void Reset() { s_Pending = null; sceneLoaded = null; }

        /// <summary>Every root object not kept by DontDestroyOnLoad is destroyed; the builder makes the
        /// new scene; Awake runs; the line "scene NAME" is written; sceneLoaded is raised.</summary>
        internal static void ProcessLoad()
        {
            if (s_Pending == null) return;
            string name = s_Pending;
            s_Pending = null;
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_DontDestroy && !go.m_Asset)
                    Engine.DestroyNow(go);
            Engine.FlushDestroy();
            Engine.building = true;
            try { SceneBuilder?.Invoke(name); }
            catch (Exception e) { Engine.LogException(e); }
            finally { Engine.building = false; }
            Engine.AwakeAll();
            Output.Write("scene " + name);
            try { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
            catch (Exception e) { Engine.LogException(e); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> s_Blanks = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// For the host: what Load returns for that path. A GameObject registered here becomes a prefab:
        /// out of the scene, it gets no messages and is found by no Find; Instantiate copies it into the
        /// scene. Register it before adding its scripts (or inside the SceneBuilder), so that no Awake runs on it.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) go.transform.Root().gameObject.m_Asset = true;
            s_Registered[path] = asset;
        }

        internal static void Reset() { s_Registered.Clear(); s_Blanks.Clear(); }

        public static Object Load(string path) => Load<Object>(path);

        /// <summary>The object registered under that path, else a blank of that type named after the
        /// path's last part (the same one each time).</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (s_Registered.TryGetValue(path, out Object o) && o is T t && o != null) return t;
            if (s_Blanks.TryGetValue((path, typeof(T)), out Object b) && b != null) return (T)b;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (name.Length == 0) name = path;
            T blank;
            if (typeof(T) == typeof(GameObject)) blank = (T)(Object)new GameObject(name) { m_Asset = true };
            else { blank = (T)Activator.CreateInstance(typeof(T), true); blank.name = name; }
            s_Blanks[(path, typeof(T))] = blank;
            return blank;
        }
    }
}
