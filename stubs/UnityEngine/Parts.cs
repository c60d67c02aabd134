// Stand-in for the Unity engine (not rebuilt): plain holders for the renderer's, the sound
// device's and the UI's parts. They keep what the scripts set; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        /// <summary>A 1x1 transparent PNG: the placeholder for art and screenshots.</summary>
        public static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material mat;
        /// <summary>
        /// Unity gives a per-renderer copy of the shared material; here the first read makes a
        /// blank Material that later reads return.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum CameraClearFlags { Skybox = 1, Depth = 3 }

    public class Camera : Behaviour
    {
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
    }

    public class GUILayer : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
    }

    /// <summary>Keeps the triggers set, in order.</summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        /// <summary>
        /// Unity keeps a trigger set once until a transition consumes it; this list grows on every
        /// call, so a repeated trigger shows twice.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between its keys, flat beyond them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            // Unity uses the keys' tangents; here keys (0,0) and (2,10) give 2.5 at time 0.5, a
            // straight line.
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity's CreateInstance also runs Awake and OnEnable; this only calls the constructor,
        /// private ones included.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    /// <summary>The renderer is not rebuilt: keeps what was drawn, in the colour it was drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> Drawn = new List<string>();
        public static void DrawLine(Vector3 from, Vector3 to) { Drawn.Add("line " + from + " " + to); }
        public static void DrawWireSphere(Vector3 center, float radius) { Drawn.Add("sphere " + center + " " + radius); }
    }

    /// <summary>Immediate-mode GUI: a Button is true in the OnGUI pass after the host clicked its label.</summary>
    public static class GUI
    {
        /// <summary>
        /// The match is on label text alone, so every button whose label was clicked returns true.
        /// </summary>
        public static bool Button(Rect position, string text) { return Engine.clicks.Contains(text); }
        public static void Label(Rect position, string text) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = Color.black;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    /// <summary>Analytics service: keeps each event for the host and logs it; nothing is sent.</summary>
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>The sound device is not rebuilt: keeps what was played.</summary>
    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
