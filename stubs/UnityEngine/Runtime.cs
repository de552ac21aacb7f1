// Stand-in for the Unity engine: time, input, cameras, physics, rendering, animation, audio, textures and the platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => Engine.time;
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fields fixed at 540 by 960 here, unlike Unity, where they are
        /// read-only and report the actual display.
        /// </summary>
        public static int width = 540, height = 960;
    }

    public enum TouchPhase { Began }
    public enum KeyCode { M }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        // A touch that begins also reports as the left mouse button, as Unity does by default
        // (simulateMouseWithTouches).
        public static Vector3 mousePosition => touchList.Count > 0 ? touchList[0].position : Vector3.zero;
        public static bool GetMouseButtonDown(int button) => button == 0 && touchList.Any(t => t.phase == TouchPhase.Began);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // The host's side: input for the next frame.
        public static void AddTouch(Vector2 position) => touchList.Add(new Touch { position = position, phase = TouchPhase.Began });
        public static void PressKey(KeyCode key) => keys.Add(key);
        internal static void EndFrame() { touchList.Clear(); keys.Clear(); }
    }

    /// <summary>A pinhole camera looking along +z from its position.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        /// <summary>
        /// The camera's rotation and field of view are ignored here: the ray always heads along +z,
        /// with one screen height as the focal length. Unity uses the camera's transform and
        /// projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position, new Vector3((p.x - Screen.width / 2f) / Screen.height, (p.y - Screen.height / 2f) / Screen.height, 1));
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 r = w - transform.position;
            return new Vector3(Screen.width / 2f + Screen.height * r.x / r.z, Screen.height / 2f + Screen.height * r.y / r.z, r.z);
        }
    }

    public class Collider : Component { public bool enabled = true; }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity);
        /// <summary>
        /// Only enabled BoxColliders are tested, as axis-aligned boxes that ignore rotation. A ray
        /// that starts inside a box hits it at distance zero. Unity tests every collider shape and
        /// rotation, honours layer masks, and does not report colliders the ray starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider b in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 s = b.transform.lossyScale, c = b.transform.position + Vector3.Scale(s, b.center);
                Vector3 half = Vector3.Scale(s, b.size) / 2, min = c - half, max = c + half;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hit = new RaycastHit { collider = b };
                }
            }
            return hit.collider != null;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A plain shared field here, unlike Unity, where reading material gives the renderer its
        /// own copy.
        /// </summary>
        public Material material;
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }

    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Each trigger plays the state the scene gave it: behaviours enter, then after its length
    /// the clip's events are sent to this object and the behaviours exit.</summary>
    public class Animator : Behaviour
    {
        class State { public float length; public StateMachineBehaviour behaviour; public string[] events; }
        Dictionary<string, State> states = new Dictionary<string, State>();

        public void AddState(string trigger, float length, StateMachineBehaviour behaviour = null, params string[] events) =>
            states[trigger] = new State { length = length, behaviour = behaviour, events = events };

        public void SetTrigger(string trigger)
        {
            if (!isActiveAndEnabled || !states.TryGetValue(trigger, out State s)) return;
            Debug.Log("[Animator] " + name + " plays " + trigger);
            var info = new AnimatorStateInfo();
            s.behaviour?.OnStateEnter(this, info, 0);
            Engine.After(s.length, () =>
            {
                if (!isActiveAndEnabled) return;
                foreach (string e in s.events) gameObject.SendMessage(e);
                s.behaviour?.OnStateExit(this, info, 0);
            });
        }

    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Length, channels, frequency and stream are ignored, and the clip holds no samples,
        /// unlike Unity.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    /// <summary>The speaker is a device: playing writes a log line.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        public void Play()
        {
            playing = clip != null;
            Debug.Log("[Audio] " + name + " plays " + (clip ? clip.name : "nothing"));
        }
        public void PlayOneShot(AudioClip c) => Debug.Log("[Audio] " + name + " plays " + (c ? c.name : "nothing"));
        public void Stop()
        {
            if (playing) Debug.Log("[Audio] " + name + " stops");
            playing = false;
        }
    }

    public enum TextureFormat { RGB24 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) { Resize(width, height); }
        /// <summary>
        /// The format and mip-chain arguments are ignored here.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        void Resize(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; }

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            Resize(png.Width, png.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, y);
                    pixels[y * width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder b = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    b.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, y);
                }
            return b.Save();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// A writable field here so a host can redirect it, unlike Unity's read-only property.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "ar-app");
        public static bool isEditor;
        public static void OpenURL(string url) => Debug.Log("[Application] opens " + url);

        /// <summary>Renderer stand-in: writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
            Debug.Log("[Application] screenshot " + path);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Does nothing here, unlike Unity, which pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        /// <summary>
        /// Writes a log line instead of drawing in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) =>
            Debug.Log("[Gizmos] sphere at " + center + " radius " + radius + " " + color);
    }

    public class WWWForm
    {
        internal Dictionary<string, (byte[] data, string fileName)> binary = new Dictionary<string, (byte[], string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => binary[fieldName] = (contents, fileName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
