// A stand-in for Unity: 2D bodies, colliders and the raycast. There is no physics simulation:
// contacts are reported through Engine.Touch, and a force only adds to the velocity.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// An impulse on a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, size); }
        }
    }

    /// <summary>
    /// Has no radius here: its bounds are the zero-size box of Collider2D at its centre, so a ray
    /// meets it only through that point, unlike Unity's circle.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
        public Vector2 point;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.transform != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest active, enabled collider that the ray meets within the distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 d = ((Vector3)direction).normalized;
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject obj in Engine.objects)
            {
                Collider2D collider = obj.GetComponent<Collider2D>();
                if (collider == null || !collider.enabled || !obj.inScene || !obj.activeInHierarchy)
                {
                    continue;
                }
                Bounds box = collider.bounds;
                float near = 0;
                float far = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y;
                    float step = axis == 0 ? d.x : d.y;
                    float low = axis == 0 ? box.min.x : box.min.y;
                    float high = axis == 0 ? box.max.x : box.max.y;
                    if (System.MathF.Abs(step) < 1e-6f)
                    {
                        far = o < low || o > high ? -1 : far;
                        continue;
                    }
                    float enter = (low - o) / step;
                    float exit = (high - o) / step;
                    near = System.MathF.Max(near, System.MathF.Min(enter, exit));
                    far = System.MathF.Min(far, System.MathF.Max(enter, exit));
                }
                if (near <= far)
                {
                    distance = near;
                    hit.transform = obj.transform;
                    hit.point = origin + (Vector2)(d * near);
                }
            }
            return hit;
        }
    }
}
