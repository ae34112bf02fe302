// Stand-in for the engine's audio, rendering, animation and physics components. They keep the state
// the code sets and reads back; no sound is played and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (a placeholder clip lasts one second).</summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        [NonSerialized] private bool _playing;
        [NonSerialized] private bool _paused;
        [NonSerialized] private float _playedBeforePause;
        [NonSerialized] private float _runStart;

        /// <summary>Playing from Play until Stop, Pause or, unless it loops, the clip's end.</summary>
        public bool isPlaying
        {
            get
            {
                if (!_playing || _paused) return false;
                float length = clip != null ? clip.length : 0f;
                return loop && length > 0f || Played() < length;
            }
        }

        /// <summary>Seconds of the clip played, in unscaled time at the pitch.</summary>
        private float Played() { return _playedBeforePause + (Time.unscaledTime - _runStart) * Math.Abs(pitch); }

        public void Play()
        {
            _playing = true;
            _paused = false;
            _playedBeforePause = 0f;
            _runStart = Time.unscaledTime;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            if (!_playing || _paused) return;
            _playedBeforePause = Played();
            _paused = true;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Texture : Object
    {
        public int width;
        public int height;

        /// <summary>No graphics device here: the handle is the object's instance id.</summary>
        public IntPtr GetNativeTexturePtr() { return new IntPtr(GetInstanceID()); }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>Keeps its pixels; encodes and decodes PNG.</summary>
    public class Texture2D : Texture
    {
        [NonSerialized] internal Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            Resize(width, height);
        }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            _pixels = new Color[w * h];
        }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped here; Unity clamps or repeats them by
            // the texture's wrap mode.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return _pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            _pixels[y * width + x] = color;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }

        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        /// <summary>Nothing is drawn here: the screen reads back as opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, Color.black);
        }

        public Color32[] GetPixels32() { return Array.ConvertAll(_pixels, c => (Color32)c); }

        public void SetPixels32(Color32[] colors) { SetPixels(Array.ConvertAll(colors, c => (Color)c)); }

        public byte[] EncodeToPNG() { return Png.Encode(this); }

        public bool LoadImage(byte[] data) { return Png.Decode(data, this); }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        [NonSerialized] private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
            shader = source.shader;
            _properties = new Dictionary<string, object>(source._properties);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { _properties[propertyName + ".offset"] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { _properties[propertyName + ".scale"] = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Independent of sharedMaterial here; in Unity, reading material first makes a
        /// per-renderer copy of sharedMaterial.
        /// </summary>
        public Material material;
        public Material sharedMaterial;
        public bool receiveShadows;
        public bool castShadows;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        /// <summary>The box around the vertices, kept up to date as the engine does.</summary>
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds();
                Bounds b = new Bounds(vertices[0], Vector3.zero);
                foreach (Vector3 v in vertices) b.Encapsulate(v);
                return b;
            }
        }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Independent of sharedMesh here; in Unity, reading mesh first makes a copy of sharedMesh.
        /// </summary>
        public Mesh mesh;
        public Mesh sharedMesh;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        [NonSerialized] private Material _material;

        /// <summary>The text's material: the font's own (a default one here) until one is set.</summary>
        public Material material
        {
            get
            {
                if (_material == null) _material = new Material((Shader)null);
                return _material;
            }
            set { _material = value; }
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>No particles are simulated here: a system is never alive.</summary>
        public bool IsAlive(bool withChildren) { return false; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    /// <summary>An orthographic camera over a rectangle of the world, mapping viewport and screen points to it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                // Returned even when disabled here; Unity's main takes only an enabled camera
                // tagged MainCamera.
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

        private Vector3 Origin { get { return transform.position; } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographicSize * 2f, w = h * aspect;
            // The camera's rotation is ignored and z is added to its own z; Unity rotates by the
            // camera and takes z as distance in front of it.
            return Origin + new Vector3((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            float h = orthographicSize * 2f, w = h * aspect;
            Vector3 d = p - Origin;
            return new Vector3(d.x / w + 0.5f, d.y / h + 0.5f, d.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }


        public Ray ViewportPointToRay(Vector3 p)
        {
            Vector3 o = ViewportToWorldPoint(p);
            return new Ray(o, transform.forward);
        }

    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>Keeps its parameters; states are not run.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetTrigger(string name) { _parameters[name] = true; }
        public void Rebind() { _parameters.Clear(); }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
    }

    /// <summary>Plays its clip for the clip's length.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        [NonSerialized] private float _endTime = -1f;
        [NonSerialized] private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!_states.TryGetValue(name, out s)) _states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool isPlaying { get { return _endTime >= 0f && (wrapMode == WrapMode.Loop || Time.time < _endTime); } }

        public bool Play()
        {
            _endTime = Time.time + (clip != null ? clip.length : 0f);
            return clip != null;
        }

    }
}
