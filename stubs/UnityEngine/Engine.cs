// Stand-in for the Unity engine: the frame loop that calls the scripts, driven by the host.
// It is not Unity and holds no code of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>The host's: steps frames, and tells which sound and video clips started.</summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The speaker's and the screen's stand-in: the name of each clip that started.</summary>
        public static readonly List<string> clipsStarted = new List<string>();

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        /// <summary>Calls the script's own method of that name, with or without its argument.</summary>
        static void Send(MonoBehaviour script, string message, object argument = null) {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !script.gameObject.activeInHierarchy) return;
            try {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Wake(IEnumerable<MonoBehaviour> scripts) {
            foreach (var script in scripts.ToList()) Send(script, "Awake");
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            try {
                if (routine.MoveNext()) coroutines.Add((owner, routine));
            }
            catch (Exception e) {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// One frame: Starts still owed, trigger messages, Update, coroutines; then a scene load
        /// that was asked for takes effect.
        /// </summary>
        public static void Step(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            foreach (var script in Behaviours().Where(b => !b.started)) {
                script.started = true;
                Send(script, "Start");
            }
            Triggers();
            foreach (var script in Behaviours().Where(b => b.started)) Send(script, "Update");
            foreach (var coroutine in coroutines.ToList()) {
                if (coroutine.owner.gameObject.activeInHierarchy && coroutine.routine.Current is YieldInstruction wait && wait.keepWaiting) continue;
                coroutines.Remove(coroutine);
                if (coroutine.owner.gameObject.activeInHierarchy) Resume(coroutine.owner, coroutine.routine);
            }
            Input.EndFrame();
            if (SceneManager.next >= 0) Load(SceneManager.next);
        }

        /// <summary>Plain overlap physics between the sphere colliders of active objects.</summary>
        static void Triggers() {
            var colliders = Object.FindObjectsOfType<SphereCollider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    var d = colliders[i].transform.position - colliders[j].transform.position;
                    if (Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) < colliders[i].radius + colliders[j].radius) {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Exits go first, so that a step from one trigger straight into another ends inside the new one.
            foreach (var pair in touching.Except(now)) Tell(pair, "OnTriggerExit");
            foreach (var pair in now) {
                if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter");
                Tell(pair, "OnTriggerStay");
            }
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message) {
            foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, pair.b);
            foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, pair.a);
        }

        /// <summary>
        /// The host's too, for the first scene: the old scene's objects are destroyed, the new one is
        /// built, then woken.
        /// </summary>
        public static void Load(int buildIndex) {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            SceneManager.next = -1;
            SceneManager.active = buildIndex;
            SceneManager.sceneBuilders[buildIndex]();
            Wake(objects.SelectMany(g => g.components.OfType<MonoBehaviour>()));
        }
    }
}
