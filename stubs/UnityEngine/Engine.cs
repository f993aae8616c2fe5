// Stands in for the Unity engine: the frame that runs the game, its input, time and scenes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // What Unity's player loop does; the example runs it, and gives it a builder for each scene.
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static double time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static List<(GameObject target, double due)> dying = new List<(GameObject, double)>();
        internal static string sceneToLoad;

        // Leaves no object of an earlier game, as a new start of the program would.
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            dying.Clear();
            sceneToLoad = null;
        }

        public static void Frame(KeyCode held = KeyCode.None, KeyCode up = KeyCode.None)
        {
            Input.held = held;
            Input.up = up;
            time += Time.deltaTime;
            // In this stub, Awake runs in the first frame after an object is made, together with
            // Start and the first Update; Unity calls Awake as soon as the object is made.
            foreach (string message in new[] { "Awake", "Start", "Update" })
            {
                foreach (GameObject o in objects.ToArray())
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (o.activeSelf && c is MonoBehaviour b && Due(b, message))
                        {
                            b.Send(message);
                        }
                    }
                }
            }
            foreach (var r in routines.FindAll(r => r.due <= time + 0.0001))
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            foreach (var d in dying.FindAll(d => d.due <= time + 0.0001))
            {
                dying.Remove(d);
                Remove(d.target);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                objects.FindAll(o => !o.kept).ForEach(Remove);
                scenes[scene]();
            }
        }

        // Runs a coroutine to its next yield, and has it wait there.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Every yield must be a WaitForSeconds here or the cast throws; Unity also takes
                // yield return null, which waits one frame.
                routines.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        static bool Due(MonoBehaviour b, string message)
        {
            if (message == "Awake" && !b.awoken)
            {
                return b.awoken = true;
            }
            if (message == "Start" && b.awoken && !b.started)
            {
                return b.started = true;
            }
            return message == "Update" && b.started;
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
        }
    }

    public enum KeyCode { None, Space, R, T, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static KeyCode held;
        internal static KeyCode up;

        public static bool GetKey(KeyCode key)
        {
            // Only the one key given to the frame counts as held, while Unity reports every key
            // that is down.
            return key == held;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == up;
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a fixed, settable 0.02 seconds; in Unity, deltaTime is read-only and changes
        /// from frame to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Screen
    {
        // The console has no window to size.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
        }

        // As in Unity, two vectors closer than 0.00001 are equal.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
