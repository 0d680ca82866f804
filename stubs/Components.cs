// Stand-in for the engine's built-in components (UnityEngine colliders, Animation, AudioSource,
// UnityEngine.UI, UnityEngine.AI.NavMeshAgent, UnityEngine.Events): only what the game and the
// example call. Nothing is drawn or heard: an animation or a sound is the name it was asked to play.
using System;

namespace UnityEngine
{
    // An axis-aligned box of the given size around the object's position, for both kinds.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Touches(Collider other)
        {
            var d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 <= size.x + other.size.x && Math.Abs(d.y) * 2 <= size.y + other.size.y && Math.Abs(d.z) * 2 <= size.z + other.size.z;
        }
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Animation : Behaviour
    {
        public string clip;
        public string playing { get; private set; }

        // Seconds the playing animation has run. Playing it again while it plays does not rewind it.
        public float time { get; private set; }

        public void Play() => Play(clip);

        public void Play(string animation)
        {
            if (playing != animation)
                time = 0;
            playing = animation;
        }

        public void Stop() => playing = null;

        void Update() => time += Time.deltaTime;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        // A disabled source plays nothing.
        public void Play() => isPlaying = enabled && gameObject.activeInHierarchy;

        void OnDisable() => isPlaying = false;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        Action<T> calls;

        public void AddListener(Action<T> call) => calls += call;

        public void Invoke(T value) => calls?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Scrollbar : Behaviour
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination at its speed. On arrival it has no path and stands still.
    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        public float speed = 3.5f, stoppingDistance;
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath)
                return;
            var way = destination - transform.position;
            if (way.magnitude <= speed * Time.deltaTime)
            {
                transform.position = destination;
                OnDisable();
                return;
            }
            velocity = way.normalized * speed;
            transform.position = transform.position + velocity * Time.deltaTime;
        }

        void OnDisable()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }
    }
}
