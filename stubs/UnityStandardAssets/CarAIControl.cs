// Stand-in for UnityStandardAssets.Vehicles.Car.CarAIControl, with this project's added members (isCarOn, slowdownCarandStop).
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarAIControl : MonoBehaviour
    {
        const float MphToMetres = 0.44704f;

        [SerializeField] Transform m_Target;
        // Within this distance the target counts as reached.
        [SerializeField] float m_ReachTargetThreshold = 2f;
        // Seconds a slowdown takes to bring the car to rest.
        public float slowdownTime = 2f;

        // The car drives only while this is set.
        public bool isCarOn;

        bool slowingDown;
        float slowdownRate;

        public void SetTarget(Transform target)
        {
            m_Target = target;
        }

        // Brings the car to rest over slowdownTime, then switches it off.
        public void slowdownCarandStop()
        {
            if (this == null) return;
            slowingDown = true;
            slowdownRate = GetComponent<CarController>().MaxSpeed / Mathf.Max(slowdownTime, 0.01f);
        }

        // Drives straight toward the target at the car's top speed, turning to face it.
        void Update()
        {
            CarController car = GetComponent<CarController>();
            if (slowingDown)
            {
                car.MaxSpeed = Mathf.Max(0f, car.MaxSpeed - slowdownRate * Time.deltaTime);
                if (car.MaxSpeed <= 0f) { slowingDown = false; isCarOn = false; }
            }
            if (!isCarOn || !car.enabled || m_Target == null) return;
            Vector3 to = m_Target.position - transform.position;
            if (to.magnitude <= m_ReachTargetThreshold) return;
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = Vector3.MoveTowards(transform.position, m_Target.position, car.MaxSpeed * MphToMetres * Time.deltaTime);
        }
    }
}
