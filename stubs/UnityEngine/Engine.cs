// Stand-in for the engine host's frame loop, time, keyboard input and coroutines. The host (the
// example's console program, or a test) builds the scene and calls Engine.Frame() once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float until;
        }

        public static void Frame()
        {
            // (1) awake, then start, until what a Start activates has started too
            for (bool found = true; found;)
            {
                found = false;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake && b.gameObject.activeInHierarchy))
                {
                    found = behaviour.awake = true;
                    behaviour.Call("Awake");
                    if (behaviour.enabled)
                    {
                        behaviour.Call("OnEnable");
                    }
                }
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awake && b.enabled && !b.started && b.gameObject.activeInHierarchy))
                {
                    found = behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            // (2) fixed update and the physics step
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs exactly once per frame here and reads Time.deltaTime as the
                // frame time, unlike Unity, which runs it zero or more times per frame at a fixed
                // step and returns Time.fixedDeltaTime from deltaTime inside it.
                Pass("FixedUpdate");
                Physics2D.Step(objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList());
            }
            // (3) update, (4) coroutines, (5) late update
            Pass("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && frameCount > coroutine.frame && Time.time >= coroutine.until)
                {
                    Resume(coroutine);
                }
            }
            Pass("LateUpdate");
            // (6) destroys, (7) a pending scene load
            foreach (Object target in toDestroy.ToList())
            {
                Remove(target);
            }
            toDestroy.Clear();
            string scene = SceneManager.pending;
            if (scene != null)
            {
                SceneManager.pending = null;
                foreach (GameObject gameObject in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
                {
                    Remove(gameObject);
                }
                SceneManager.active = scene;
                SceneManager.sceneLoader?.Invoke(scene);
            }
            // (8) time advances, keys clear
            Time.time += Time.deltaTime;
            frameCount++;
            Input.keys.Clear();
        }

        // Drops every object, kept ones too, and resets time, gravity and keys.
        public static void Reset()
        {
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            SceneManager.pending = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Input.keys.Clear();
        }

        static List<MonoBehaviour> Behaviours()
            => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        static void Pass(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call(message);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
        }

        // Runs to the next yield: null or a web request resumes next frame, WaitForSeconds once that
        // much scaled time has passed.
        static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frameCount;
            coroutine.until = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        // OnEnable or OnDisable on the awake behaviours of an active object and its active
        // descendants; a disable stops their coroutines.
        internal static void Switch(GameObject gameObject, bool enable)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Switch(behaviour, enable);
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Switch(gameObject.transform.GetChild(i).gameObject, enable);
            }
        }

        static void Switch(MonoBehaviour behaviour, bool enable)
        {
            if (behaviour.awake && behaviour.enabled)
            {
                behaviour.Call(enable ? "OnEnable" : "OnDisable");
            }
            if (!enable)
            {
                coroutines.RemoveAll(c => c.owner == behaviour);
            }
        }

        static void Remove(Object target)
        {
            if (target is Component component)
            {
                if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
                {
                    Switch(behaviour, false);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (target is GameObject gameObject && !gameObject.destroyed)
            {
                Switch(gameObject, false);
                gameObject.transform.SetParent(null);
                Drop(gameObject);
            }
        }

        static void Drop(GameObject gameObject)
        {
            while (gameObject.transform.childCount > 0)
            {
                Transform child = gameObject.transform.GetChild(0);
                child.SetParent(null);
                Drop(child.gameObject);
            }
            objects.Remove(gameObject);
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }

        // Frame time, 1/targetFrameRate (1/60 when that is not above 0), scaled.
        public static float deltaTime => (Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f) * timeScale;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();

        /// <summary>
        /// Any name is accepted in this stub, unlike Unity, which throws for a key name it does not
        /// know.
        /// </summary>
        public static bool GetKeyDown(string name) => keys.Contains(name);

        // Called by the host: the key is down during the next frame.
        public static void PressKey(string name) => keys.Add(name);
    }
}
