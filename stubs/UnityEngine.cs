// A plain stand-in for the Unity engine, which is not on this machine: only the members that
// src/functions.cs, the example and the tests call. Engine.Run plays Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only the flag changes in this stub. In Unity, an inactive object's components get no
        /// FixedUpdate and its coroutines stop; here both go on.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Sprite
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The trigger is ignored in this stub; in Unity it sets the named trigger parameter on the
        /// animator's controller.
        /// </summary>
        public void SetTrigger(string name)
        {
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

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Runs the routine at once up to its first yield; Engine.Run resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing in this stub, whereas Unity's StartCoroutine returns a Coroutine
            // handle.
            StartCoroutine(routine, null);
        }

        // As in Unity, StopCoroutine(methodName) stops only the routines started by that name.
        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Call(this, methodName), methodName);
        }

        private void StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(routine) { methodName = methodName };
            coroutines.Add(coroutine);
            coroutine.Resume();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.methodName == methodName)
                {
                    coroutine.stopped = true;
                }
            }
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    internal class Coroutine
    {
        internal readonly IEnumerator routine;
        internal string methodName;
        internal double resumeAt;
        internal bool stopped;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Resume()
        {
            if (!routine.MoveNext())
            {
                stopped = true;
            }
            else
            {
                resumeAt = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }
    }

    // Unity's player loop: each component's Start once, then, in steps of 0.02 s of game time, each
    // component's FixedUpdate and every coroutine whose wait is over.
    public static class Engine
    {
        public const double Step = 0.02;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static double time;
        private static long steps;

        // A new scene loads: the components of the last one no longer run.
        public static void Clear()
        {
            behaviours.Clear();
        }

        public static void Run(double seconds)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            for (long n = (long)Math.Round(seconds / Step); n > 0; n--)
            {
                foreach (MonoBehaviour behaviour in behaviours.ToList())
                {
                    Call(behaviour, "FixedUpdate");
                }
                time = ++steps * Step;
                foreach (MonoBehaviour behaviour in behaviours.ToList())
                {
                    foreach (Coroutine coroutine in behaviour.coroutines.ToList())
                    {
                        if (!coroutine.stopped && coroutine.resumeAt <= time + 1e-6)
                        {
                            coroutine.Resume();
                        }
                    }
                    behaviour.coroutines.RemoveAll(c => c.stopped);
                }
            }
        }

        internal static object Call(MonoBehaviour behaviour, string method)
        {
            return behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // min..max-1, and min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float a, float b)
        {
            return a + (b - a) * (float)random.NextDouble();
        }
    }

    public static class Mathf
    {
        // A critically damped spring pulls the value toward target over one step of game time.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // The step is fixed at 0.02 s rather than Time.deltaTime, and there is no speed limit.
            // Unlike Unity's SmoothDamp, the result is not kept from passing the target.
            float omega = 2f / smoothTime, step = (float)Engine.Step;
            currentVelocity += (omega * omega * (target - current) - 2f * omega * currentVelocity) * step;
            return current + currentVelocity * step;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    // Kept in PlayerPrefs.txt in the working directory, a "key=value" a line, written on every change.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Save()
        {
            // The whole file is rewritten on every change, whereas Unity's PlayerPrefs write to
            // disk on Save or when the application quits.
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
