// Stand-in for Unity's player loop (the Unity engine can't run here). It builds the registered
// scenes, sends the lifecycle messages, runs coroutines, Invoke and Destroy in game time, and
// logs an exception from a script and goes on, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own host. Its public members are not Unity's: only the start (and the tests
    /// that play it) call them, to register scene builders, start, run frames and press buttons.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Game time moves a fixed step a frame, so waits of a quarter second are whole frames.
        /// </summary>
        public const int FramesPerSecond = 20;
        const double Epsilon = 1e-6;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public long resumeFrame;
            public bool endOfFrame;
        }

        class Call
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at;
            public float repeatRate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Call> calls = new List<Call>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static long frame;
        internal static string activeScene;
        internal static string nextScene;

        public static bool Running { get; private set; }

        /// <summary>
        /// The live objects, in the order they were made.
        /// </summary>
        public static GameObject[] Objects
        {
            get { return objects.ToArray(); }
        }

        static double time
        {
            get { return (double)frame / FramesPerSecond; }
        }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// Starts the application anew: every object goes, kept ones too, then the first scene
        /// loads in one frame.
        /// </summary>
        public static void Start(string firstScene)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Remove(gameObject);
            }
            doomed.Clear();
            EventSystem.current.currentSelectedGameObject = null;
            Running = true;
            nextScene = firstScene;
            Frame();
        }

        public static void Run(float seconds)
        {
            long frames = Math.Max(1, (long)Math.Round(seconds * FramesPerSecond));
            for (long i = 0; i < frames && Running; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// What a tap does: the target is the selected object while its button's onClick runs; a
        /// Toggle flips.
        /// </summary>
        public static void Press(GameObject target)
        {
            EventSystem.current.currentSelectedGameObject = target;
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
            }
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                Safely(button.onClick.Invoke);
            }
        }

        public static void Frame()
        {
            if (nextScene != null)
            {
                LoadNextScene();
            }
            frame++;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.awoken && !behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && Live(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Call call in calls.ToArray())
            {
                if (call.at <= time + Epsilon && calls.Contains(call))
                {
                    if (call.repeatRate > 0)
                    {
                        call.at += call.repeatRate;
                    }
                    else
                    {
                        calls.Remove(call);
                    }
                    Safely(() => call.method.Invoke(call.owner, null));
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.endOfFrame && (routine.resumeFrame > 0 ? frame >= routine.resumeFrame : routine.resumeAt <= time + Epsilon))
                {
                    Resume(routine);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.endOfFrame)
                {
                    Resume(routine);
                }
            }
            foreach ((Object target, double at) in doomed.ToArray())
            {
                if (at <= time + Epsilon)
                {
                    doomed.Remove((target, at));
                    Remove(target);
                }
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Send(behaviour, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
            Running = false;
        }

        static void LoadNextScene()
        {
            string name = nextScene;
            nextScene = null;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.keptOnLoad)
                {
                    Remove(gameObject);
                }
            }
            activeScene = name;
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                Enable(gameObject);
            }
        }

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Added(MonoBehaviour behaviour, bool enable)
        {
            behaviours.Add(behaviour);
            if (enable && !building)
            {
                Enable(behaviour.gameObject);
            }
        }

        /// <summary>
        /// Awake (once) and OnEnable for the behaviours of the object and those below it that are
        /// active in the hierarchy.
        /// </summary>
        internal static void Activate(GameObject gameObject)
        {
            if (building)
            {
                return;
            }
            Enable(gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        static void Enable(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.enabledNow && Live(behaviour))
                {
                    behaviour.enabledNow = true;
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                    if (Live(behaviour))
                    {
                        Send(behaviour, "OnEnable");
                    }
                }
            }
        }

        /// <summary>
        /// Behaviours no longer active in the hierarchy lose their coroutines.
        /// </summary>
        internal static void Deactivate()
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.enabledNow = false;
                }
            }
            routines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Resume(new Routine { owner = owner, steps = steps });
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            MethodInfo method = owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            calls.Add(new Call { owner = owner, method = method, at = time + delay, repeatRate = repeatRate });
        }

        internal static void Destroy(Object target, float delay)
        {
            doomed.Add((target, time + delay));
        }

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            bool more = false;
            Safely(() => more = routine.steps.MoveNext());
            if (!more)
            {
                return;
            }
            object wait = routine.steps.Current;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            routine.resumeAt = wait is WaitForSeconds seconds ? time + seconds.seconds : 0;
            // Any other yielded value, a nested IEnumerator or Coroutine included, resumes the
            // routine on the next frame, whereas Unity waits for such a nested routine to finish.
            routine.resumeFrame = wait is WaitForSeconds || routine.endOfFrame ? 0 : frame + 1;
            routines.Add(routine);
        }

        /// <summary>
        /// Takes the object, and all below it, out of the game at once.
        /// </summary>
        static void Remove(Object target)
        {
            // Unlike Unity, removing an object here sends neither OnDisable nor OnDestroy to its
            // behaviours; they are dropped along with their coroutines and pending Invoke calls.
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.SetParent(null);
                foreach (Component component in gameObject.components)
                {
                    Forget(component);
                }
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                Forget(component);
            }
            target.destroyed = true;
        }

        static void Forget(Component component)
        {
            component.destroyed = true;
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Remove(behaviour);
                routines.RemoveAll(routine => ReferenceEquals(routine.owner, behaviour));
                calls.RemoveAll(call => ReferenceEquals(call.owner, behaviour));
            }
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                // The returned value is ignored, so a Start that returns IEnumerator runs none of
                // its body here, whereas Unity runs such a Start as a coroutine.
                Safely(() => method.Invoke(behaviour, null));
            }
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frames go on.
        /// </summary>
        static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Debug.Log(e);
            }
        }
    }
}
