// Stands in for Unity's 2D physics in its plainest form (velocity moves, oriented box triggers),
// plus LayerMask and the 3D raycast types the scripts name (there are no 3D colliders).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal Vector2[] Corners()
        {
            Vector2 h = size / 2;
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
                .Select(c => (Vector2)transform.TransformPoint(offset + c)).ToArray();
        }
    }

    /// <summary>Each fixed step moves the rigidbodies, then sends trigger exits and enters for the pairs that changed.</summary>
    internal static class Physics2D
    {
        static List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();

        internal static void Reset() => contacts.Clear();

        internal static void Step(float dt)
        {
            var live = GameObject.all.Where(g => g.live).ToList();
            foreach (var rb in live.SelectMany(g => g.comps.OfType<Rigidbody2D>()))
                rb.transform.position += (Vector3)(rb.velocity * dt);
            var boxes = live.SelectMany(g => g.comps.OfType<BoxCollider2D>()).Where(c => c.enabled).ToDictionary(c => c, c => c.Corners());
            var now = new List<(Collider2D, Collider2D)>();
            foreach (var a in boxes.Keys.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (var b in boxes.Keys)
                {
                    if (b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && !now.Contains((b, a))
                        && !Apart(boxes[a], boxes[b]) && !Apart(boxes[b], boxes[a]))
                        now.Add((a, b));
                }
            }
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList())
                Send(p, "OnTriggerExit2D");
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList())
                Send(p, "OnTriggerEnter2D");
            contacts = now;
        }

        // Separating-axis test over the edge normals of p.
        static bool Apart(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector2 e = p[(i + 1) % 4] - p[i], n = new Vector2(-e.y, e.x);
                float pMin = p.Min(v => v.x * n.x + v.y * n.y), pMax = p.Max(v => v.x * n.x + v.y * n.y);
                float qMin = q.Min(v => v.x * n.x + v.y * n.y), qMax = q.Max(v => v.x * n.x + v.y * n.y);
                if (pMax <= qMin || qMax <= pMin)
                    return true;
            }
            return false;
        }

        // Each side's scripts hear of the other's collider, while its object is still active.
        static void Send((Collider2D a, Collider2D b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                if (self.gameObject.live)
                {
                    foreach (var m in self.gameObject.comps.OfType<MonoBehaviour>().ToArray())
                        m.Send(message, other);
                }
            }
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Each distinct name gets its own number on first use; 0 is "Default".</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name not set up as a layer; this stub adds the name and
            // returns a new index.
            if (!names.Contains(layerName))
                names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Always reports no hit, since no 3D colliders exist here.
            hitInfo = default;
            return false;
        }
    }
}
