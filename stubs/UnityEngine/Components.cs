// Stand-in for Unity's built-in components and services (the host engine, its speaker and its
// renderer are not rebuilt): sound and video write what plays to the console, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(int index) => Host.sceneToLoad = SceneManagement.SceneManager.names[index];
    }

    // Keeps its values in memory for the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class AudioClip : Object { }

    // The speaker is a device: a clip that plays is written to the console.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        /// <summary>
        /// Plays even when the source is disabled or its object inactive, where Unity refuses with
        /// a warning.
        /// </summary>
        public void Play() => Say(clip);
        public void PlayOneShot(AudioClip oneShot) => Say(oneShot);
        void Say(AudioClip c)
        {
            if (c != null) Console.WriteLine($"AudioSource plays {c.name} at pitch {pitch:0.00}");
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The clip itself is dropped; only a state under the new name is kept.
        /// </summary>
        public void AddClip(AnimationClip c, string newName) => states[newName] = new AnimationState();
        /// <summary>
        /// An unknown name throws here, where Unity's indexer returns null.
        /// </summary>
        public AnimationState this[string name] => states[name];
        /// <summary>
        /// isPlaying never turns false again and no clip advances, while in Unity it clears once
        /// the clip ends.
        /// </summary>
        public bool Play() => isPlaying = clip != null || states.Count > 0;
        public bool Play(string name) => isPlaying = states.ContainsKey(name) || clip?.name == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public float mipMapBias;
    }

    public enum TextureFormat { DXT1 }
    public enum FilterMode { Trilinear }

    public class Texture2D : Texture
    {
        /// <summary>
        /// format and mipChain are ignored, where Unity allocates the texture with them.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) => properties = new Dictionary<string, object>(source.properties);
        public bool HasProperty(string name) => properties.ContainsKey(name);
        public float GetFloat(string name) => properties.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetFloat(string name, float value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetTexture(string name, Texture value) => properties[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material shared;
        bool own;
        // The first read gives this renderer its own copy of the shared material; clones keep the shared one.
        public Material material
        {
            get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
            set { shared = value; own = true; }
        }
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
    }

    [Flags] public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
        public static Camera current { get; internal set; }
        public static Camera main
        {
            get
            {
                // Picks the first active, enabled camera in creation order, with no regard to the
                // MainCamera tag that Unity requires.
                foreach (GameObject g in GameObject.all)
                    if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public enum ForceMode { Acceleration }

    // No gravity and no collisions: a body that is not kinematic moves by its velocity.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic) velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
    }

    // A real HTTP download (HttpClient, so the usual proxy settings apply).
    public class WWW : CustomYieldInstruction
    {
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Task.Run(async () =>
            {
                using var client = new HttpClient();
                using HttpResponseMessage reply = await client.GetAsync(url);
                reply.EnsureSuccessStatusCode();
                return await reply.Content.ReadAsByteArrayAsync();
            });
        }

        public bool isDone => download.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error => download.IsCompleted ? download.Exception?.InnerException.Message : null;
        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        // The texture takes the size that a PNG's header gives; other data gives Unity's 8x8 stand-in.
        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] b = bytes;
            bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
            tex.width = png ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 8;
            tex.height = png ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 8;
        }
    }
}
