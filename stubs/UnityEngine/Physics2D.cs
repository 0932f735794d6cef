// A plain stand-in for the Unity engine, not the engine itself: 2D physics with boxes only.
// Bodies fall and move, are pushed out of colliders that do not move, and contacts send the
// trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>A type only: nothing here sends 3D physics messages.</summary>
    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of size, centred on its object, in world units.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box has no offset and ignores the transform's scale and rotation; in Unity the box
        /// scales and turns with its transform.
        /// </summary>
        internal Vector2 center { get { return transform.position; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;

        /// <summary>Adds force / mass over one physics step to the velocity, as the default force mode does.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        const float contactSlop = 0.01f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Reset(bool gravityToo = true)
        {
            contacts.Clear();
            if (gravityToo) gravity = new Vector2(0f, -9.81f);
        }

        static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> found = new List<BoxCollider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is BoxCollider2D box && box.enabled && !box.destroyed) found.Add(box);
                }
            }
            return found;
        }

        static bool Moving(GameObject go)
        {
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        /// <summary>How far the boxes overlap on each axis; negative is a gap.</summary>
        static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 d = a.center - b.center;
            return new Vector2((a.size.x + b.size.x) / 2 - Mathf.Abs(d.x), (a.size.y + b.size.y) / 2 - Mathf.Abs(d.y));
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            foreach (BoxCollider2D box in Colliders())
            {
                if ((layerMask.value & (1 << box.gameObject.layer)) == 0) continue;
                Vector2 c = box.center;
                float dx = Mathf.Abs(point.x - c.x) - box.size.x / 2, dy = Mathf.Abs(point.y - c.y) - box.size.y / 2;
                dx = dx < 0 ? 0 : dx;
                dy = dy < 0 ? 0 : dy;
                if (dx * dx + dy * dy <= radius * radius) return box;
            }
            return null;
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (BoxCollider2D box in Colliders())
            {
                Vector2 c = box.center;
                if (Mathf.Abs(point.x - c.x) <= box.size.x / 2 && Mathf.Abs(point.y - c.y) <= box.size.y / 2) return box;
            }
            return null;
        }

        /// <summary>Only called with a zero direction here, which makes it a point test.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never read; Unity casts from the origin along it.
            return new RaycastHit2D { collider = OverlapPoint(origin) };
        }

        /// <summary>One physics step of Time.deltaTime.</summary>
        internal static void Simulate()
        {
            List<BoxCollider2D> colliders = Colliders();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                // Kinematic bodies do not move at all here; in Unity a kinematic body still moves
                // by its velocity.
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                body.velocity += gravity * body.gravityScale * Time.deltaTime;
                go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                BoxCollider2D mine = go.GetComponent<BoxCollider2D>();
                if (mine == null || !mine.enabled || mine.isTrigger) continue;
                foreach (BoxCollider2D other in colliders)
                {
                    // Only colliders on objects without a moving body push back, so two moving
                    // bodies pass through each other, unlike in Unity.
                    if (other.isTrigger || other.gameObject == go || Moving(other.gameObject)) continue;
                    Vector2 o = Overlap(mine, other);
                    if (o.x <= 0 || o.y <= 0) continue;
                    Vector3 p = go.transform.position;
                    if (o.x < o.y)
                    {
                        p.x += mine.center.x < other.center.x ? -o.x : o.x;
                        body.velocity = new Vector2(0, body.velocity.y);
                    }
                    else
                    {
                        p.y += mine.center.y < other.center.y ? -o.y : o.y;
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                    go.transform.position = p;
                }
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            // Any two touching colliders get messages here, even when neither object has a
            // Rigidbody2D, which Unity requires on at least one of them.
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject == colliders[j].gameObject) continue;
                    Vector2 o = Overlap(colliders[i], colliders[j]);
                    if (o.x >= -contactSlop && o.y >= -contactSlop) now.Add((colliders[i], colliders[j]));
                }
            }
            // Only Enter2D and Exit2D are sent; Unity also sends the Stay2D messages on each step
            // while a contact lasts.
            foreach ((BoxCollider2D, BoxCollider2D) pair in now)
            {
                if (!contacts.Contains(pair)) Send(pair.Item1, pair.Item2, "Enter2D");
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in contacts)
            {
                if (!now.Contains(pair)) Send(pair.Item1, pair.Item2, "Exit2D");
            }
            contacts = now;
        }

        static void Send(BoxCollider2D a, BoxCollider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
            {
                if (self.gameObject.destroyed) continue;
                object argument = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
                self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }
    }
}
