// A stand-in for Unity: camera, mesh, sprites, animation, particles and sound. Nothing is drawn or
// played; each keeps what the scripts set.

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Engine.objects.Find(o => o.tag == "MainCamera" && o.inScene && o.activeInHierarchy)?.GetComponent<Camera>(); }
        }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public int[] triangles;
        public Vector2[] uv;
        public Bounds bounds;

        /// <summary>
        /// Setting them sets the bounds around them.
        /// </summary>
        public Vector3[] vertices
        {
            get { return points; }
            set
            {
                points = value;
                Vector3 min = value.Length > 0 ? value[0] : Vector3.zero;
                Vector3 max = min;
                foreach (Vector3 v in value)
                {
                    min = new Vector3(System.MathF.Min(min.x, v.x), System.MathF.Min(min.y, v.y), System.MathF.Min(min.z, v.z));
                    max = new Vector3(System.MathF.Max(max.x, v.x), System.MathF.Max(max.y, v.y), System.MathF.Max(max.z, v.z));
                }
                bounds = new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
        }

        /// <summary>
        /// Normals only serve the renderer, which the stand-in lacks, so there is nothing to keep.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        Mesh ownMesh;

        public Mesh mesh
        {
            get { return ownMesh ?? (ownMesh = new Mesh()); }
        }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }
}
