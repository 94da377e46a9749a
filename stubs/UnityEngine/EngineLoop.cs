// Stand-in for the Unity engine: the frame loop that the host's part (the example, a test) calls.
// Awake when a component is added to an active object (or, inside Load, once the scene is built),
// Start before the first Update, then physics messages, Update, due Invokes, coroutines, LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static bool loading;

        internal sealed class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float rate;
            public float due;

            public Invocation(MonoBehaviour target, string method, float due, float rate)
            {
                this.target = target;
                this.method = method;
                this.due = due;
                this.rate = rate;
            }
        }

        /// <summary>Builds a scene as a scene file would: fields are set first, then every Awake runs.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            AwakePending();
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt = 0.02f)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            AwakePending();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            Physics.Step();
            Broadcast("Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.due += i.rate;
                if (i.target && i.target.gameObject.activeInHierarchy) Call(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.Step()) coroutines.Remove(c);
            Broadcast("LateUpdate");
        }

        /// <summary>Runs frames of dt seconds for the given time.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
        }

        /// <summary>Drops every object and all engine state, as a fresh start of the program.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
            Time.time = 0;
            PlayerPrefs.Reload();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            SceneManagement.SceneManager.loadedScene = null;
            Social.signInAnswer = true;
            Social.scores.Clear();
        }

        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy).ToList();

        private static List<MonoBehaviour> Behaviours() =>
            ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void AwakePending()
        {
            if (loading) return;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b || b.awoken || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>Calls a script's message by name, as the engine does: public or private, with or without its argument.</summary>
        internal static object Call(MonoBehaviour target, string method, object arg = null)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length == (arg == null ? 0 : 1)).ToArray();
                if (found.Length == 0) continue;
                MethodInfo m = found[0];
                try
                {
                    return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return null;
        }
    }
}
