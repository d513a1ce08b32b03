// Stand-in for the Unity engine: the log, the application and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends the run.
        /// </summary>
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;

        /// <summary>
        /// The host registers the code that builds the scene of each build index.
        /// </summary>
        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>
        /// Ends every object and builds the scene; asked for during a frame, it loads at that frame's end.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!PlayerLoop.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var index = pending.Value;
            pending = null;
            foreach (var obj in GameObject.all.ToArray()) obj.Kill();
            scenes[index]();
        }
    }
}
