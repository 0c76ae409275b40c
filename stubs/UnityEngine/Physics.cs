// Stand-in for the Unity engine: box colliders, trigger overlaps and ray casts, without rotation or scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool on = true;
        /// <summary>Times this collider was turned off: each forgets its overlaps.</summary>
        int offs;

        public bool isTrigger;

        public bool enabled
        {
            get => on;
            set
            {
                if (on && !value) offs++;
                on = value;
            }
        }

        internal bool live => on && !gameObject.destroyed && gameObject.activeInHierarchy;

        /// <summary>Changes whenever this collider, or the object of it or of a parent, is turned off.</summary>
        internal int stamp
        {
            get
            {
                int s = offs;
                for (Transform t = transform; t != null; t = t.parent) s += t.gameObject.offs;
                return s;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 worldCenter => transform.position + center;
    }

    /// <summary>A box of its size that only Move moves.</summary>
    public class CharacterController : BoxCollider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static readonly Dictionary<(BoxCollider, BoxCollider), (int, int)> overlaps = new Dictionary<(BoxCollider, BoxCollider), (int, int)>();

        static List<BoxCollider> LiveBoxes() =>
            GameObject.all.SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.live).ToList();

        /// <summary>Boxes that only touch do not overlap.</summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.worldCenter - b.worldCenter;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 - 1e-4f
                && Math.Abs(d.y) < (a.size.y + b.size.y) / 2 - 1e-4f
                && Math.Abs(d.z) < (a.size.z + b.size.z) / 2 - 1e-4f;
        }

        /// <summary>
        /// Sends OnTriggerExit for the overlaps that ended and OnTriggerEnter for those that began, where
        /// at least one of the pair is a trigger. An overlap whose collider was turned off since is
        /// forgotten without an exit, and enters again if it still holds.
        /// </summary>
        internal static void Step()
        {
            var events = new List<(string, BoxCollider, BoxCollider)>();
            foreach (var pair in overlaps.ToList())
            {
                var (a, b) = pair.Key;
                bool kept = a.live && b.live && pair.Value == (a.stamp, b.stamp);
                if (kept && Overlap(a, b)) continue;
                overlaps.Remove(pair.Key);
                if (kept) events.Add(("OnTriggerExit", a, b));
            }
            List<BoxCollider> boxes = LiveBoxes();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && !overlaps.ContainsKey((a, b)) && Overlap(a, b))
                    {
                        overlaps[(a, b)] = (a.stamp, b.stamp);
                        events.Add(("OnTriggerEnter", a, b));
                    }
                }
            foreach (var (message, a, b) in events)
            {
                Send(a, message, b);
                Send(b, message, a);
            }
        }

        static void Send(Collider to, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(message, other);
        }

        /// <summary>The nearest non-trigger collider that the ray enters; those that hold the origin are passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            Vector3 d = direction * (1 / length);
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in LiveBoxes().Where(c => !c.isTrigger))
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 c = box.worldCenter;
                if (Slab(origin.x, d.x, c.x, box.size.x, ref enter, ref exit)
                    && Slab(origin.y, d.y, c.y, box.size.y, ref enter, ref exit)
                    && Slab(origin.z, d.z, c.z, box.size.z, ref enter, ref exit)
                    && enter > 0 && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Narrows the stretch of the ray that lies inside the box along one axis.</summary>
        static bool Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
        {
            float low = center - size / 2, high = center + size / 2;
            if (direction == 0) return origin > low && origin < high;
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter < exit;
        }
    }
}
