// A plain stand-in for the Unity engine: axis-aligned boxes for 3D rays and spheres, and 2D bodies
// that fall, move and report the start of each contact.
namespace UnityEngine
{
    // A box centred at its transform.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        // Layer names, indexed by layer; a name the host asks for is added.
        private static readonly List<string> _names = new() { "Default" };
        private int _mask;

        public static implicit operator int(LayerMask mask) => mask._mask;

        public static implicit operator LayerMask(int mask) => new LayerMask { _mask = mask };

        public static int NameToLayer(string layerName)
        {
            if (!_names.Contains(layerName))
            {
                _names.Add(layerName);
            }
            return _names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Where(_names.Contains).Aggregate(0, (mask, n) => mask | 1 << _names.IndexOf(n));
    }

    public static class Physics
    {
        // The nearest box on the mask's layers that the ray meets within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var box in Boxes(layerMask))
            {
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float low = box.transform.position[i] - box.size[i] / 2 - origin[i], high = low + box.size[i];
                    if (direction[i] == 0)
                    {
                        far = low > 0 || high < 0 ? -1 : far;
                    }
                    else
                    {
                        near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
                        far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
                    }
                }
                // A ray starting inside a box hits it here at distance 0, unlike Unity, which
                // ignores colliders that contain the origin.
                if (near <= far)
                {
                    hitInfo.collider = box;
                    maxDistance = near;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Boxes(layerMask).Any(box =>
            {
                float squared = 0;
                for (int i = 0; i < 3; i++)
                {
                    float outside = Math.Max(Math.Abs(position[i] - box.transform.position[i]) - box.size[i] / 2, 0);
                    squared += outside * outside;
                }
                return squared <= radius * radius;
            });
        }

        private static IEnumerable<Collider> Boxes(int layerMask) => Host.Components<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
    }

    internal static class Physics2D
    {
        // Pairs of boxes, a body's first, that overlapped after the last step.
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new();

        internal static void Step()
        {
            var bodies = Host.Components<Rigidbody2D>().ToList();
            foreach (var body in bodies)
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var mine in bodies.SelectMany(b => b.gameObject.components.OfType<Collider2D>()))
            {
                foreach (var other in Host.Components<Collider2D>().Where(c => c.gameObject != mine.gameObject && Overlap(mine, c)))
                {
                    touching.Add((mine, other));
                    if (contacts.Contains((mine, other)))
                    {
                        continue;
                    }
                    if (mine.isTrigger || other.isTrigger)
                    {
                        Host.Send(mine.gameObject, "OnTriggerEnter2D", other);
                        Host.Send(other.gameObject, "OnTriggerEnter2D", mine);
                    }
                    else
                    {
                        // Solid contacts are only reported here: the bodies keep moving through
                        // each other, unlike Unity's solver, which pushes them apart.
                        Host.Send(mine.gameObject, "OnCollisionEnter2D", new Collision2D());
                        Host.Send(other.gameObject, "OnCollisionEnter2D", new Collision2D());
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 centreA = a.transform.position + (Vector3)a.offset, centreB = b.transform.position + (Vector3)b.offset;
            return Math.Abs(centreA.x - centreB.x) < (a.size.x + b.size.x) / 2
                && Math.Abs(centreA.y - centreB.y) < (a.size.y + b.size.y) / 2;
        }
    }
}
