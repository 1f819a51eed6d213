// Stand-in for the Unity engine (UnityEngine): rigid bodies that move by their velocities (unit mass, no gravity,
// no collision solving: the host reports contacts), colliders, layers and a raycast that finds no geometry.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        /// <summary>Radians per second, about world axes.</summary>
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public RigidbodyConstraints constraints { get; set; }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Add(Vector3.zero, torque, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) =>
            Add(force, Vector3.Cross(position - this.position, force), mode);

        /// <summary>Impulse and VelocityChange apply at once; Force and Acceleration over one fixed step.</summary>
        void Add(Vector3 force, Vector3 torque, ForceMode mode)
        {
            float scale = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            velocity += force * scale;
            angularVelocity += torque * scale;
            Constrain();
        }

        void Constrain()
        {
            Vector3 v = velocity, w = angularVelocity;
            for (int i = 0; i < 3; i++)
            {
                if (((int)constraints & (2 << i)) != 0) v[i] = 0;
                if (((int)constraints & (16 << i)) != 0) w[i] = 0;
            }
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            velocity = v;
            angularVelocity = w;
        }

        protected internal override void EngineFixedStep(float dt)
        {
            Constrain();
            transform.position += velocity * dt;
            if (angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component { }

    /// <summary>A contact the host reports (OnCollisionEnter/Exit).</summary>
    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
            transform = collider.transform;
        }

        public Collision(Transform transform)
        {
            this.transform = transform;
            collider = transform.GetComponent<Collider>();
        }

        public Collider collider { get; }
        public Transform transform { get; }
        public GameObject gameObject => transform.gameObject;
    }

    public static class Physics
    {
        /// <summary>There is no geometry, so nothing is hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        /// <summary>
        /// Empty here. Unity stops contacts between the two colliders when ignore is true, but this
        /// stub stores no such setting.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) { }

        /// <summary>
        /// Empty here. Unity stops contacts between the two layers when ignore is true, but this
        /// stub stores no such setting.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
    }

    public struct LayerMask
    {
        /// <summary>Unity's built-in layers and the user layers of the project's settings.</summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "Motorcycle": return 8;
                case "Ragdoll": return 9;
                case "Ground": return 10;
                default: return -1;
            }
        }
    }
}
