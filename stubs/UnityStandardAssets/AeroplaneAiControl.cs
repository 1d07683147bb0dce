// Stand-in for UnityStandardAssets.Vehicles.Aeroplane.AeroplaneAiControl, with this project's StopHeli switch.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneAiControl : MonoBehaviour
    {
        [SerializeField] Transform m_Target;
        // Flying speed in metres per second.
        public float speed = 20f;

        // Holds the aircraft in place while set.
        public bool StopHeli;

        public void SetTarget(Transform target)
        {
            m_Target = target;
        }

        // Flies straight toward the target, facing it.
        void Update()
        {
            if (StopHeli || m_Target == null) return;
            Vector3 to = m_Target.position - transform.position;
            if (to.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(to);
            transform.position = Vector3.MoveTowards(transform.position, m_Target.position, speed * Time.deltaTime);
        }
    }
}
