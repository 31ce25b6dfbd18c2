// Stand-in for Unity's physics (UnityEngine), kept simple: rigidbodies move with their velocity and
// gravity each fixed step; colliders are boxes on their transforms; when two first touch, the scripts
// of both get OnCollisionEnter or, where one is a trigger, OnTriggerEnter; there is no collision
// response. Raycasts hit the nearest active collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity, centerOfMass;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // A force applied over one fixed step.
        public void AddForce(Vector3 force) => velocity += force * (Engine.step / mass);
        public void MoveRotation(Quaternion rot) => rotation = rot;
        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - (position + rotation * centerOfMass));
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center, size = Vector3.one;

        // The world box: the oriented box's bounds, stretched back over the last step's motion.
        internal (Vector3 min, Vector3 max) Bounds()
        {
            Quaternion r = transform.rotation;
            Vector3 s = transform.lossyScale, c = transform.position + r * Vector3.Scale(s, center), h = Vector3.Scale(s, size) / 2;
            Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
            var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            Vector3 min = c - e, max = c + e, back = rigidbody ? rigidbody.velocity * -Engine.step : Vector3.zero;
            return (Physics.Min(min, min + back), Physics.Max(max, max + back));
        }
    }

    public class CharacterController : Collider
    {
        // Moves along the ground at speed units a second; there is no ground to fall to here.
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is fixed here, where Unity's Physics.gravity can be set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).ToList();

        internal static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        internal static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r).ToList())
            {
                if (rb.useGravity) rb.velocity += gravity * Engine.step;
                rb.position += rb.velocity * Engine.step;
                if (rb.angularVelocity.magnitude > 0)
                    rb.rotation = Quaternion.Euler(rb.angularVelocity * (57.29578f * Engine.step)) * rb.rotation;
            }
            List<Collider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    var (amin, amax) = a.Bounds();
                    var (bmin, bmax) = b.Bounds();
                    bool touching = (a.rigidbody || b.rigidbody) && a.gameObject != b.gameObject
                        && amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
                    // A contact that ends only leaves the set: no exit or stay message is sent,
                    // unlike Unity's OnCollisionExit, OnTriggerExit and their Stay forms.
                    if (!touching) contacts.Remove((a, b));
                    else if (contacts.Add((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
        }

        static void Touch(Collider self, Collider other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (Component c in self.gameObject.components.ToArray())
                Engine.Call(c, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
        }

        static float Axis(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Quaternion inv = Quaternion.Inverse(c.transform.rotation);
                Vector3 s = c.transform.lossyScale, o = inv * (ray.origin - c.transform.position), d = inv * ray.direction;
                Vector3 lo = Vector3.Scale(s, c.center - c.size / 2), hi = Vector3.Scale(s, c.center + c.size / 2);
                // Starting at zero, a ray whose origin lies inside a box hits it at once, unlike
                // Unity, which does not detect colliders the ray starts inside.
                float near = 0, far = best;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    float ok = Axis(o, k), dk = Axis(d, k), l = Math.Min(Axis(lo, k), Axis(hi, k)), h = Math.Max(Axis(lo, k), Axis(hi, k));
                    if (Math.Abs(dk) < 1e-7f) { if (ok < l || ok > h) near = float.MaxValue; continue; }
                    float t1 = (l - ok) / dk, t2 = (h - ok) / dk;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near == float.MaxValue) continue;
                best = near;
                // The hit carries only the collider; Unity's RaycastHit also fills point, normal
                // and distance.
                hit = new RaycastHit { collider = c };
            }
            return hit.collider != null;
        }
    }
}
