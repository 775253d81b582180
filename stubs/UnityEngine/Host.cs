// Stand-in for the Unity engine, not the engine: the engine's loop, time, input, coroutines and
// resources. Host does what the engine does between frames; the rest are Unity's own names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        // One frame is one fixed step of Unity's default length.
        public const float FrameSeconds = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        // One frame: Start, FixedUpdate, physics, Update, due coroutines; then the keys are released.
        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.live) continue;
                if (!behaviour.awoken) behaviour.Wake();
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            foreach (var due in routines.Where(r => r.wake <= Time.time + 1e-4).ToList())
            {
                routines.Remove(due);
                if (due.owner) Resume(due.owner, due.routine);
            }
            Input.down.Clear();
        }

        // Destroys every object and sets time back, as loading the next scene does.
        public static void Unload()
        {
            objects.ForEach(Object.Destroy);
            objects.Clear();
            components.Clear();
            routines.Clear();
            Input.axes.Clear();
            Input.down.Clear();
            Time.timeScale = 1;
            Time.time = 0;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        static List<MonoBehaviour> Live() => components.OfType<MonoBehaviour>().ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && behaviour.enabled && behaviour.started)
                {
                    behaviour.Send(message);
                }
            }
        }

        // Each body moves by its velocity, then hears of the boxes it stopped and started touching.
        static void Physics()
        {
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(b => b.live).ToList())
            {
                Vector3 position = body.transform.position;
                position.x += body.velocity.x * Time.deltaTime;
                position.y += body.velocity.y * Time.deltaTime;
                body.transform.position = position;

                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                var touching = new HashSet<Collider2D>();
                if (box && box.enabled)
                {
                    touching.UnionWith(components.OfType<BoxCollider2D>().Where(other => other != box && other.live && other.enabled && box.Overlaps(other)));
                }
                List<Collider2D> exits = body.touching.Except(touching).ToList(), enters = touching.Except(body.touching).ToList();
                body.touching = touching;
                foreach (Collider2D collider in exits) Tell(body, "OnTriggerExit2D", collider);
                foreach (Collider2D collider in enters) Tell(body, "OnTriggerEnter2D", collider);
            }
        }

        static void Tell(Rigidbody2D body, string message, Collider2D collider)
        {
            foreach (MonoBehaviour behaviour in body.gameObject.components.OfType<MonoBehaviour>().Where(b => b.alive).ToList())
            {
                behaviour.Send(message, collider);
            }
        }
    }

    public static class Time
    {
        internal static double time;

        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// In this stub Update and FixedUpdate both get 0.02 s times timeScale. Unity's deltaTime
        /// in Update is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.FrameSeconds * timeScale;
    }

    public enum KeyCode
    {
        B,
        E,
        X,
        Joystick1Button0,
        Joystick2Button0,
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// The value set through Host.SetAxis comes back at once, without the smoothing Unity's
        /// GetAxis applies to keyboard input.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        // Finds Resources/<path>.png beside the program; null when it is missing.
        public static T Load<T>(string path) where T : Object, new()
        {
            // Only the file's existence is checked here, and an empty object named after the path
            // is returned. Unity loads the asset itself from the build's Resources folders.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new T { name = Path.GetFileName(path) };
        }
    }
}
