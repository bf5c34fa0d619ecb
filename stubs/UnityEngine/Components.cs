// Stand-in for the Unity engine (not rebuilt): its built-in components. Nothing is simulated; each remembers what it was told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Only records the clip, where Unity plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Collider : Behaviour
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 force;

        /// <summary>
        /// Sums the force and ignores mode, unlike Unity, where it changes the body's velocity
        /// during physics steps.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            this.force += force;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
