// Stand-in for Unity's built-in components and assets (not Unity's code). Nothing is drawn or heard: an
// animator keeps its parameters and prints each flag it changes, an audio source prints the clip it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;

        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        /// <summary>
        /// This stub stores any parameter name it is given, unlike Unity, whose Animator only takes
        /// parameters its controller defines and warns on others.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
                Console.WriteLine($"[{this.name}] {name} {value}");
            parameters[name] = value;
        }

        /// <summary>
        /// In this stub the trigger stays true, unlike Unity, where a transition that uses the
        /// trigger resets it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine($"[{this.name}] {name}");
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Console.WriteLine($"[sound] {clip.name}{(loop ? " (loop)" : "")}");
        public void Stop() => Console.WriteLine($"[sound] {clip.name} stopped");
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Camera : Behaviour { }

    public class Renderer : Behaviour { }

    public class MeshRenderer : Renderer { }

    public class Collider : Behaviour { }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
