// Plain stand-in of the game engine (not the engine itself): no renderer, no sound. The camera projects
// points, GUI calls are recorded for the host to print, animations only remember which clip plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { public Texture(string name) : base(name) { } }
    public class AudioClip : Object { public AudioClip(string name) : base(name) { } }
    public class Shader : Object { public Shader(string name) : base(name) { } }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    /// <summary>Visible while enabled.</summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unlike Unity, where isVisible needs some camera to render the object, this ignores
        /// cameras.
        /// </summary>
        public bool isVisible { get { return enabled; } }
        public Material[] materials { get; } = { new Material() };
        public Material material { get { return materials[0]; } }
    }

    /// <summary>A perspective camera (60 degrees high) over the 960 x 640 screen, y up from the bottom.</summary>
    public class Camera : Behaviour
    {
        static readonly float focal = Screen.height / 2 / (float)Math.Tan(Math.PI / 6);
        public float orthographicSize { get; set; }
        public static Camera main
        {
            get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Rotate(transform.rotation.Inverse(), position - transform.position);
            return new Vector3(Screen.width / 2f + p.x / p.z * focal, Screen.height / 2f + p.y / p.z * focal, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1);
            return new Ray(transform.position, Quaternion.Rotate(transform.rotation, local));
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Both overloads play nothing here, unlike Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AnimationState
    {
        public float normalizedSpeed { get; set; } = 1;
    }

    /// <summary>Play makes a clip the one that plays; it plays for 1 s / normalizedSpeed.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string clip;
        double endsAt;

        public AnimationState this[string name]
        {
            // An unknown name makes a new state here, where Unity gives null.
            get { return states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState(); }
        }

        public bool IsPlaying(string name) { return name == clip && Host.now < endsAt - 1e-6; }

        public void Play(string name)
        {
            clip = name;
            // Any name plays, for a fixed 1 s; Unity plays nothing for a name with no clip and
            // uses the clip's own length.
            endsAt = Host.now + 1 / this[name].normalizedSpeed;
        }

        /// <summary>Host-side: the clip that plays now, or null.</summary>
        public string Playing { get { return IsPlaying(clip) ? clip : null; } }
    }

    public class GUIElement : Behaviour
    {
        /// <summary>Host-side: the inset in pixels around the viewport position.</summary>
        public Rect pixelInset { get; set; } = new Rect(-20, -20, 40, 40);

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public enum EventType { Repaint }

    public class Event
    {
        public static Event current { get; } = new Event();
        /// <summary>
        /// Always Repaint here, and OnGUI runs once a frame; Unity also calls OnGUI for layout and
        /// input events.
        /// </summary>
        public EventType type { get { return EventType.Repaint; } }
    }

    /// <summary>Records what each OnGUI draws this frame, with the colour set then.</summary>
    public static class GUI
    {
        static readonly GUISkin standard = new GUISkin();
        static GUISkin chosen;
        static Color tint;
        internal static readonly List<string> drawn = new List<string>();

        /// <summary>Host-side: what was drawn in the last frame.</summary>
        public static IReadOnlyList<string> Drawn { get { return drawn; } }

        public static GUISkin skin { get { return chosen ?? standard; } set { chosen = value; } }
        public static Color color { set { tint = value; } }

        public static void Label(Rect position, string text) { Record("label", position, "\"" + text + "\" size " + skin.label.fontSize); }

        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
        {
            Record("bar", position, Bar(value, size, leftValue, rightValue));
            // Both scrollbars return the value unchanged, since there is no input to drag them as
            // in Unity.
            return value;
        }

        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
        {
            Record("vertical bar", position, Bar(value, size, topValue, bottomValue));
            return value;
        }

        static string Bar(float value, float size, float from, float to) { return value + (size != 0 ? " (size " + size + ")" : "") + " of " + from + ".." + to; }

        static void Record(string kind, Rect r, string what) { drawn.Add(kind + " at " + r.x.ToString("0") + "," + r.y.ToString("0") + ": " + what + " " + tint); }
    }
}
