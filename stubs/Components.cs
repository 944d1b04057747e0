// Stand-in for the Unity engine: the components the scripts use. Rendering, sound and particles
// are the engine's and the device's work; here they only keep the state the scripts read.
namespace UnityEngine {

    public class Material {
        public Color color = Color.white;
    }

    public class Renderer : Component {
        public Material material { get; } = new Material();
    }

    public class Collider : Component {
        public bool enabled = true;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public float mass = 1;

        /// Changes the velocity as the physics step would: Force and Acceleration over one
        /// step of Time.fixedDeltaTime, Force and Impulse divided by the mass.
        public void AddForce(Vector3 force, ForceMode mode) {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) { force = force * (1 / mass); }
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) { force = force * Time.fixedDeltaTime; }
            // Velocity changes at once here; Unity applies the force in the next physics step.
            velocity = velocity + force;
        }
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }
}
