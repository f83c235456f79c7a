// Stand-in for the part the Unity host plays itself and has no public call for: it runs frames (Awake, Start,
// Update, coroutines), sends messages by name, takes the next frame's touches and keys, holds the scenes in
// build order and clears everything between tests. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void register(params (string name, Action build)[] build_order) => scenes = build_order.ToList();

        public static void reset(bool keep_prefs = false)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.Destroy(go);
            waiting.Clear();
            Input.touches = new Touch[0];
            Input.keys.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            quit = false;
            if (!keep_prefs)
                PlayerPrefs.ints.Clear();
        }

        public static void touch(params Touch[] touches) => Input.touches = touches;
        public static void press(KeyCode key) => Input.keys.Add(key);

        /// <summary>Start for what has not started yet, Update for all, then the coroutines whose wait is over.</summary>
        public static void frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            for (MonoBehaviour[] fresh; (fresh = running().Where(b => runs(b) && !b.started).ToArray()).Length > 0;)
                foreach (MonoBehaviour b in fresh.Where(b => runs(b) && !b.started))
                {
                    b.started = true;
                    call(b, "Start");
                }
            foreach (MonoBehaviour b in running().Where(runs))
                call(b, "Update");
            foreach (var w in waiting.ToArray().Where(w => Time.time >= w.at))
            {
                waiting.Remove(w);
                if (runs(w.owner))
                    resume(w.owner, w.routine);
            }
            Input.touches = new Touch[0];
            Input.keys.Clear();
        }

        /// <summary>Sends a message, as an animation event or the system does, to each script on the object that has it.</summary>
        public static bool send(GameObject target, string method, string argument = null) =>
            target.components.OfType<MonoBehaviour>().ToArray().Count(b => call(b, method, argument)) > 0;

        internal static void awake()
        {
            foreach (MonoBehaviour b in running().Where(b => !b.awoken))
            {
                b.awoken = true;
                call(b, "Awake");
            }
        }

        internal static void resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static MonoBehaviour[] running() => Object.FindObjectsOfType<MonoBehaviour>();
        static bool runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static bool call(MonoBehaviour b, string method, string argument = null)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            ParameterInfo[] p = m.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType) };
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}
