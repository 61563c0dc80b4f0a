// Stands in for the Unity engine's player loop, which the host steps frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, double, int)>();
        internal static double now;
        static int frame;

        /// <summary>Stand-in only: one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            frame++;
            List<Component> scene = objects.Where(o => o.InScene).SelectMany(o => o.components).ToList();
            MonoBehaviour[] behaviours = scene.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled))
            {
                b.started = true;
                b.Send("Start");
            }
            // FixedUpdate runs exactly once a frame, with Time.deltaTime as the frame's dt. Unity
            // runs it on its own fixed step, zero or more times a frame, with the fixed step as
            // its delta.
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled))
                b.Send("FixedUpdate");
            Physics.Step(dt, scene);
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled))
                b.Send("Update");
            foreach (var w in waiting.ToArray())
            {
                if (w.owner.Dead)
                    waiting.Remove(w);
                else if (w.frame < frame && now >= w.at - 1e-6)
                {
                    waiting.Remove(w);
                    Resume(w.owner, w.routine);
                }
            }
            foreach (GameObject o in destroyed.ToArray())
                Kill(o);
            destroyed.Clear();
            Input.Clear();
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits that long, anything else a frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        static void Kill(GameObject o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            objects.Remove(o);
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.started))
                b.Send("OnDestroy");
            foreach (Transform child in o.transform.children.ToArray())
                Kill(child.gameObject);
            o.transform.parentTransform?.children.Remove(o.transform);
        }

        /// <summary>Stand-in only: the scene is unloaded and left empty, at time 0, with no input and no PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
                Kill(o);
            destroyed.Clear();
            waiting.Clear();
            now = 0;
            Input.Clear();
            PlayerPrefs.ints.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)PlayerLoop.now;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
