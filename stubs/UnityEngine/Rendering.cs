// A stand-in for the Unity engine: sprites, animators, audio and the UI components. Nothing is
// drawn or heard: they keep their state, and a played clip writes the line "sound NAME".
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
    }

    /// <summary>Animates nothing; remembers what it was told, for tests to read.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        public List<string> Triggers { get; private set; } = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetInteger(string name, int value) { }

        internal override void OnCloned()
        {
            Triggers = new List<string>(Triggers);
        }
    }

    public class AudioClip : Object { }

    /// <summary>A clip counts as playing during the frame in which it was started.</summary>
    public class AudioSource : Behaviour
    {
        int m_PlayFrame = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => m_PlayFrame == Engine.frame;

        public void Play()
        {
            if ((object)clip == null) return;
            m_PlayFrame = Engine.frame;
            Output.Write("sound " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if ((object)clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            m_PlayFrame = Engine.frame;
            Output.Write("sound " + clip.name);
        }

        public void Stop() => m_PlayFrame = -1;
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class ScrollRect : Behaviour { }
}
