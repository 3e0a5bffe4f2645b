// Stand-in for Unity's rendering and animation pieces: Renderer, SpriteRenderer, MeshRenderer, MeshFilter, Mesh,
// Material, Shader, Texture, Texture2D, RenderTexture, Animation, AnimationState, Animator, GUIText, Collider,
// BoxCollider. Nothing is drawn or animated: each is a blank placeholder that remembers what was asked of it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    // mesh is this filter's own copy (as Unity's mesh property makes one): a clone of the object that
    // still points at the original's mesh gets a copy of it on first use.
    public class MeshFilter : Component
    {
        Mesh m;

        public Mesh mesh
        {
            get
            {
                if (m == null) m = new Mesh();
                if (!ReferenceEquals(m.owner, this))
                {
                    Mesh copy = new Mesh();
                    copy.name = m.name;
                    copy.colors = m.colors;
                    copy.owner = this;
                    m = copy;
                }
                return m;
            }
        }
    }

    // Only the vertex colours are kept (a blank mesh has none until some are set).
    public class Mesh : Object
    {
        internal MeshFilter owner;
        Color[] vertexColors = new Color[0];

        public Color[] colors
        {
            get { return (Color[])vertexColors.Clone(); }
            set { vertexColors = value == null ? new Color[0] : (Color[])value.Clone(); }
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
            if (shader != null) name = shader.name;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Keeps its pixels (all clear at first); Apply does nothing.
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels[y * width + x] = color;
        }

        // Coordinates outside the texture are clamped to its edge; an empty texture reads clear.
        public Color GetPixel(int x, int y)
        {
            if (width <= 0 || height <= 0) return Color.clear;
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    // Play(name) makes that clip the playing one until Stop or another Play; clips never end by themselves.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    s.name = name;
                    states[name] = s;
                }
                return s;
            }
        }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop() { playing = null; }

        public bool IsPlaying(string name) { return playing != null && playing == name; }
    }

    // Remembers its parameters and the state last asked to play.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<string, int> ints = new Dictionary<string, int>();
        internal int playingState;

        public void SetInteger(string name, int value) { ints[name] = value; }

        public void Play(int stateNameHash) { playingState = stateNameHash; }
    }

    public class GUIText : Behaviour
    {
    }

    // 3D colliders: only held (GUIManager's camera mask); no 3D physics.
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }
}
