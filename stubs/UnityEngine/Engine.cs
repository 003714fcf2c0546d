// Stand-in for the Unity engine (UnityEngine): the frame driver for the host and tests (Engine), Time, Input, Debug, Application, PlayerPrefs and GUILayout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal double rate;
        }

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<object> queuedPresses = new HashSet<object>();
        internal static HashSet<object> pressedThisFrame = new HashSet<object>();

        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> ErrorLogs = new List<string>();
        public static readonly List<string> OpenedURLs = new List<string>();
        public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();

        public static void Reset()
        {
            foreach (Object o in Object.live.ToArray())
            {
                try
                {
                    if (o is GameObject go && go.transform.parent == null)
                    {
                        go.DestroyNow(true);
                    }
                }
                catch (Exception)
                {
                }
            }
            Object.live.ForEach(o => o.destroyed = true);
            Object.live.Clear();
            coroutines.Clear();
            invokes.Clear();
            queuedPresses.Clear();
            pressedThisFrame.Clear();
            Logs.Clear();
            ErrorLogs.Clear();
            OpenedURLs.Clear();
            PlayedClips.Clear();
            AssetReader.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Directory.Delete(Application.persistentDataPath, true);
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            Time.Advance(deltaTime);
            pressedThisFrame = queuedPresses;
            queuedPresses = new HashSet<object>();
            try
            {
                List<MonoBehaviour> all = Behaviours();
                foreach (MonoBehaviour b in all)
                {
                    if (b.Live && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
                SendToAll(all, "Update");
                RunInvokes();
                RunCoroutines();
                SendToAll(Behaviours(), "OnGUI");
            }
            finally
            {
                pressedThisFrame.Clear();
            }
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (double elapsed = 0; elapsed < seconds - 1e-5; elapsed += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.Live)
                {
                    Send(b, "OnApplicationPause", paused);
                }
            }
        }

        public static void PressKey(KeyCode key) => queuedPresses.Add(key);

        public static void PressMouseButton(int button) => queuedPresses.Add(button);

        public static void PressGUIButton(string label) => queuedPresses.Add(label);

        private static List<MonoBehaviour> Behaviours()
            => Object.live.FindAll(o => o is MonoBehaviour b && !b.gameObjectValue.isAsset).ConvertAll(o => (MonoBehaviour)o);

        private static void SendToAll(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour b in all)
            {
                if (b.Live && b.started)
                {
                    Send(b, message);
                }
            }
        }

        internal static object Send(object target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            object result = m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine && target is MonoBehaviour b)
            {
                b.StartCoroutine(routine);
            }
            return result;
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    m => m.Name == name && m.GetParameters().Length == argCount);
            }
            return methods[(type, name, argCount)] = found;
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.timeD < entry.at - 1e-5)
                {
                    continue;
                }
                entry.at += entry.rate;
                Send(entry.owner, entry.method);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Time.frameCount > co.yieldFrame && Time.timeD >= co.resumeAt - 1e-5)
                {
                    Step(co);
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch
            {
                Finish(co);
                throw;
            }
            if (!more)
            {
                Finish(co);
            }
            else if (!co.done)
            {
                co.yieldFrame = Time.frameCount;
                // Any yielded value other than WaitForSeconds, including a nested coroutine,
                // resumes on the next frame, whereas Unity waits for it.
                co.resumeAt = Time.timeD + ((co.routine.Current as WaitForSeconds)?.seconds ?? 0f);
            }
        }

        internal static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.FindAll(c => c.owner == owner))
            {
                Finish(co);
            }
        }
    }

    public static class Time
    {
        internal static double timeD;
        internal static double realtimeD;

        public static float time => (float)timeD;

        /// <summary>
        /// Advances by the same simulated deltaTime as time, where Unity measures wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup => (float)realtimeD;

        public static float deltaTime { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            timeD += dt;
            realtimeD += dt;
        }

        internal static void Reset()
        {
            timeD = realtimeD = 0;
            deltaTime = 0f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        /// <summary>
        /// True only in the frame after a Press call queued this key or button, not on real input.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.pressedThisFrame.Contains(key);

        public static bool GetMouseButtonDown(int button) => Engine.pressedThisFrame.Contains(button);
    }

    public static class GUILayout
    {
        /// <summary>
        /// Draws nothing, and is true only when PressGUIButton queued this exact label for the
        /// current frame.
        /// </summary>
        public static bool Button(string text) => Engine.pressedThisFrame.Contains(text);
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed to true, where Unity reports whether the player is a development build.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(message, false);

        public static void LogError(object message) => Write(message, true);

        private static void Write(object message, bool error)
        {
            string text = message?.ToString() ?? "Null";
            Engine.Logs.Add(text);
            if (error)
            {
                Engine.ErrorLogs.Add(text);
            }
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        private static readonly string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);

        /// <summary>
        /// isEditor and platform are fixed to false and Android, where Unity reports the running
        /// player.
        /// </summary>
        public static bool isEditor => false;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>
        /// A per-process folder under the system temp path, created on each read and deleted by
        /// Engine.Reset.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(persistentPath).FullName;

        /// <summary>
        /// Opens nothing; the URL is only recorded in Engine.OpenedURLs.
        /// </summary>
        public static void OpenURL(string url) => Engine.OpenedURLs.Add(url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values last until Engine.Reset or the end of the process, unlike
        /// Unity, which stores them on disk; Save does nothing.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
        }

        public static void SetString(string key, string value) => values[key] = value;
    }
}
