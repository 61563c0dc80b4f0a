// Stands in for the Unity engine's input, fed by the host for the next step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<string> keys = new HashSet<string>();
        static List<Touch> touches = new List<Touch>();

        public static bool GetKey(string name) => keys.Contains(name);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Stand-in only: the key is held for the next step.</summary>
        public static void Press(string name) => keys.Add(name);

        /// <summary>Stand-in only: a touch for the next step.</summary>
        public static void AddTouch(TouchPhase phase) => touches.Add(new Touch { phase = phase });

        internal static void Clear()
        {
            keys.Clear();
            touches.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
