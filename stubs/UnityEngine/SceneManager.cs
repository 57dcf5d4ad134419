// A stand-in for the Unity engine: the host's side of a scene. LoadScene builds it and sends Awake;
// Frame runs one frame as Unity orders it: pointer messages, Start, Update, coroutines resumed
// after a frame or a wait, then those waiting for the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Keeps each coroutine as a Routine that records what it last yielded, on which frame and, for
    /// WaitForSeconds, the scene time to resume at. Frame steps the due ones, drops finished or
    /// stopped ones, then clears the one-frame key states. Unlike Unity, only Awake, Start, Update
    /// and pointer messages are sent, with no OnEnable.
    /// </summary>
    public static class SceneManager
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public object wait;
            public int frame;
            public float resumeAt;
            public bool done;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static GameObject pointerWasOver;

        /// <summary>Empties the scene, lets build create the new one, then sends Awake to it.</summary>
        public static void LoadScene(Action build)
        {
            GameObject.scene.Clear();
            routines.Clear();
            Input.held.Clear();
            Input.pointedAt = pointerWasOver = null;
            Time.time = 0f;
            Time.frameCount = 0;
            Application.quit = false;
            build();
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "Awake");
        }

        /// <summary>Runs one frame of deltaTime seconds; false once Application.Quit was called.</summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            GameObject over = Input.pointedAt != null && Input.pointedAt.activeInHierarchy ? Input.pointedAt : null;
            if (pointerWasOver != null && pointerWasOver != over)
                SendAll(pointerWasOver, "OnMouseExit");
            if (over != null)
                SendAll(over, "OnMouseOver");
            pointerWasOver = over;

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Live(b)))
                Send(behaviour, "Update");

            Resume(r => !(r.wait is WaitForEndOfFrame) && r.frame < Time.frameCount && Time.time >= r.resumeAt);
            Resume(r => r.wait is WaitForEndOfFrame);
            routines.RemoveAll(r => r.done);
            Input.down.Clear();
            Input.up.Clear();
            return !Application.quit;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner))
                routine.done = true;
        }

        internal static void StopInactive()
        {
            foreach (Routine routine in routines.Where(r => !r.owner.gameObject.activeInHierarchy))
                routine.done = true;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine routine in routines.Where(due).ToList())
                if (!routine.done)
                    Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.wait = routine.steps.Current;
            routine.frame = Time.frameCount;
            // Any other yielded value, such as null or a nested IEnumerator, only waits until the
            // next frame. Unity would instead run a nested coroutine to its end first.
            routine.resumeAt = routine.wait is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void SendAll(GameObject target, string message)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().Where(b => b.enabled))
                Send(behaviour, message);
        }

        /// <summary>Calls the message whatever its access, as Unity does.</summary>
        static void Send(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }
    }
}
