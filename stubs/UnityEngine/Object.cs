// Stands in for Unity's objects and components: only the members the room's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity compares objects by reference and lets one stand for "is it there" in a condition.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);

        /// <summary>
        /// Unity also counts a destroyed object as null, both here and in ==. This stub has no
        /// destroyed state, so only a null reference tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object
        {
            return Loop.components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This returns nothing, whereas Unity's StartCoroutine hands back a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(routine);

        public void StopCoroutine(IEnumerator routine) => Loop.StopCoroutine(routine);
    }

    public class GameObject : Object
    {
        public int layer;

        readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }

            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform replacement)
            {
                // A RectTransform takes the place of the object's Transform, as on UI objects.
                components.Remove(transform);
                transform = replacement;
            }
            components.Add(component);
            Loop.Register(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Unity leaves out inactive objects unless includeInactive is set. This stub has no active
        /// flag and gathers every descendant.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => SelfAndDescendants().SelectMany(o => o.components.OfType<T>()).ToArray();

        IEnumerable<GameObject> SelfAndDescendants()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.SelfAndDescendants()));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
