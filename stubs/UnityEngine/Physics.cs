// Plain stand-in for the Unity engine: box colliders, bodies, ray and sphere queries.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>
    /// Only the collider is filled in here; Unity's hit also gives point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    // An axis-aligned box around the object's position.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        internal Vector3 force, impulse;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse)
            {
                impulse += force;
            }
            else
            {
                this.force += force;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        // The nearest box the ray enters within maxDistance; boxes holding the origin are skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            direction = direction / direction.magnitude;
            float nearest = maxDistance;
            foreach (Collider c in Engine.Of<Collider>())
            {
                Vector3 lo = c.min, hi = c.max;
                // The default mask of -1 lets every layer through, unlike Unity, whose default
                // raycast mask leaves out the Ignore Raycast layer.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || Contains(lo, hi, origin))
                {
                    continue;
                }
                float enter = 0, leave = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-9f)
                    {
                        if (origin[i] < lo[i] || origin[i] > hi[i])
                        {
                            leave = -1;
                        }
                        continue;
                    }
                    float t1 = (lo[i] - origin[i]) / direction[i], t2 = (hi[i] - origin[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter <= leave && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (Collider c in Engine.Of<Collider>())
            {
                Vector3 lo = c.min, hi = c.max, gap = new Vector3();
                for (int i = 0; i < 3; i++)
                {
                    gap[i] = position[i] - Math.Clamp(position[i], lo[i], hi[i]);
                }
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && gap.magnitude <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        static bool Contains(Vector3 lo, Vector3 hi, Vector3 point)
        {
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }
    }
}
