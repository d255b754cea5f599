/*
 * Stand-in for the game engine's 2D physics (not a physics engine): a Rigidbody2D moves its object
 * by its velocity under gravity each step; boxes aligned with the axes meet rays and, when two
 * begin to overlap, trigger each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Min and Max ignore rotation and offset, which the engine applies to a BoxCollider2D.
        /// </summary>
        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
        Vector2 Half => new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) / 2;
    }

    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        // The engine's own layers, then each new name gets the next free number from 8 on.
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// A name not in the list is added and gets a new number, while the engine returns -1 for a
        /// layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        // The nearest box of the masked layers that the ray meets within the distance; a ray that
        // starts inside a box meets it where it starts.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (BoxCollider2D box in Boxes().Where(b => (layerMask >> b.gameObject.layer & 1) != 0))
            {
                float enter = 0, exit = distance;
                Vector2 normal = -d;
                for (int i = 0; i < 2; i++)
                {
                    float near = (box.Min[i] - origin[i]) / d[i], far = (box.Max[i] - origin[i]) / d[i];
                    if (d[i] == 0)
                    {
                        bool outside = origin[i] < box.Min[i] || origin[i] > box.Max[i];
                        near = outside ? float.PositiveInfinity : float.NegativeInfinity;
                        far = float.PositiveInfinity;
                    }
                    if (Math.Min(near, far) > enter)
                    {
                        enter = Math.Min(near, far);
                        normal = i == 0 ? new Vector2(-Math.Sign(d.x), 0) : new Vector2(0, -Math.Sign(d.y));
                    }
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit)
                {
                    best = new RaycastHit2D { point = origin + d * enter, normal = normal, collider = box };
                    distance = enter;
                }
            }
            return best;
        }

        static List<BoxCollider2D> Boxes() => Engine.Live().SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            List<BoxCollider2D> boxes = Boxes();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Any overlapping pair with a Rigidbody2D on either side gets OnTriggerEnter2D
                    // and nothing pushes the two apart. The engine sends trigger calls only if a
                    // collider is a trigger and otherwise resolves the contact.
                    if (a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer))
                        || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null
                        || a.Min.x > b.Max.x || b.Min.x > a.Max.x || a.Min.y > b.Max.y || b.Min.y > a.Max.y)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Trigger(a, b);
                        Trigger(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Trigger(Collider2D receiver, Collider2D other)
        {
            foreach (Component c in receiver.gameObject.components.ToList())
            {
                Engine.Call(c, "OnTriggerEnter2D", other);
            }
        }
    }
}
