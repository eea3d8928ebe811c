// A stand-in for Unity: vectors, rotations, bounds, view planes and random numbers.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public float magnitude
        {
            get { return System.MathF.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            // Leaves out z, unlike Unity's Vector3.ToString, which prints all three components.
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
        }
    }

    /// <summary>
    /// Keeps the Euler angles it was made from, so a rotation set from it reads them back; of its
    /// four parts the scripts read z alone.
    /// </summary>
    public struct Quaternion
    {
        public float z;
        public Vector3 eulerAngles;

        /// <summary>
        /// Unity's order: z first, then x, then y.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            float half = System.MathF.PI / 360;
            float cx = System.MathF.Cos(euler.x * half), sx = System.MathF.Sin(euler.x * half);
            float cy = System.MathF.Cos(euler.y * half), sy = System.MathF.Sin(euler.y * half);
            float cz = System.MathF.Cos(euler.z * half), sz = System.MathF.Sin(euler.z * half);
            return new Quaternion { z = cy * cx * sz - sy * sx * cz, eulerAngles = euler };
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min
        {
            get { return center - size * 0.5f; }
        }

        public Vector3 max
        {
            get { return center + size * 0.5f; }
        }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, float d)
        {
            normal = inNormal;
            distance = d;
        }
    }

    public static class GeometryUtility
    {
        /// <summary>
        /// The six planes of an orthographic camera's view box, looking along +z, normals inward.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            // Ignores the camera's rotation and assumes an orthographic view; Unity builds the
            // planes from the camera's actual projection and orientation.
            Vector3 p = camera.transform.position;
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * camera.aspect;
            return new Plane[]
            {
                new Plane(new Vector3(1, 0, 0), halfWidth - p.x),
                new Plane(new Vector3(-1, 0, 0), halfWidth + p.x),
                new Plane(new Vector3(0, 1, 0), halfHeight - p.y),
                new Plane(new Vector3(0, -1, 0), halfHeight + p.y),
                new Plane(new Vector3(0, 0, 1), -p.z - camera.nearClipPlane),
                new Plane(new Vector3(0, 0, -1), p.z + camera.farClipPlane)
            };
        }

        /// <summary>
        /// False only when the box lies wholly behind one of the planes.
        /// </summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                Vector3 far = new Vector3(n.x >= 0 ? bounds.max.x : bounds.min.x, n.y >= 0 ? bounds.max.y : bounds.min.y, n.z >= 0 ? bounds.max.z : bounds.min.z);
                if (n.x * far.x + n.y * far.y + n.z * far.z + plane.distance < 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        /// <summary>
        /// The shortest turn from current to target, in degrees from -180 to 180.
        /// </summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360;
            return delta > 180 ? delta - 360 : delta <= -180 ? delta + 360 : delta;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The top is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            // The top is never returned here, since NextDouble stays below 1; Unity's float Range
            // includes max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}
