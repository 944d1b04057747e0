// Stand-in for the Unity engine: objects, components and the messages the host sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// Base of everything the engine holds; true in a condition when it exists.
    public class Object {
        /// <summary>
        /// Only null is false here; Unity also counts a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }
    }

    /// An object of the level: a Transform and the components added to it.
    public class GameObject : Object {
        private readonly List<Component> components = new List<Component>();

        public GameObject() { transform = AddComponent<Transform>(); }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        /// Adds T, first adding each component that T's RequireComponent names when missing.
        public T AddComponent<T>() where T : Component, new() {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!components.Any(r.type.IsInstanceOfType)) { Add((Component)Activator.CreateInstance(r.type)); }
            }
            return (T)Add(new T());
        }

        private Component Add(Component c) {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// Calls methodName, public or private, on each component that has it, with value when it takes one.
        public void SendMessage(string methodName, object value = null) {
            foreach (var c in components.ToArray()) {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message no component takes is skipped silently; Unity logs an error by
                // default.
                if (m == null) { continue; }
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeSelf; } }
    }

    public class MonoBehaviour : Behaviour { }

    public enum Space { World, Self }

    /// Position and rotation of an object.
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        /// Turns by eulers degrees about the object's own axes (Self) or the world's (World).
        public void Rotate(Vector3 eulers, Space relativeTo) {
            var turn = Quaternion.Euler(eulers);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class RequireComponent : Attribute {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }

    public class SpaceAttribute : Attribute { }
}
