// Stand-in for the Unity engine, not the engine: sound, animation, canvas groups, sprites and gizmos,
// each printing what a player would see or hear, one line a change.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank clip: a name and a length, no samples.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        bool playing;
        double until;

        /// <summary>
        /// True until the clip's length has passed, or while it loops.
        /// </summary>
        public bool isPlaying => playing && (loop || Engine.time < until);

        public void Play()
        {
            playing = true;
            until = Engine.time + clip.length;
            Engine.Print(loop ? "music" : "sound", gameObject, clip.name);
        }

        public void Stop()
        {
            if (isPlaying && loop)
            {
                Engine.Print("music", gameObject, "stopped");
            }
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            playing = true;
            until = System.Math.Max(until, Engine.time + clip.length);
            Engine.Print("sound", gameObject, clip.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName, int layer)
        {
            Engine.Print("animation", gameObject, stateName);
        }

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class Animation : Behaviour
    {
        public void Play(string animation)
        {
            Engine.Print("animation", gameObject, animation);
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public bool interactable = true;

        /// <summary>
        /// Kept within 0 and 1; reaching either end is printed, the steps of a fade are not.
        /// </summary>
        public float alpha
        {
            get { return m_Alpha; }
            set
            {
                float old = m_Alpha;
                m_Alpha = System.Math.Clamp(value, 0, 1);
                if (old != m_Alpha && (m_Alpha == 0 || m_Alpha == 1))
                {
                    Engine.Print("alpha", gameObject, m_Alpha.ToString());
                }
            }
        }
    }

    public class SpriteRenderer : Behaviour
    {
        [SerializeField] Color m_Color = new Color(1, 1, 1, 1);
        [SerializeField] bool m_FlipX;

        public Color color
        {
            get { return m_Color; }
            set
            {
                if (!m_Color.Equals(value))
                {
                    m_Color = value;
                    Engine.Print("sprite", gameObject, "color " + value);
                }
            }
        }

        public bool flipX
        {
            get { return m_FlipX; }
            set
            {
                if (m_FlipX != value)
                {
                    m_FlipX = value;
                    Engine.Print("sprite", gameObject, "flipX " + value);
                }
            }
        }
    }

    /// <summary>
    /// Prints what it would draw in the editor's scene view.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Engine.Print("gizmo", "line", from + " to " + to);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Engine.Print("gizmo", "sphere", center + " radius " + Engine.Number(radius));
        }
    }
}
