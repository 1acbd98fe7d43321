// A plain stand-in for Unity: box colliders, rays, collision messages and a character controller on
// the ground plane y = 0; only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The box in world space: its centre, its three unit axes and its half size along each.
        internal (Vector3 c, Vector3[] axes, float[] half) Box() {
            var r = transform.rotation;
            var s = Vector3.Scale(transform.lossyScale, size);
            return (transform.TransformPoint(center), new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
                new[] { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 });
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion) {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        private static List<BoxCollider> Active() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();

        /// <summary>
        /// The nearest point where the ray enters an active box; boxes the ray starts inside are passed over.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var collider in Active()) {
                var (c, axes, half) = collider.Box();
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++) {
                    float o = Vector3.Dot(origin - c, axes[i]), d = Vector3.Dot(direction, axes[i]);
                    if (Math.Abs(d) < 1e-6f) {
                        if (Math.Abs(o) > half[i]) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter < nearest) {
                    nearest = enter;
                    hitInfo.point = origin + direction * enter;
                }
            }
            return nearest < float.MaxValue;
        }

        /// <summary>
        /// Sends OnCollisionEnter and OnCollisionExit to both objects when two active boxes start or stop
        /// overlapping. A box that goes inactive is forgotten without an exit.
        /// </summary>
        internal static void Step() {
            var active = Active();
            touching.RemoveWhere(p => !active.Contains(p.Item1) || !active.Contains(p.Item2));
            for (int i = 0; i < active.Count; i++) {
                for (int j = i + 1; j < active.Count; j++) {
                    var pair = (active[i], active[j]);
                    bool overlap = Overlap(active[i], active[j]);
                    if (overlap && touching.Add(pair)) Tell(pair, "OnCollisionEnter");
                    else if (!overlap && touching.Remove(pair)) Tell(pair, "OnCollisionExit");
                }
            }
        }

        private static void Tell((BoxCollider a, BoxCollider b) pair, string message) {
            foreach (var b in pair.a.gameObject.components.OfType<MonoBehaviour>()) Engine.Send(b, message, new Collision { gameObject = pair.b.gameObject });
            foreach (var b in pair.b.gameObject.components.OfType<MonoBehaviour>()) Engine.Send(b, message, new Collision { gameObject = pair.a.gameObject });
        }

        // Separating axis test of two turned boxes: their six face normals and the nine edge crossings.
        private static bool Overlap(BoxCollider first, BoxCollider second) {
            var a = first.Box();
            var b = second.Box();
            var axes = a.axes.Concat(b.axes).Concat(a.axes.SelectMany(x => b.axes.Select(y => Vector3.Cross(x, y))));
            foreach (var axis in axes.Where(x => x.magnitude > 1e-4f)) {
                float reach = Enumerable.Range(0, 3).Sum(i => a.half[i] * Math.Abs(Vector3.Dot(a.axes[i], axis)) + b.half[i] * Math.Abs(Vector3.Dot(b.axes[i], axis)));
                if (Math.Abs(Vector3.Dot(b.c - a.c, axis)) > reach) return false;
            }
            return true;
        }
    }
}
