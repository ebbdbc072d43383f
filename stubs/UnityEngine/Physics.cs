// Stand-in for the Unity engine (not Unity's code): 2D colliders and ray hits on their bounds, an
// orthographic camera at 100 pixels a unit on a 1080x1920 screen, and the touches the host sets.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.one; } }
        internal Vector2 Min { get { return Center - Extent; } }
        internal Vector2 Max { get { return Center + Extent; } }
        Vector2 Center { get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
        Vector2 Extent { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(Size.x * s.x), Mathf.Abs(Size.y * s.y)) / 2; } }
        /// <summary>Empty, as in Unity, while the collider is disabled or its object inactive.</summary>
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
                return new Bounds { center = new Vector3(Center.x, Center.y, transform.position.z), extents = Extent };
            }
        }
        /// <summary>
        /// A circle is tested as its bounding square, so points in the square's corners count as
        /// hits here but not in Unity.
        /// </summary>
        internal bool Holds(Vector2 p) { return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y; }
        internal bool Overlaps(Collider2D o) { return Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
        public bool simulated = true;
        /// <summary>
        /// The force is added straight to velocity, with no regard to mass or time step, unlike
        /// Unity. MovePosition moves the body at once rather than on the next physics step as in
        /// Unity.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force; }
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, Mathf.Infinity); }
        /// <summary>
        /// Distance and direction are ignored. Only the origin's x and y are tested, and of the
        /// colliders holding that point, the one with the least z wins.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            var p = new Vector2(ray.origin.x, ray.origin.y);
            var hit = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.Holds(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
            return hit == null ? new RaycastHit2D() : new RaycastHit2D { collider = hit, point = p };
        }
    }

    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 100;
        public const int Width = 1080, Height = 1920;
        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Width / 2f, (p.y - c.y) * PixelsPerUnit + Height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            return new Vector3((s.x - Width / 2f) / PixelsPerUnit + c.x, (s.y - Height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            var w = ScreenToWorldPoint(new Vector3(s.x, s.y, 0));
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        /// <summary>The touches of this frame, set by the host.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
