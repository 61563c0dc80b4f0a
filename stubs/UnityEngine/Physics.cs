// Stands in for the Unity engine's physics, only as far as the ball needs: rigid spheres with
// gravity, pushed out of boxes; a kinematic body stands still.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        Vector3 force;
        HashSet<BoxCollider> contacts = new HashSet<BoxCollider>();

        public void AddForce(Vector3 force) => this.force += force;

        internal void Step(float dt, BoxCollider[] boxes)
        {
            velocity += force * (dt / mass);
            force = Vector3.zero;
            if (isKinematic)
            {
                velocity = Vector3.zero;
                return;
            }
            velocity.y -= 9.81f * dt;
            transform.position += velocity * dt;
            SphereCollider sphere = GetComponent<SphereCollider>();
            if (sphere == null || !sphere.enabled) return;
            HashSet<BoxCollider> touching = new HashSet<BoxCollider>();
            foreach (BoxCollider box in boxes)
            {
                Vector3 c = transform.position, b = box.transform.position, h = box.size * 0.5f;
                Vector3 nearest = new Vector3(Math.Clamp(c.x, b.x - h.x, b.x + h.x), Math.Clamp(c.y, b.y - h.y, b.y + h.y), Math.Clamp(c.z, b.z - h.z, b.z + h.z));
                float distance = Vector3.Distance(c, nearest);
                if (distance >= sphere.radius) continue;
                // Pushed out along the nearest way, or out of the top when the centre is inside.
                Vector3 normal = distance > 0 ? (c - nearest) * (1 / distance) : Vector3.up;
                if (distance == 0) distance = c.y - b.y - h.y;
                transform.position += normal * (sphere.radius - distance);
                float into = Vector3.Dot(velocity, normal);
                // Only the speed into the surface is removed, with no friction or bounce, so the
                // ball slides. Unity's default material applies friction.
                if (into < 0) velocity -= normal * into;
                touching.Add(box);
            }
            List<BoxCollider> began = touching.Except(contacts).ToList();
            contacts = touching;
            // Only the moving body's scripts get OnCollisionEnter here; Unity also sends it to the
            // object that was hit.
            foreach (BoxCollider box in began)
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                    behaviour.Send("OnCollisionEnter", new Collision { gameObject = box.gameObject });
        }
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    // Centred on its transform.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics
    {
        internal static void Step(float dt, List<Component> scene)
        {
            BoxCollider[] boxes = scene.OfType<BoxCollider>().Where(b => b.enabled).ToArray();
            foreach (Rigidbody body in scene.OfType<Rigidbody>())
                body.Step(dt, boxes);
        }
    }
}
