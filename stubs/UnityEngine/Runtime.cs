// Stand-in for the game engine: time, input, logging, audio state, resources from Assets/, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game seconds since the start; frames add their delta times timeScale.</summary>
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>Keys and axes as the host set them for the current frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// An axis the host never set reads 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>For the host: a key held down, or let go of, from this frame on.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        /// <summary>For the host: an axis value from this frame on.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void Clear()
        {
            released.Clear();
            held.Clear();
            axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Only the type name and message are printed here; Unity also logs the stack trace.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Application
    {
        /// <summary>The Assets folder of the working directory, the project folder.</summary>
        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }

        public static bool isQuitting { get; private set; }

        /// <summary>
        /// Quit only raises the isQuitting flag in this stub; in a Unity player it closes the
        /// application.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
        }

        internal static void Reset()
        {
            isQuitting = false;
        }
    }

    /// <summary>Assets in every Resources folder under Assets/; a PNG loads as a blank Texture2D sized from its header.</summary>
    public static class Resources
    {
        /// <summary>
        /// Only a .png file under a Resources folder is found here, so any other asset gives null
        /// where Unity would load it.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string folder in Folders())
            {
                string file = Path.Combine(folder, path + ".png");
                if (File.Exists(file))
                {
                    return LoadPng(file);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            List<Object> found = new List<Object>();
            foreach (string folder in Folders())
            {
                string dir = Path.Combine(folder, path);
                if (Directory.Exists(dir))
                {
                    string[] files = Directory.GetFiles(dir, "*.png", SearchOption.AllDirectories);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        found.Add(LoadPng(file));
                    }
                }
            }
            return found.ToArray();
        }

        static string[] Folders()
        {
            if (!Directory.Exists(Application.dataPath))
            {
                return new string[0];
            }
            string[] folders = Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories);
            Array.Sort(folders, StringComparer.Ordinal);
            return folders;
        }

        static Texture2D LoadPng(string file)
        {
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                stream.Read(header, 0, header.Length);
            }
            int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
            Texture2D texture = new Texture2D(width, height);
            texture.name = Path.GetFileNameWithoutExtension(file);
            return texture;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running routine: it goes on next frame, after game seconds, or at the end of the frame.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        int steppedFrame;
        bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Alive { get { return owner && owner.gameObject.activeInHierarchy; } }

        internal bool Ready(bool endOfFrame)
        {
            return atEndOfFrame ? endOfFrame : !endOfFrame && Engine.frameCount > steppedFrame && Time.time >= resumeAt;
        }

        internal void Step()
        {
            running.Remove(this);
            steppedFrame = Engine.frameCount;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            if (more)
            {
                // Any yield other than WaitForSeconds or WaitForEndOfFrame, another Coroutine
                // included, resumes on the next frame in this stub, unlike Unity, which waits for
                // a yielded Coroutine to finish.
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
                atEndOfFrame = routine.Current is WaitForEndOfFrame;
                running.Add(this);
            }
        }
    }

    /// <summary>
    /// The frame loop the host drives: Start before a script's first Update, then Update, FixedUpdate,
    /// coroutines, OnGUI and the end-of-frame coroutines, for active objects only.
    /// </summary>
    public static class Engine
    {
        internal static int frameCount;

        public static IEnumerable<GameObject> Objects { get { return GameObject.scene.ToArray(); } }

        public static void RunFrame(float deltaTime, params KeyCode[] released)
        {
            frameCount++;
            Input.released.Clear();
            Input.released.UnionWith(released);
            Time.time += deltaTime * Time.timeScale;

            Each(false, c => { c.started = true; c.Message("Start"); });
            Each(true, c => c.Message("Update"));
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame here, after Update; Unity runs it zero or more
                // times per frame on a fixed timestep, before Update.
                Each(true, c => c.Message("FixedUpdate"));
            }
            Resume(false);
            GUILayout.drawn.Clear();
            Each(true, c => c.Message("OnGUI"));
            Resume(true);
            Input.released.Clear();
        }

        /// <summary>Calls every enabled script of an active object that has started, or that has not.</summary>
        static void Each(bool started, Action<MonoBehaviour> call)
        {
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                foreach (Component c in g.Components)
                {
                    MonoBehaviour script = c as MonoBehaviour;
                    if (script && script.enabled && script.awoken && script.started == started && g.activeInHierarchy)
                    {
                        call(script);
                    }
                }
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutine.running.ToArray())
            {
                if (!c.Alive)
                {
                    Coroutine.running.Remove(c);
                }
                else if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        /// <summary>Empties the scene and sets time, input, the GUI and quitting back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                g.destroyed = true;
            }
            GameObject.scene.Clear();
            Coroutine.running.Clear();
            Input.Clear();
            GUILayout.drawn.Clear();
            GUILayout.typed = null;
            Time.time = 0;
            Time.timeScale = 1f;
            Application.Reset();
        }
    }
}
