// Stand-in for the Unity engine: bodies, renderers, sound and the navigation agent, with no real
// physics engine, renderer, speaker or navigation mesh behind them.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        internal void Step(float deltaTime)
        {
            velocity += force / mass * deltaTime;
            force = Vector3.zero;
            velocity *= Math.Max(0, 1 - drag * deltaTime);
            transform.position += velocity * deltaTime;
        }
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Each renderer has its own material; nothing is drawn.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; set; } = new Material();

        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Writes a line in place of the speaker.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays " + clip?.name);
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight to its destination and stops there; no navigation mesh is baked here.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        internal void Walk(float deltaTime)
        {
            if (target.HasValue)
            {
                var gap = target.Value - transform.position;
                transform.position = gap.magnitude <= speed * deltaTime ? target.Value : transform.position + gap.normalized * (speed * deltaTime);
            }
        }
    }
}
