// Stand-in for the Unity player loop (not Unity's code): frames of 0.02 s, messages sent by name,
// box-collider triggers, coroutines, deferred Destroy and scene loads, and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new();
        static readonly List<GameObject> toDestroy = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> coroutines = new();
        static List<(Collider, Collider)> contacts = new();
        static Action<int> buildScene;
        static double time;
        internal static int scene;
        internal static int? sceneToLoad;
        internal static bool quitRequested;

        // Clip names that PlayOneShot played, for the example's screen to show and clear.
        public static readonly List<string> played = new();
        public static bool closed { get; private set; }

        // Starts the player: the builder makes the scene of a build index; scene 0 loads.
        public static void Boot(Action<int> builder)
        {
            buildScene = builder;
            (Time.timeScale, closed, quitRequested, time, sceneToLoad) = (1, false, false, 0, null);
            played.Clear();
            Input.SetKeys();
            Load(0);
        }

        // Takes the object out of the scene: a prefab only Instantiate uses.
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            return original;
        }

        static void Load(int index)
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            contacts.Clear();
            scene = index;
            buildScene(index);
            foreach (var b in Behaviours()) Wake(b);
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
        }

        public static void Frame()
        {
            if (closed) return;
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
            }
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                if (!b.awoken) Wake(b);
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                foreach (var b in Behaviours()) Send(b, "FixedUpdate");
                Physics();
            }
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (time < c.resumeAt - 1e-4) continue;
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
            foreach (var o in toDestroy) Remove(o);
            toDestroy.Clear();
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            if (quitRequested) Quit();
            Input.EndFrame();
        }

        // Closing the window: OnApplicationQuit to every behaviour, then PlayerPrefs are written.
        public static void Quit()
        {
            foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            closed = true;
        }

        static void Physics()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * step;
            var colliders = Object.FindObjectsOfType<BoxCollider>();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach (var pair in now) Trigger(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            // Boxes that moved apart; a destroyed or hidden object gets no exit, as in Unity.
            foreach (var (a, b) in contacts.Except(now).ToList())
                if (a.gameObject != null && b.gameObject != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Trigger((a, b), "OnTriggerExit");
            contacts = now;
        }

        // Axis-aligned boxes of the given size around each object's position.
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        static void Trigger((Collider a, Collider b) pair, string message)
        {
            foreach (var b in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, pair.b);
            foreach (var b in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, pair.a);
        }

        // Runs to the next yield; WaitForSeconds resumes after that much scaled time, anything else next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static void Destroy(GameObject o) => toDestroy.Add(o);

        static void Remove(GameObject o)
        {
            if (o == null) return;
            foreach (var child in o.transform.Children.ToList()) Remove(child.gameObject);
            o.transform.parent = null;
            o.destroyed = true;
            objects.Remove(o);
        }

        internal static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                var k = c.Clone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            if (copy.activeInHierarchy) foreach (var b in copy.components.OfType<MonoBehaviour>()) Wake(b);
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, Space, P }

    public static class Input
    {
        static HashSet<KeyCode> held = new(), heldBefore = new();

        // Stand-in's own: the keys held from now on, set by the example.
        public static void SetKeys(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);

        internal static void EndFrame() => heldBefore = new HashSet<KeyCode>(held);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Application
    {
        // Takes effect at the frame's end.
        public static void Quit() => Engine.quitRequested = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The old scene goes at the frame's end; the new one is built before the next frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static Scene GetActiveScene() => new() { buildIndex = Engine.scene };
    }
}
