// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent): the agent walks straight to its destination at
// its speed, one step at the start of each frame, while it is active and enabled.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget, walking;

        [field: SerializeField] public float speed { get; set; } = 3.5f;
        /// <summary>
        /// Movement uses full speed from the first frame and ignores acceleration, along a straight
        /// line; Unity's agent speeds up by this acceleration and follows a NavMesh path around
        /// obstacles.
        /// </summary>
        [field: SerializeField] public float acceleration { get; set; } = 8f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public Vector3 velocity { get; private set; }
        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            this.target = target;
            hasTarget = true;
            if (!walking) { walking = true; EngineLoop.Post(Step); }
            return true;
        }

        void Step()
        {
            if (!this || !isActiveAndEnabled) { walking = false; velocity = Vector3.zero; return; }
            Vector3 to = target - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step)
            {
                if (updatePosition) transform.position = target;
                velocity = Vector3.zero;
                walking = false;
                return;
            }
            Vector3 direction = to.normalized;
            velocity = direction * speed;
            if (updatePosition) transform.position += direction * step;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(flat);
            EngineLoop.Post(Step);
        }
    }
}
