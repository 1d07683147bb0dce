// Stand-in for UnityEngine.AI.NavMeshAgent: no navmesh; the agent walks straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;

        public float speed { get; set; } = 3.5f;

        // Velocity changes at once; acceleration is kept only.
        public float acceleration { get; set; } = 8f;

        public float stoppingDistance { get; set; }

        public float baseOffset { get; set; }

        public bool isStopped { get; set; }

        public bool hasPath { get; private set; }

        public Vector3 velocity { get; private set; }

        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }


        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        // As in Unity, a stopped agent stays stopped until Resume, even for a new destination.
        public void Stop() => isStopped = true;

        public void Resume() => isStopped = false;

        internal override void OnEngineFrame()
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped) return;
            Vector3 pos = transform.position;
            float step = Mathf.Min(speed * Time.deltaTime, Vector3.Distance(pos, target) - stoppingDistance);
            if (!(step > 0f)) return;
            Vector3 dir = (target - pos).normalized;
            transform.position = pos + dir * step;
            velocity = dir * (step / Time.deltaTime);
            // Turns to face where it walks, as an agent updating its rotation does.
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (flat.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
