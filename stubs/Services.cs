// Stand-in for the Unity engine (UnityEngine, UnityEngine.Analytics): cameras, renderers, assets,
// input and services. Nothing is drawn or heard; textures, materials and renderers keep their state only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum TextureFormat { ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches => World.fingers.Values.ToArray();
        public static int touchCount => World.fingers.Count;
    }

    // Orthographic: the screen (1024x768) centre maps to the camera's position, orthographicSize
    // world units to half the screen height, turned by its rotation.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 4f / 3, nearClipPlane = 0.3f, farClipPlane = 1000;
        public bool orthographic = true;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        public static Camera main => World.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy && !g.isAsset)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = orthographicSize / 384f;
            return transform.position + transform.rotation * new Vector3((p.x - 512) * k, (p.y - 384) * k, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = orthographicSize / 384f;
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / k + 512, l.y / k + 384, l.z);
        }

        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public class Renderer : Behaviour
    {
        Material _material;
        public int sortingOrder;
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }
        public bool Create() => true;
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        /// <summary>
        /// The texture and pivot are ignored, so bounds are always centred on zero. In Unity a
        /// sprite's bounds move with its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only as long as the process here, unlike Unity, which saves them to disk
        /// across runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, whereas Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Prints the event instead of sending it to the Unity Analytics service, and always
            // reports Ok.
            Console.WriteLine($"Analytics: {customEventName} {{{string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))}}}");
            return AnalyticsResult.Ok;
        }
    }
}
