// Stand-in for the Unity engine: objects, components and transforms, written from what src/ calls.
// It is not Unity and holds no code of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        internal virtual bool Destroyed => destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{(this is Component c ? c.gameObject.name : name)} ({GetType().Name})";

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Active().SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }

        /// <summary>
        /// Copies the prefab with its children and components, and points the copy's fields that
        /// referred to parts of the prefab at the copy's own parts. The copy wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, null, copies);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in copies.Values.OfType<Component>()) {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (field.GetValue(component) is Object part && copies.TryGetValue(part, out var own)) {
                            field.SetValue(component, own);
                        }
                    }
                }
            }
            Engine.Wake(copies.Values.OfType<MonoBehaviour>());
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (var component in original.components.Skip(1)) {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform) {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>The host's: an asset such as a prefab, not in the scene.</summary>
        public bool prefab;

        /// <summary>The host's: a new object in the scene being built.</summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
        }

        /// <summary>The host's: adds a component, which wakes with its scene.</summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>This object first, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>() {
            if (!activeInHierarchy) return default;
            var found = GetComponent<T>();
            foreach (Transform child in transform) {
                if (found is null) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name) {
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool Destroyed => gameObject.destroyed;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// World position is the parent's position plus the local position; turns do not pass to
    /// children.
    /// </summary>
    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 angles;

        /// <summary>The host's: puts this transform under another.</summary>
        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        Vector3 Origin => parentTransform is null ? new Vector3() : parentTransform.position;

        public Vector3 position {
            get => Origin + localPosition;
            set => localPosition = value - Origin;
        }

        /// <summary>The turn in degrees, each from 0 to 360.</summary>
        public Vector3 localEulerAngles {
            get => angles;
            set => angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z));
        }

        public Quaternion rotation {
            get => new Quaternion { eulerAngles = angles };
            set => localEulerAngles = value.eulerAngles;
        }

        static float Degrees(double angle) => (float)((angle % 360 + 360) % 360);

        /// <summary>Turns the forward (z) axis at the target, with no roll; with no target, nothing turns.</summary>
        public void LookAt(Transform target, Vector3 worldUp) {
            if (target == null) return;
            var d = target.position - position;
            localEulerAngles = new Vector3(
                Degrees(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
                Degrees(Math.Atan2(d.x, d.z) * 180 / Math.PI),
                0);
        }

        public IEnumerator GetEnumerator() {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(this, routine);
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public abstract class YieldInstruction {
        internal abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds : YieldInstruction {
        readonly double end;
        public WaitForSeconds(float seconds) {
            end = Time.now + seconds;
        }
        // A small margin keeps float steps such as 50 x 0.02 from missing a whole second.
        internal override bool keepWaiting => Time.now + 1e-4 < end;
    }

    public class WaitWhile : YieldInstruction {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) {
            this.predicate = predicate;
        }
        internal override bool keepWaiting => predicate();
    }

    public class WaitUntil : YieldInstruction {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) {
            this.predicate = predicate;
        }
        internal override bool keepWaiting => !predicate();
    }
}
