// Stand-in for Unity's 2D physics (Rigidbody2D, circle, box and edge colliders, trigger messages): the engine cannot be had here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag;
        Vector2 force;
        Vector2? moveTo;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        public void MovePosition(Vector2 p) => moveTo = p;

        internal void Step(float dt)
        {
            velocity = (velocity + force / mass * dt) * (1 / (1 + drag * dt));
            force = Vector2.zero;
            position = (moveTo ?? position) + velocity * dt;
            moveTo = null;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal abstract bool Overlaps(Collider2D other);

        internal static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            Vector2 p = c.Center, lo = b.Center - b.size / 2, hi = b.Center + b.size / 2;
            Vector2 near = new Vector2(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y));
            return Vector2.Distance(p, near) < c.radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Overlaps(Collider2D other) => other is CircleCollider2D c
            ? Vector2.Distance(Center, c.Center) < radius + c.radius
            : CircleBox(this, (BoxCollider2D)other);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return CircleBox(c, this);
            BoxCollider2D b = (BoxCollider2D)other;
            Vector2 d = Center - b.Center;
            return System.Math.Abs(d.x) < (size.x + b.size.x) / 2 && System.Math.Abs(d.y) < (size.y + b.size.y) / 2;
        }
    }

    // The elevator's door: it takes part in no trigger.
    public class EdgeCollider2D : Collider2D
    {
        internal override bool Overlaps(Collider2D other) => false;
    }

    static class Physics
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        // One physics step: bodies move, then each pair of overlapping colliders of which one is a trigger
        // sends OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D to the scripts of both objects.
        internal static void Step(float dt)
        {
            List<Component> all = Host.World().SelectMany(go => go.components).Where(c => c.Alive).ToList();
            foreach (Rigidbody2D rb in all.OfType<Rigidbody2D>()) rb.Step(dt);

            Collider2D[] colliders = all.OfType<Collider2D>().Where(c => c.enabled && !(c is EdgeCollider2D)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add((a, b));
                }

            foreach (var (a, b) in now)
                Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToArray())
                Send(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            if (a.gameObject.Alive && a.gameObject.activeInHierarchy) Host.SendToObject(a.gameObject, message, b);
            if (b.gameObject.Alive && b.gameObject.activeInHierarchy) Host.SendToObject(b.gameObject, message, a);
        }
    }
}
