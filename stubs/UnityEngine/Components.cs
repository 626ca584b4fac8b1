// Stand-in for Unity's engine (not Unity's code): sound, colliders, rigid bodies, UI texts, sliders
// and event triggers as plain values; nothing is played or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Engine.played.Add(clip.name);
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new(1, 1, 1);
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // The force is taken in the body's own axes; each physics step moves the body by its velocity.
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += transform.rotation * force;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue, maxValue = 1;
        float _value;

        // Kept within minValue..maxValue.
        public float value
        {
            get => _value;
            set => _value = System.Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.EventSystems
{
    // On-screen button: a click calls the handler named in it; press and release are two handlers.
    public class EventTrigger : MonoBehaviour
    {
        public List<System.Action> triggers = new();
    }
}
