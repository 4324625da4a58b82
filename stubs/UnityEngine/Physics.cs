// Stand-in for the game engine's physics (UnityEngine): plain box colliders taken from position and
// scale, bodies moved by gravity and velocity, landing on solid colliders, and enter events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        [NonSerialized] internal Vector3 force;

        /// <summary>
        /// No mass is applied, so the force changes velocity as it would on a body of mass 1,
        /// Unity's default. The force is used up in the next Simulate step.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>
        /// Builds an axis-aligned box from the position and the absolute lossy scale only. Rotation
        /// and any collider size or centre are ignored, unlike Unity's BoxCollider.
        /// </summary>
        internal (Vector3 min, Vector3 max) Box()
        {
            var half = Abs(transform.lossyScale) * 0.5f;
            return (transform.position - half, transform.position + half);
        }

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        const float Touch = 0.001f;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            gravity = new Vector3(0, -9.81f, 0);
            contacts.Clear();
        }

        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody>();
            var colliders = new List<Collider>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.IsLive && go.activeInHierarchy)
                {
                    bodies.AddRange(go.GetComponents<Rigidbody>());
                    foreach (var c in go.GetComponents<Collider>())
                    {
                        if (c.enabled)
                        {
                            colliders.Add(c);
                        }
                    }
                }
            }
            foreach (var body in bodies)
            {
                Move(body, dt, colliders);
            }
            var touching = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider, Collider)>();
            foreach (var a in colliders)
            {
                var body = a.attachedRigidbody;
                if (body == null)
                {
                    continue;
                }
                foreach (var b in colliders)
                {
                    var other = b.attachedRigidbody;
                    if (other == body || (other != null && a.GetHashCode() > b.GetHashCode()) || !Overlap(a, b, Touch))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        events.Add((a, b));
                    }
                }
            }
            contacts = touching;
            // Only enter messages are sent, whereas Unity also sends stay and exit messages.
            foreach (var (a, b) in events)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Notify(a, b, trigger);
                Notify(b, a, trigger);
            }
        }

        /// <summary>
        /// The only contact response is lifting a falling body onto a floor's top when the overlap
        /// is at most half the body's height. There is no push-out sideways or from below, unlike
        /// Unity, which separates solid bodies in every direction.
        /// </summary>
        static void Move(Rigidbody body, float dt, List<Collider> colliders)
        {
            if (body.useGravity)
            {
                body.velocity += gravity * dt;
            }
            body.velocity += body.force * dt;
            body.transform.position += body.velocity * dt;
            body.force = Vector3.zero;
            if (body.velocity.y > 0)
            {
                return;
            }
            foreach (var own in colliders)
            {
                if (own.isTrigger || own.attachedRigidbody != body)
                {
                    continue;
                }
                foreach (var floor in colliders)
                {
                    if (floor.isTrigger || floor.attachedRigidbody == body || !Overlap(own, floor, 0))
                    {
                        continue;
                    }
                    var (ownMin, ownMax) = own.Box();
                    float depth = floor.Box().max.y - ownMin.y;
                    if (depth > 0 && depth <= (ownMax.y - ownMin.y) / 2)
                    {
                        body.transform.position += new Vector3(0, depth, 0);
                        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
                }
            }
        }

        static bool Overlap(Collider a, Collider b, float margin)
        {
            var (aMin, aMax) = a.Box();
            var (bMin, bMax) = b.Box();
            return aMin.x <= bMax.x + margin && bMin.x <= aMax.x + margin
                && aMin.y <= bMax.y + margin && bMin.y <= aMax.y + margin
                && aMin.z <= bMax.z + margin && bMin.z <= aMax.z + margin;
        }

        // Sent to the collider's object and to its body's object, disabled scripts included.
        static void Notify(Collider self, Collider other, bool trigger)
        {
            if (self == null || other == null)
            {
                return;
            }
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                targets.Add(body.gameObject);
            }
            foreach (var go in targets)
            {
                if (trigger)
                {
                    go.SendMessage("OnTriggerEnter", other);
                }
                else
                {
                    go.SendMessage("OnCollisionEnter", new Collision { collider = other });
                }
            }
        }
    }
}
