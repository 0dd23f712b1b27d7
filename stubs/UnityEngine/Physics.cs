// Stand-in for the Unity engine: bodies and colliders that hold what is set on them, and a ray
// test against boxes. There is no physics engine; see the README.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool useGravity = true;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float rpm;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Each enabled collider of an active object, wheels aside, is the axis-aligned box of its
        /// transform's position and scale; a box the ray starts inside is passed over.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            float nearest = float.MaxValue;
            Vector3 dir = direction / direction.magnitude;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !(c is WheelCollider)))
            {
                Vector3 center = c.transform.position, half = c.transform.lossyScale / 2;
                float[] o = { origin.x - center.x, origin.y - center.y, origin.z - center.z };
                float[] d = { dir.x, dir.y, dir.z };
                float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                if (Enumerable.Range(0, 3).All(i => Math.Abs(o[i]) <= h[i])) continue;
                float enter = 0, leave = maxDistance;
                int axis = -1;
                for (int i = 0; i < 3 && enter <= leave; i++)
                {
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i]) > h[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        axis = i;
                    }
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (axis < 0 || enter > leave || enter >= nearest) continue;
                nearest = enter;
                float[] n = new float[3];
                n[axis] = d[axis] > 0 ? -1 : 1;
                hit = new RaycastHit { point = origin + dir * enter, normal = new Vector3(n[0], n[1], n[2]), transform = c.transform };
            }
            return hit.transform != null;
        }
    }
}
