// A plain stand-in for the Unity engine, which cannot be had here: only the members that the
// game's scripts call, plus Engine, the part of Unity's player loop and scene loading that the
// example and the tests drive in place of the Unity editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's player loop, run by the host one frame at a time, and its scenes, built by the
    /// methods that the host registers in place of Unity's scene files.
    /// </summary>
    public static class Engine
    {
        public static Action[] scenes;
        public static int scene;

        internal static int sceneToLoad = -1;
        internal static List<MonoBehaviour> added = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Drops the scene's objects and their coroutines, then builds the scene of that index.
        /// </summary>
        public static void Load(int index)
        {
            behaviours.Clear();
            added.Clear();
            coroutines.Clear();
            scene = index;
            sceneToLoad = -1;
            Console.WriteLine("Scene " + index + " loaded");
            scenes[index]();
        }

        /// <summary>
        /// Runs one frame, step seconds after the last: Awake then Start on the behaviours added
        /// since, Update on all, the coroutines that are due, then the scene that was asked for.
        /// </summary>
        public static void Frame(float step)
        {
            Time.time += step;
            Time.frameCount++;
            MonoBehaviour[] starting = added.ToArray();
            added.Clear();
            behaviours.AddRange(starting);
            Send(starting, "Awake");
            Send(starting, "Start");
            Send(behaviours.ToArray(), "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.IsDue())
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        private static void Send(MonoBehaviour[] receivers, string message)
        {
            foreach (MonoBehaviour receiver in receivers)
            {
                MethodInfo method = receiver.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }

    /// <summary>
    /// Presses that the host makes between frames: each is down only in the next frame.
    /// </summary>
    public class Presses<T>
    {
        private Dictionary<T, int> myFrames = new Dictionary<T, int>();

        public void Press(T button)
        {
            myFrames[button] = Time.frameCount + 1;
        }

        public bool IsDown(T button)
        {
            int frame;
            return myFrames.TryGetValue(button, out frame) && frame == Time.frameCount;
        }
    }

    public static class Time
    {
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    public static class Input
    {
        public static Presses<KeyCode> keys = new Presses<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.IsDown(key);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("The game asked to quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random myRandom = new System.Random();

        public static int Range(int min, int max)
        {
            return myRandom.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// The fraction t is clamped to 0..1, so the result never passes b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public class Color
    {
        public static Color white = new Color();
    }

    public class Texture
    {
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is MonoBehaviour)
            {
                Engine.added.Add(component as MonoBehaviour);
            }
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the engine's frames run the rest.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal bool done;

        private IEnumerator myRoutine;
        private int myFrame;
        private float myWakeTime;
        private Coroutine myNested;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            myRoutine = routine;
        }

        /// <summary>
        /// Runs to the next yield and notes what it waits for: the next frame, a time, or the end
        /// of a nested routine or of another coroutine.
        /// </summary>
        internal void Step()
        {
            myFrame = Time.frameCount;
            myWakeTime = Time.time;
            myNested = null;
            if (!myRoutine.MoveNext())
            {
                done = true;
            }
            else if (myRoutine.Current is WaitForSeconds)
            {
                myWakeTime += ((WaitForSeconds)myRoutine.Current).seconds;
            }
            else if (myRoutine.Current is IEnumerator)
            {
                myNested = owner.StartCoroutine((IEnumerator)myRoutine.Current);
            }
            else
            {
                myNested = myRoutine.Current as Coroutine;
            }
        }

        internal bool IsDue()
        {
            return !done && Time.frameCount > myFrame && Time.time >= myWakeTime && (myNested == null || myNested.done);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Animator : Component
    {
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class AudioSource : Component
    {
        public bool playOnAwake;

        public void Pause()
        {
        }

        public void Play()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Texture texture;
        public Color color;
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip
    }

    public enum VideoAudioOutputMode
    {
        AudioSource
    }

    /// <summary>
    /// A blank placeholder for a clip: a name and a length in seconds.
    /// </summary>
    public class VideoClip
    {
        public string name;
        public double length;
    }

    public class VideoPlayer : Component
    {
        public bool playOnAwake;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public VideoClip clip;
        public bool isPrepared;
        public Texture texture;

        private float myEndTime;

        /// <summary>
        /// True from Play until the clip's length has passed in game time.
        /// </summary>
        public bool isPlaying
        {
            get { return Time.time < myEndTime; }
        }

        public void EnableAudioTrack(int trackIndex, bool enabled)
        {
        }

        public void SetTargetAudioSource(int trackIndex, AudioSource source)
        {
        }

        public void Prepare()
        {
            isPrepared = true;
            texture = new Texture();
        }

        public void Play()
        {
            myEndTime = Time.time + (float)clip.length;
            Console.WriteLine("Playing the clip " + clip.name + " for " + clip.length + " seconds");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame, as in Unity.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
