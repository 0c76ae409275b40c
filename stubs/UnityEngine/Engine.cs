// Stand-in for the Unity engine: the frame loop, time, input, logging, quitting, and animation and sound without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: one call runs one frame.</summary>
    public static class Engine
    {
        /// <summary>Start where due, FixedUpdate, the physics step, Update, the due coroutines, then a requested scene load and the input's change of frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.live)
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.live) b.Send("FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.live) b.Send("Update");
            Coroutine.RunDue();
            SceneManager.LoadRequested();
            Input.NextFrame();
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }

    /// <summary>One fixed step a frame.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> heldBefore = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && heldBefore.Contains(buttonName);

        /// <summary>For the host: holds an axis at -1, 0 or 1.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>For the host: holds a button down, or releases it.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (down) held.Add(buttonName);
            else held.Remove(buttonName);
        }

        internal static void NextFrame() => heldBefore = new HashSet<string>(held);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>There is no renderer: nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>The host listens here and ends.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed = 1;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>There is no sound device: a clip played prints its name.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound " + clip.name);
    }

    /// <summary>A blank placeholder: there is no sound.</summary>
    public class AudioClip : Object { }

    /// <summary>A blank placeholder: there is no renderer.</summary>
    public class Material : Object { }
}
