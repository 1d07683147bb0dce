// Stand-in for UnityEngine.Rigidbody, ForceMode, RigidbodyConstraints and CharacterJoint: body state, forces change velocity (headless engine for running the game under .NET).
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    // Nothing is integrated: the body keeps its velocities, which forces change as one physics step would.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        static Vector3 Change(Vector3 f, ForceMode mode, float mass) => mode switch
        {
            ForceMode.Force => f * (Time.fixedDeltaTime / mass),
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            ForceMode.Impulse => f / mass,
            _ => f
        };

        static Vector3 Free(Vector3 v, RigidbodyConstraints c, int shift) => new Vector3(
            ((int)c & (2 << shift)) != 0 ? 0f : v.x, ((int)c & (4 << shift)) != 0 ? 0f : v.y, ((int)c & (8 << shift)) != 0 ? 0f : v.z);

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once here, whereas Unity applies an added force during the
            // next physics step. For example, a Force of (10, 0, 0) on mass 2 with a
            // fixedDeltaTime of 0.02 adds 10 * 0.02 / 2 = 0.1 to x.
            if (!isKinematic) velocity = Free(velocity + Change(force, mode, mass), constraints, 0);
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

        // The inertia is taken as the mass.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic && !freezeRotation) angularVelocity = Free(angularVelocity + Change(torque, mode, mass), constraints, 3);
        }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);
    }

    public class CharacterJoint : Component
    {
    }
}
