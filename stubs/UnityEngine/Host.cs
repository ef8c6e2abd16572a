// Stand-in for the Unity engine's player loop, scene loading and plain 2D physics. It is the host's
// handle on the engine: the start (example/) and the tests register scenes, load one and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>One frame's length in seconds before Time.timeScale.</summary>
        public const float frameStep = 0.02f;
        public const float gravity = 9.81f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string activeScene = "";
        internal static string pendingScene;
        private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static double clock;
        private static bool building;

        private class Timer
        {
            public MonoBehaviour owner;
            public double at;
            public Action action;
        }

        /// <summary>Forgets every object, scene, timer, pref, key, axis and recorded sound.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            scripts.Clear();
            scenes.Clear();
            timers.Clear();
            touching.Clear();
            activeScene = "";
            pendingScene = null;
            clock = 0;
            Time.time = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Input.held.Clear();
            CrossPlatformInputManager.axes.Clear();
            AudioSource.played.Clear();
            Application.quitCalled = false;
            AdsController.interstitialRequests = 0;
            SceneManager.sceneLoaded = null;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Runs as many frames as the given unscaled seconds hold.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameStep); i++)
            {
                Step();
            }
        }

        /// <summary>One frame: a pending scene load, Start, FixedUpdate, physics, Update, timers, destroys.</summary>
        public static void Step()
        {
            if (pendingScene != null)
            {
                Load();
            }

            Time.deltaTime = frameStep * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;

            foreach (MonoBehaviour script in scripts.ToList())
            {
                if (Live(script) && !script.started)
                {
                    Awake(script);
                    script.started = true;
                    Call(script, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame with the same deltaTime as Update, whereas
            // Unity runs it zero or more times per frame on its own fixed timestep.
            Each("FixedUpdate");
            Physics(Time.deltaTime);
            Each("Update");

            List<Timer> due = timers.Where(t => t.at <= clock + 1e-6).OrderBy(t => t.at).ToList();
            timers.RemoveAll(due.Contains);
            foreach (Timer timer in due.Where(t => !t.owner.gameObject.dead))
            {
                timer.action();
            }

            foreach (Object obj in destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    Kill(gameObject);
                }
                else
                {
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                    scripts.Remove(obj as MonoBehaviour);
                }
            }
            destroyed.Clear();
            timers.RemoveAll(t => t.owner.gameObject.dead);
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour script)
            {
                scripts.Add(script);
                if (!building && script.gameObject.activeInHierarchy)
                {
                    Awake(script);
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, at = clock + delay, action = action });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A yield that is not a WaitForSeconds is scheduled with no delay, so a routine
                // resumed this way during Update continues in the same frame's timer pass, whereas
                // Unity resumes it in the next frame.
                Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => Resume(owner, routine));
            }
        }

        /// <summary>Calls a method by name, private ones included; returns null when there is none.</summary>
        internal static object Call(object target, string methodName, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // An exception thrown by a script method is rethrown with its own stack
                        // trace and ends the whole run, whereas Unity logs such an exception and
                        // keeps calling the other scripts.
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            return null;
        }

        private static bool Live(MonoBehaviour script)
        {
            return script.enabled && !script.gameObject.dead && script.gameObject.activeInHierarchy;
        }

        private static void Each(string methodName)
        {
            foreach (MonoBehaviour script in scripts.ToList().Where(Live))
            {
                Call(script, methodName);
            }
        }

        private static void Awake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        private static void Kill(GameObject gameObject)
        {
            gameObject.dead = true;
            objects.Remove(gameObject);
            scripts.RemoveAll(s => s.gameObject == gameObject);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Kill(gameObject.transform.GetChild(i).gameObject);
            }
        }

        private static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Kill(gameObject);
            }

            activeScene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (MonoBehaviour script in scripts.ToList().Where(s => s.gameObject.activeInHierarchy))
            {
                Awake(script);
            }
            SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        }

        /// <summary>
        /// Bodies fall, move by their velocity, slow by their drag and rest on top of static boxes.
        /// A trigger box that starts to overlap a solid box of another body (or a static one) sends
        /// OnTriggerEnter2D to both objects and to the objects that hold their bodies.
        /// </summary>
        private static void Physics(float dt)
        {
            List<GameObject> active = objects.Where(o => o.activeInHierarchy).ToList();
            List<BoxCollider2D> boxes = active.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            foreach (Rigidbody2D body in active.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= gravity * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                body.velocity *= 1f / (1f + body.drag * dt);
                foreach (BoxCollider2D own in boxes.Where(b => !b.isTrigger && b.attachedRigidbody == body))
                {
                    foreach (BoxCollider2D ground in boxes.Where(b => !b.isTrigger && b.attachedRigidbody == null && own.Overlaps(b, false)))
                    {
                        if (body.velocity.y <= 0f)
                        {
                            body.transform.position += new Vector3(0f, ground.max.y - own.min.y, 0f);
                            body.velocity.y = 0f;
                        }
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (BoxCollider2D trigger in boxes.Where(b => b.isTrigger))
            {
                // Only trigger-against-solid pairs on different bodies are reported, whereas Unity
                // also sends OnTriggerEnter2D when two triggers overlap.
                foreach (BoxCollider2D other in boxes.Where(b => !b.isTrigger && b.attachedRigidbody != trigger.attachedRigidbody && trigger.Overlaps(b, false)))
                {
                    if (now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                    {
                        Message(trigger, other);
                        Message(other, trigger);
                    }
                }
            }
            touching = now;
        }

        private static void Message(Collider2D at, Collider2D other)
        {
            foreach (GameObject target in new[] { at.gameObject, at.attachedRigidbody?.gameObject }.Where(g => g != null).Distinct())
            {
                foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(script, "OnTriggerEnter2D", other);
                }
            }
        }
    }
}
