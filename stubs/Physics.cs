// A plain stand-in for the Unity engine: 2D physics with axis-aligned boxes, gravity, push-out from
// boxes without a body, contacts and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // An impulse changes the velocity at once; a force does so over one physics step.
            velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// The box is size times localScale, centred on the transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Min
        {
            get { return (Vector2)transform.position - Half; }
        }

        internal Vector2 Max
        {
            get { return (Vector2)transform.position + Half; }
        }

        Vector2 Half
        {
            get { return new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2); }
        }
    }

    public class Collision2D
    {
        /// <summary>
        /// The other object of the pair.
        /// </summary>
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Layer names by number, as the project's settings give them; the host fills them in.
        /// </summary>
        public static readonly string[] layerNames = new string[32];

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string name in names)
            {
                int layer = System.Array.IndexOf(layerNames, name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        const float contact = 0.0001f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// The nearest box that the ray meets within distance; a ray that starts inside a box hits it
        /// at distance 0. Without a mask every layer is hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            foreach (BoxCollider2D box in Boxes())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                float enter = 0, exit = distance;
                Slab(origin.x, direction.x, box.Min.x, box.Max.x, ref enter, ref exit);
                Slab(origin.y, direction.y, box.Min.y, box.Max.y, ref enter, ref exit);
                if (enter <= exit && (nearest.collider == null || enter < nearest.distance))
                {
                    nearest.collider = box;
                    nearest.distance = enter;
                }
            }
            return nearest;
        }

        // Narrows [enter, exit], the stretch of the ray inside the box's bounds along one axis.
        static void Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                if (origin < min || origin > max)
                {
                    exit = -1;
                }
                return;
            }
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        /// <summary>
        /// Gravity and velocity move each body; a body's box is pushed out of each box that has no
        /// body. Then each pair that has come to touch gets OnCollisionEnter2D on both sides.
        /// </summary>
        internal static void Step(float dt)
        {
            List<BoxCollider2D> boxes = Boxes();
            foreach (Rigidbody2D body in Host.Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y += gravity * body.gravityScale * dt;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                foreach (BoxCollider2D wall in boxes)
                {
                    if (box != null && wall.GetComponent<Rigidbody2D>() == null)
                    {
                        PushOut(body, box, wall);
                    }
                }
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector2 overlap = Overlap(boxes[i], boxes[j]);
                    bool moving = boxes[i].GetComponent<Rigidbody2D>() != null || boxes[j].GetComponent<Rigidbody2D>() != null;
                    if (moving && overlap.x > -contact && overlap.y > -contact)
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> before = touching;
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Where(pair => !before.Contains(pair)).ToList())
            {
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
            }
        }

        // How deep two boxes overlap along each axis; a negative value is the gap between them.
        static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            return new Vector2(Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x), Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y));
        }

        // Moves the body out along the shallower axis; it loses its speed in that direction.
        static void PushOut(Rigidbody2D body, BoxCollider2D box, BoxCollider2D wall)
        {
            Vector2 overlap = Overlap(box, wall);
            if (overlap.x <= 0 || overlap.y <= 0)
            {
                return;
            }
            Vector3 position = body.transform.position;
            Vector3 wallPosition = wall.transform.position;
            if (overlap.x < overlap.y)
            {
                position.x += position.x < wallPosition.x ? -overlap.x : overlap.x;
                body.velocity.x = 0;
            }
            else
            {
                position.y += position.y < wallPosition.y ? -overlap.y : overlap.y;
                body.velocity.y = 0;
            }
            body.transform.position = position;
        }

        static List<BoxCollider2D> Boxes()
        {
            return Host.Active().SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
        }
    }
}
