// Stand-in for UnityEngine.Collision, ContactPoint and RaycastHit (headless engine for running the game under .NET).
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    // What OnCollisionEnter receives (this engine sends no collision messages; the type is for the handlers).
    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;

        // The hit rigidbody's transform if there is one, else the collider's, as in Unity.
        public Transform transform
        {
            get
            {
                Rigidbody rb = rigidbody;
                return rb != null ? rb.transform : collider != null ? collider.transform : null;
            }
        }
    }
}
