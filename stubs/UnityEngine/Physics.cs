// Stands in for the Unity engine's physics: boxes in world axes, no gravity, no collision response.
// It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float maxAngularVelocity = 7;

        // Mass 1.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        /// <summary>
        /// The mode is ignored, and the torque is added straight to angularVelocity. Unity's
        /// ForceMode.Force scales torque by time step and inertia.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
            angularVelocity += transform.rotation * torque;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Rigidbody2D : Component {
        public float angularVelocity;
        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public abstract class Collider : Component {
        public bool enabled = true;
        internal abstract (Vector3 mid, Vector3 half) Box();
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1), center;
        internal override (Vector3, Vector3) Box() => (transform.position + transform.rotation * center, size / 2);
    }

    public class CapsuleCollider : Collider {
        public float radius = 0.5f, height = 2;
        internal override (Vector3, Vector3) Box() => (transform.position, new Vector3(radius, height / 2, radius));
    }

    public class Collision {
        public Collider collider;
        public GameObject gameObject;
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public static class Physics {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Find<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1);
        // The nearest box that the ray enters; not one that it starts inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
            hit = new RaycastHit { distance = maxDistance };
            direction = direction.normalized;
            foreach (var c in Colliders()) {
                if ((1 << c.gameObject.layer & layerMask) == 0) continue;
                var (mid, half) = c.Box();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++) {
                    float o = origin[i] - mid[i], d = direction[i];
                    if (d == 0) {
                        if (Math.Abs(o) > half[i]) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= hit.distance) hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        // Moves bodies, then tells both objects of each pair of colliders that has just begun to overlap.
        internal static void Simulate() {
            // Only velocity moves a body here. angularVelocity never turns it, whereas Unity
            // rotates rigidbodies by their angular velocity.
            foreach (var r in Engine.Find<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
            foreach (var r in Engine.Find<Rigidbody2D>()) r.transform.Rotate(new Vector3(0, 0, r.angularVelocity * Time.deltaTime));
            var cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var begun = new List<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++) {
                    Collider a = cs[i], b = cs[j];
                    if (a.transform.root == b.transform.root || !Overlap(a, b)) continue;
                    if (a.GetComponentInParent<Rigidbody>() == null && b.GetComponentInParent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) begun.Add((a, b));
                }
            contacts = now;
            // Only OnCollisionEnter is sent. Unity also sends OnCollisionStay while a pair keeps
            // touching and OnCollisionExit when it parts.
            foreach (var (a, b) in begun) {
                Tell(a, b);
                Tell(b, a);
            }
        }
        static bool Overlap(Collider a, Collider b) {
            var (ma, ha) = a.Box();
            var (mb, hb) = b.Box();
            for (int i = 0; i < 3; i++)
                if (Math.Abs(ma[i] - mb[i]) >= ha[i] + hb[i]) return false;
            return true;
        }
        static void Tell(Collider to, Collider other) {
            foreach (var b in to.gameObject.comps.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, "OnCollisionEnter", new Collision { collider = other, gameObject = other.gameObject });
        }
    }
}
