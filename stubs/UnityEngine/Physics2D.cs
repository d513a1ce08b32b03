// Stand-in for the Unity engine: 2D colliders as boxes around their object, the point cast under
// the pointer and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public bool enabled = true;

        internal virtual Vector2 Size => new Vector2(1, 1);

        internal bool Working => enabled && gameObject.Live && gameObject.activeInHierarchy;

        internal bool Contains(Vector2 point) =>
            System.Math.Abs(point.x - transform.position.x) <= Size.x / 2 && System.Math.Abs(point.y - transform.position.y) <= Size.y / 2;

        internal bool Overlaps(Collider2D other) =>
            System.Math.Abs(other.transform.position.x - transform.position.x) < (Size.x + other.Size.x) / 2 &&
            System.Math.Abs(other.transform.position.y - transform.position.y) < (Size.y + other.Size.y) / 2;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size => size;
    }

    /// <summary>
    /// Its shape is a unit box, the size of a placeholder sprite.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only the zero-length cast: the front-most (smallest z) collider under the point; of two at
        /// the same z, the newer, drawn on top.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = null;
            foreach (var collider in Collider2D.all)
            {
                if (collider.Working && collider.Contains(origin) && (hit == null || collider.transform.position.z <= hit.transform.position.z))
                {
                    hit = collider;
                }
            }
            return new RaycastHit2D { collider = hit };
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to the behaviours of a collider that starts to overlap another.
        /// </summary>
        internal static void SendTriggers()
        {
            foreach (var behaviour in MonoBehaviour.all.ToList())
            {
                var collider = behaviour.GetComponent<Collider2D>();
                if (collider == null || !collider.Working || PlayerLoop.Message(behaviour, "OnTriggerEnter2D") == null) continue;
                var now = Collider2D.all.Where(c => c != collider && c.Working && collider.Overlaps(c)).ToList();
                foreach (var other in now.Where(c => !collider.touching.Contains(c))) PlayerLoop.Send(behaviour, "OnTriggerEnter2D", other);
                collider.touching.Clear();
                collider.touching.UnionWith(now);
            }
        }
    }
}
