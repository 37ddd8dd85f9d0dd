// Stand-in for the game engine's built-in components (not the engine itself): no renderer, no sound,
// no physics solver; bodies move by their velocity and gravity, contacts come from the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool freezeRotation;
        public float angularVelocity;
        private Vector2 force;
        private float torque;

        public void AddForce(Vector2 addedForce) { force += addedForce; }
        public void AddTorque(float addedTorque) { torque += addedTorque; }

        public Vector2 GetPointVelocity(Vector2 point)
        {
            Vector2 r = point - (Vector2)transform.position;
            float w = angularVelocity * Mathf.Deg2Rad;
            return velocity + new Vector2(-w * r.y, w * r.x);
        }

        /// <summary>Forces act over a fixed step of 0.02 s, as in the engine; gravity pulls by gravityScale.</summary>
        internal void Step(float deltaTime)
        {
            if (deltaTime <= 0) return;
            velocity += force / mass * 0.02f + Physics2D.gravity * gravityScale * deltaTime;
            if (!freezeRotation) angularVelocity += torque / mass * 0.02f * Mathf.Rad2Deg;
            force = Vector2.zero;
            torque = 0;
            transform.position += (Vector3)(velocity * deltaTime);
            if (!freezeRotation) transform.rotation = transform.rotation * Quaternion.Euler(0, 0, angularVelocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public Rigidbody2D rigidbody;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite(float width, float height) { bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;

        /// <summary>The sprite's bounds, in the world.</summary>
        public Bounds bounds
        {
            get { return sprite == null ? new Bounds(transform.position, Vector3.zero) : new Bounds(transform.position + sprite.bounds.center, sprite.bounds.extents * 2); }
        }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string currentState;

        /// <summary>The parameters set so far, for the host to read back.</summary>
        public IEnumerable<KeyValuePair<string, object>> Parameters { get { return parameters; } }

        /// <summary>
        /// Any name is accepted and stored here, whereas Unity's Animator sets only parameters its
        /// controller defines and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }

        public void Play(string stateName, int layer)
        {
            currentState = stateName;
            if (Host.AnimationPlayed != null) Host.AnimationPlayed(gameObject, stateName);
        }

        internal override Component CloneComponent()
        {
            var copy = (Animator)base.CloneComponent();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public int playCount;
    }

    /// <summary>Playing is recorded; there is no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private float playingUntil = float.MinValue;

        /// <summary>
        /// This runs on scaled game time here, so a clip stays playing while timeScale is 0,
        /// whereas Unity's audio plays on whatever timeScale is.
        /// </summary>
        public bool isPlaying { get { return Time.time < playingUntil; } }

        public void Play()
        {
            playingUntil = Time.time + (clip != null ? clip.length : 0f);
            if (clip != null) clip.playCount++;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) clip.playCount++;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject camera in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (camera.GetComponent<Camera>() != null) return camera.GetComponent<Camera>();
                return null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}
