// Stand-in for the Unity engine, not Unity itself: the frame step that runs the scripts as Unity does, and the
// static parts they call. It draws nothing and has no solid collisions: colliders only send OnTriggerEnter2D.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene;
        // The host's part: creates the objects of a scene.
        public static Action<int> sceneBuilder;
        internal static int? sceneToLoad;
        static double clock;
        static readonly List<(IEnumerator routine, double resumeAt)> coroutines = new List<(IEnumerator, double)>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(int index)
        {
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            overlaps.Clear();
            scene = index;
            sceneBuilder(index);
        }

        // One frame, with these keys held.
        public static void Step(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Input.Hold(keys);
            // Unity runs Awake as soon as a component is added or its scene loads; this stub waits
            // for the next Step, so a scene built by Load at the end of a step awakens a step
            // later.
            foreach (var script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var script in Scripts().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Physics();
            foreach (var script in Scripts().Where(s => s.enabled && s.started))
                Call(script, "Update");
            // A coroutine started during this step's Update that yields anything but
            // WaitForSeconds is resumed again in the same step, whereas Unity resumes it next
            // frame.
            var due = coroutines.Where(c => c.resumeAt <= clock).ToList();
            coroutines.RemoveAll(due.Contains);
            due.ForEach(c => Resume(c.routine));
            foreach (var script in Scripts().Where(s => s.enabled && s.started))
                Call(script, "LateUpdate");
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
            }
        }

        // Runs a coroutine to its next yield.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static MethodInfo Method(MonoBehaviour script, string name) =>
            script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static void Call(MonoBehaviour script, string name, params object[] args) => Method(script, name)?.Invoke(script, args);

        static List<T> Components<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Scripts() => Components<MonoBehaviour>();

        static void Physics()
        {
            foreach (var body in Components<Rigidbody2D>())
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            var colliders = Components<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Unity sends trigger messages only when one collider is a trigger and the pair has a
            // Rigidbody2D; here any two colliders closer than 1 do.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < 1)
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(overlaps))
            {
                Trigger(a, b);
                Trigger(b, a);
            }
            overlaps = now;
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>())
                Call(script, "OnTriggerEnter2D", other);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { A, D, E, S, W }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
