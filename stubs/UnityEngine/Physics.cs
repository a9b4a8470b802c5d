// Stand-in for the Unity engine's physics: colliders tested by their world axis-aligned bounds,
// Rigidbodies moved by their velocity (no forces or gravity but drag), trigger and collision messages on
// the first step a pair overlaps, and Physics.OverlapSphere. Not Unity: a plain replacement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Rigidbody : Component
    {
        /// <summary>Host: slows the body each step while nothing drives it, as Unity's drag does.</summary>
        public float drag;
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// Step reads only the three FreezePosition flags. The rotation flags have no effect, since
        /// this stub never rotates bodies.
        /// </summary>
        public RigidbodyConstraints constraints;

        public void Sleep() { velocity = Vector3.zero; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 LocalHalfSize { get { return Vector3.zero; } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        /// <summary>The world axis-aligned box around the collider's local box.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 h = LocalHalfSize;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalHalfSize { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 LocalHalfSize { get { return new Vector3(radius, radius, radius); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        /// <summary>
        /// The capsule always lies along the local Y axis here, because there is no direction
        /// setting as on Unity's CapsuleCollider. A height below twice the radius gives a box of
        /// radius on every side: radius 0.5 and height 0.6 give a half height of max(0.5, 0.3) =
        /// 0.5.
        /// </summary>
        internal override Vector3 LocalHalfSize { get { return new Vector3(radius, Math.Max(radius, height * 0.5f), radius); } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> ActiveColliders()
        {
            return Engine.ActiveComponents<Collider>().FindAll(c => c.enabled);
        }

        /// <summary>One fixed step: moves the bodies, then sends the messages of new overlaps.</summary>
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.ActiveComponents<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.drag > 0f) rb.velocity = rb.velocity * (1f / (1f + rb.drag * Time.fixedDeltaTime));
                Vector3 v = rb.velocity * Time.fixedDeltaTime;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
                rb.transform.position = rb.transform.position + v;
            }
            List<Collider> colliders = ActiveColliders();
            Dictionary<Collider, (Vector3 min, Vector3 max, Rigidbody body)> boxes = new Dictionary<Collider, (Vector3, Vector3, Rigidbody)>();
            List<Collider> moving = new List<Collider>();
            foreach (Collider c in colliders)
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                Rigidbody body = c.attachedRigidbody;
                boxes[c] = (min, max, body);
                if (body != null) moving.Add(c);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (Collider a in moving)
            {
                var ba = boxes[a];
                foreach (Collider b in colliders)
                {
                    if (a == b) continue;
                    var bb = boxes[b];
                    if (bb.body == ba.body || (bb.body != null && now.Contains((b, a)))) continue;
                    if (ba.min.x > bb.max.x || ba.max.x < bb.min.x || ba.min.y > bb.max.y || ba.max.y < bb.min.y || ba.min.z > bb.max.z || ba.max.z < bb.min.z) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (!a || !b) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Notify(a.gameObject, "OnTriggerEnter", b);
                    Notify(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    // Any non-trigger pair gets OnCollisionEnter here, even when its only body is
                    // kinematic. Unity sends no collision message between a kinematic body and a
                    // static or kinematic collider.
                    Notify(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Notify(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
        }

        static void Notify(GameObject go, string message, object argument)
        {
            if (!go) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Send(mb, message, argument);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, -1);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (Vector3.Distance(closest, position) <= radius) result.Add(c);
            }
            return result.ToArray();
        }

        internal static void Reset() { touching.Clear(); }
    }
}
