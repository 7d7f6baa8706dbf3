// Stand-in for Unity's physics (the engine is not on these machines): world-aligned boxes, rays, triggers, locked joints; no gravity, no integration.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component { }

    /// <summary>A box aligned with the world axes around its transformed corners.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal void Bounds(out N.Vector3 min, out N.Vector3 max)
        {
            min = new N.Vector3(float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(((i & 1) - 0.5f) * size.x, ((i >> 1 & 1) - 0.5f) * size.y, ((i >> 2) - 0.5f) * size.z);
                N.Vector3 point = transform.TransformPoint(center + corner);
                min = N.Vector3.Min(min, point);
                max = N.Vector3.Max(max, point);
            }
        }
    }

    /// <summary>Sums the force, and the torque about its position, of the last physics step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 force;
        public Vector3 torque;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            // Unlike Unity, where the force and torque move the body in the next physics step,
            // this stub only adds them to these two fields and never moves the body from them.
            this.force += force;
            torque += Vector3.Cross(position - transform.position, force);
        }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    /// <summary>With its linear motions locked, it moves its connected body so that the body's connectedAnchor sits on anchor.</summary>
    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 connectedAnchor;
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
        /// <summary>
        /// Step always uses connectedAnchor as set, unlike Unity, which computes it itself while
        /// this flag is true.
        /// </summary>
        public bool autoConfigureConnectedAnchor = true;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>The nearest box of an active object on a layer in the mask; a ray that starts inside a box does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            N.Vector3 from = origin, dir = Vector3.Normalize(direction);
            foreach (BoxCollider box in Host.Components<BoxCollider>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                N.Vector3 min, max;
                box.Bounds(out min, out max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                for (int a = 0; a < 3; a++)
                {
                    if (dir[a] == 0)
                    {
                        far = from[a] < min[a] || from[a] > max[a] ? -1 : far;
                        continue;
                    }
                    float t1 = (min[a] - from[a]) / dir[a], t2 = (max[a] - from[a]) / dir[a];
                    if (Math.Min(t1, t2) > near)
                    {
                        near = Math.Min(t1, t2);
                        axis = a;
                    }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near < 0 || near > far || near > hitInfo.distance)
                {
                    continue;
                }
                N.Vector3 normal = N.Vector3.Zero;
                normal[axis] = -Math.Sign(dir[axis]);
                hitInfo = new RaycastHit { point = from + dir * near, normal = normal, distance = near, transform = box.transform };
            }
            return hitInfo.transform != null;
        }

        /// <summary>Moves the bodies of locked joints, then sends trigger enter and exit for boxes that start or stop overlapping.</summary>
        internal static void Step()
        {
            foreach (ConfigurableJoint joint in Host.Components<ConfigurableJoint>())
            {
                if (joint.connectedBody != null && joint.xMotion == ConfigurableJointMotion.Locked && joint.yMotion == ConfigurableJointMotion.Locked && joint.zMotion == ConfigurableJointMotion.Locked)
                {
                    Transform body = joint.connectedBody.transform;
                    body.position += joint.transform.TransformPoint(joint.anchor) - body.TransformPoint(joint.connectedAnchor);
                }
            }

            BoxCollider[] boxes = Host.Components<BoxCollider>();
            N.Vector3[] min = new N.Vector3[boxes.Length], max = new N.Vector3[boxes.Length];
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Bounds(out min[i], out max[i]);
            }
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    // Unlike Unity, which sends trigger messages only when one of the two
                    // colliders has a Rigidbody, this stub pairs any two boxes when either is a
                    // trigger.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(min[i], max[i], min[j], max[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            // No OnTriggerStay is sent, unlike Unity, which sends it each step while a pair keeps
            // overlapping.
            Notify(now.Except(touching), "OnTriggerEnter");
            Notify(touching.Except(now), "OnTriggerExit");
            touching = now;
        }

        internal static void Clear() { touching.Clear(); }

        static bool Overlap(N.Vector3 minA, N.Vector3 maxA, N.Vector3 minB, N.Vector3 maxB)
        {
            return minA.X < maxB.X && minB.X < maxA.X && minA.Y < maxB.Y && minB.Y < maxA.Y && minA.Z < maxB.Z && minB.Z < maxA.Z;
        }

        static void Notify(IEnumerable<(BoxCollider, BoxCollider)> pairs, string message)
        {
            foreach ((BoxCollider a, BoxCollider b) in pairs.ToArray())
            {
                Host.Send(a.gameObject, message, b);
                Host.Send(b.gameObject, message, a);
            }
        }
    }
}
