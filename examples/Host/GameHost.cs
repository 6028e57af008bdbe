using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// The engine's part: loads the first scene through the stand-in's SceneManager (the scene builder
    /// builds each scene's objects), runs frames of 1/60 s and moves the mouse.
    /// </summary>
    public class GameHost
    {
        public const string FirstScene = "_0_MAIN_MENU";
        public const float FrameTime = 1f / 60f;

        /// <summary>Every line the stand-ins wrote since Start.</summary>
        public readonly List<string> Lines = new List<string>();

        private static List<KeyValuePair<FieldInfo, object>> _initialStatics;

        private readonly Action<string> _echo;
        private Vector3 _mouse;
        private bool _pressed;

        public GameHost(Action<string> echo = null)
        {
            _echo = echo;
        }

        public void Start()
        {
            PlayerLoop.Reset();
            ResetGameStatics();
            Lines.Clear();
            _mouse = Vector3.zero;
            _pressed = false;
            Output.Write = Write;
            SceneManager.SceneBuilder = Scenes.Build;
            Scenes.RegisterPrefabs();
            SceneManager.LoadScene(FirstScene);
            Frame();
        }

        /// <summary>Runs one typed command; false on quit.</summary>
        public bool Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            bool done;
            try
            {
                switch (words[0])
                {
                    case "quit":
                        return false;
                    case "wait":
                        done = words.Length == 2;
                        if (done) Wait(Number(words[1]));
                        break;
                    case "click":
                        done = words.Length == 2 && Report(Click(words[1]), words[1]);
                        break;
                    case "press":
                        done = words.Length == 2 && Report(Press(words[1]), words[1]);
                        break;
                    case "move":
                        done = words.Length == 3 || words.Length == 2 && Report(Move(words[1]), words[1]);
                        if (words.Length == 3)
                        {
                            MoveTo(Number(words[1]), Number(words[2]));
                        }
                        break;
                    case "release":
                        done = words.Length == 1 || words.Length == 3;
                        if (words.Length == 3) ReleaseAt(Number(words[1]), Number(words[2]));
                        else Release();
                        break;
                    case "bench":
                        done = Bench.Run(string.Join(" ", words.Skip(1)));
                        break;
                    case "drag":
                        done = words.Length == 4 && Report(Drag(words[1], words[2], Number(words[3])), words[1] + " or " + words[2]);
                        break;
                    default:
                        done = false;
                        break;
                }
            }
            catch (FormatException)
            {
                done = false; // a number that is not one
            }
            if (!done)
            {
                _echo?.Invoke("? " + line.Trim());
            }
            return true;
        }

        public void Frame()
        {
            Input.SetMouse(_mouse, _pressed);
            PlayerLoop.Frame(FrameTime);
        }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Press and release the mouse over the object at the path.</summary>
        public bool Click(string path)
        {
            if (!Press(path))
            {
                return false;
            }
            Release();
            return true;
        }

        public bool Press(string path)
        {
            if (!Move(path))
            {
                return false;
            }
            _pressed = true;
            Frame();
            return true;
        }

        public bool Move(string path)
        {
            GameObject target = GameObject.Find(path);
            if (target == null)
            {
                return false;
            }
            MoveTo(target.transform.position.x, target.transform.position.y);
            return true;
        }

        /// <summary>Moves the pointer to a point in world units.</summary>
        public void MoveTo(float x, float y)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
            _mouse = new Vector3(screen.x, screen.y, 0f);
            Frame();
        }

        public void Release()
        {
            _pressed = false;
            Frame();
        }

        /// <summary>Moves the pointer to a point in world units and releases there, in one frame.</summary>
        public void ReleaseAt(float x, float y)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
            _mouse = new Vector3(screen.x, screen.y, 0f);
            Release();
        }

        /// <summary>Press on the path, move the pointer to the target, hold it there, release.</summary>
        public bool Drag(string path, string target, float seconds)
        {
            if (GameObject.Find(target) == null || !Press(path) || !Move(target))
            {
                Release();
                return false;
            }
            Wait(seconds);
            Release();
            return true;
        }

        private bool Report(bool found, string path)
        {
            if (!found)
            {
                _echo?.Invoke("no object " + path);
            }
            return true;
        }

        private void Write(string line)
        {
            Lines.Add(line);
            _echo?.Invoke(line);
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As the engine's domain reload does on entering play mode: the game's static fields go back to
        /// the values their initialisers gave them, so that each Start is a new game.
        /// </summary>
        private static void ResetGameStatics()
        {
            if (_initialStatics == null)
            {
                _initialStatics = typeof(GameApp.Game).Assembly.GetTypes()
                    .Where(x => !x.IsGenericTypeDefinition)
                    .SelectMany(x => x.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(x => !x.IsLiteral && !x.IsInitOnly)
                    .Select(x => new KeyValuePair<FieldInfo, object>(x, Copy(x.GetValue(null))))
                    .ToList();
            }
            foreach (KeyValuePair<FieldInfo, object> initial in _initialStatics)
            {
                initial.Key.SetValue(null, Copy(initial.Value));
            }
        }

        /// <summary>A new copy of a collection (the game fills its static lists), else the value itself.</summary>
        private static object Copy(object value)
        {
            if (value is Array array)
            {
                return array.Clone();
            }
            if (value is System.Collections.IEnumerable && !(value is string))
            {
                return Activator.CreateInstance(value.GetType(), value);
            }
            return value;
        }
    }
}
