// Stand-in for the Unity engine's physics, rendering, mesh, audio and asset classes: they hold what
// the game's scripts set and read; nothing is simulated, drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public enum CollisionDetectionMode2D { Discrete, Continuous }

    public class Rigidbody2D : Component
    {
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect textureRect;
        // Left, bottom, right, top, in pixels.
        public Vector4 border;
    }

    public class Shader : Object
    {
        public static Shader Find(string shaderName)
        {
            return new Shader { name = shaderName };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            return floats.TryGetValue(propertyName, out float value) ? value : 0;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material sharedMaterial;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private bool ownMesh;

        // The first read gives this object its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!ownMesh)
                {
                    sharedMesh = new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = (Color[])sharedMesh.colors.Clone() };
                    ownMesh = true;
                }
                return sharedMesh;
            }
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // Nothing is played here.
        public void Play() { }
    }
}
