// Stand-in for the Unity engine: MonoBehaviour with its coroutines and Invoke, and the player loop
// that the host runs a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        internal bool awoken, enabledCalled, started;

        /// <summary>
        /// Runs the routine to its first yield at once; the player loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
        }

        /// <summary>
        /// Stops this behaviour's own coroutines, the one that calls it included, at their next yield.
        /// </summary>
        public void StopAllCoroutines()
        {
            foreach (var coroutine in PlayerLoop.coroutines.Where(c => c.owner == (object)this)) coroutine.stopped = true;
        }

        /// <summary>
        /// Calls the named method of any access after that much game time; only the object's end stops it.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    class Coroutine
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public bool stopped;
        int frame;
        float time;

        public bool Due => !stopped && frame < Time.frameCount && Time.time >= time;

        public void Step()
        {
            // `yield return null` waits for the next frame, a WaitForSeconds for that much game time.
            stopped |= !PlayerLoop.Run(() => routine.MoveNext());
            frame = Time.frameCount;
            time = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    /// <summary>
    /// The host's side of the engine: it runs one frame. A frame wakes what is new (Awake, then
    /// OnEnable), starts it, updates every active behaviour, resumes Invoke calls and coroutines,
    /// sends OnTriggerEnter2D, destroys what was destroyed and loads a scene that was asked for.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float deltaTime)
        {
            inFrame = true;
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var running = MonoBehaviour.all.Where(Running).ToList();
            running.ForEach(Enable);
            foreach (var behaviour in running.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in running.Where(b => b.started && Running(b))) Send(behaviour, "Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed) Send(invoke.owner, invoke.method);
            }
            foreach (var coroutine in coroutines.ToList()) if (coroutine.owner.destroyed) coroutine.stopped = true; else if (coroutine.Due) coroutine.Step();
            coroutines.RemoveAll(c => c.stopped);
            Physics2D.SendTriggers();
            foreach (var obj in doomed.ToList()) (obj as GameObject)?.Kill();
            doomed.Clear();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        static bool Running(MonoBehaviour behaviour) => behaviour.gameObject.Live && behaviour.gameObject.activeInHierarchy;

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!Running(behaviour)) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.enabledCalled)
            {
                behaviour.enabledCalled = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static MethodInfo Message(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method;
        }

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = Message(behaviour, message);
            if (method != null) Run(() => method.Invoke(behaviour, args));
        }

        /// <summary>
        /// An exception in a script is printed and the frame goes on, as in the engine's player.
        /// </summary>
        internal static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString());
                return false;
            }
        }

        static void Run(Action call) => Run(() => { call(); return true; });
    }
}
