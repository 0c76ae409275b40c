// Stand-in for the Unity engine: objects, components, behaviours, coroutines and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>The target's GameObject survives later scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).scene = SceneManager.kept;
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        /// <summary>Times this object was deactivated: each forgets the overlaps of the colliders below it.</summary>
        internal int offs;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            scene = SceneManager.GetActiveScene();
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public Scene scene { get; internal set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf && !value) offs++;
            activeSelf = value;
        }

        /// <summary>
        /// Unlike Unity, where a MonoBehaviour cannot be built with new and AddComponent sends
        /// Awake and OnEnable at once, this builds the component with new and sends nothing; its
        /// first message is Start, from the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that no object carries gives null here, where Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;
        internal bool live => enabled && !gameObject.destroyed && gameObject.activeInHierarchy;

        /// <summary>Calls this behaviour's method of that name, public or private, where it has one.</summary>
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
                messages[(GetType(), message)] = method = GetType().GetMethod(message, anyInstance);
            method?.Invoke(this, args);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Coroutine.Start(this, (IEnumerator)GetType().GetMethod(methodName, anyInstance).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutine.running)
                if (c.owner == this && c.name == methodName) c.stopped = true;
        }
    }

    public class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal string name;
        internal bool stopped;
        IEnumerator routine;
        int dueFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            running.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Runs the coroutine up to its next yield and sets the frame it is due again.</summary>
        void Step()
        {
            if (!routine.MoveNext() || stopped)
            {
                running.Remove(this);
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            // Unlike Unity, which times WaitForSeconds by the clock, a wait here is counted in
            // whole frames of Time.deltaTime, and every other yielded value waits one frame; the
            // 0.001 keeps float error from adding a frame, so WaitForSeconds(1) is due 50 frames
            // on.
            dueFrame = Time.frameCount + Math.Max(1, (int)Math.Ceiling(wait / Time.deltaTime - 0.001));
        }

        /// <summary>Resumes the coroutines that are due; those stopped or whose object is gone end.</summary>
        internal static void RunDue()
        {
            foreach (Coroutine c in running.ToArray())
            {
                // A coroutine ends here only when stopped or when its object is destroyed, whereas
                // Unity also stops a behaviour's coroutines when its GameObject is deactivated.
                if (c.stopped || c.owner.gameObject.destroyed) running.Remove(c);
                else if (c.dueFrame <= Time.frameCount) c.Step();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position and rotation in the world, kept relative to the parent so that children follow it.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>Keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform = newParent;
            position = p;
            rotation = r;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
