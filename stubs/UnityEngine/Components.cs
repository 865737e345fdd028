// Stand-in for Unity's Animator, audio, NavMeshAgent, UnityEvent, uGUI Image and Button,
// TextMeshPro text and the script attributes: only the members the game and its start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<int, float> floats = new();

        public static int StringToHash(string name) => name.GetHashCode();

        public void SetFloat(int id, float value) => floats[id] = value;
    }

    /// <summary>
    /// A silent clip: it only has a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// A clip plays for its length in game time.
    /// </summary>
    public class AudioSource : Component
    {
        private double playingUntil;

        public AudioClip clip { get; set; }
        public bool isPlaying => Engine.time < playingUntil;

        public void Play()
        {
            if (clip != null)
                playingUntil = Engine.time + clip.length;
        }

        public void PlayOneShot(AudioClip oneShot) => playingUntil = Engine.time + oneShot.length;

        public void Stop() => playingUntil = 0;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight toward its destination at its speed; there is no mesh.
    /// </summary>
    public class NavMeshAgent : Component
    {
        private Vector3? target;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; }
        public float acceleration { get; set; }
        public bool autoBraking { get; set; }
        public bool pathPending => false;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        internal void Step(float seconds)
        {
            var toTarget = destination - transform.position;
            var distance = toTarget.magnitude;
            velocity = distance > speed * seconds ? toTarget / distance * speed : Vector3.zero;
            transform.position = velocity.magnitude > 0 ? transform.position + velocity * seconds : destination;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick { get; } = new();
        public Image image => GetComponent<Image>();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }
}
