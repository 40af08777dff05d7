/*
 * Stand-in for the Unity engine, not Unity: the scene objects that the game's scripts call, and
 * Host, the player loop that the start drives one frame at a time. It renders nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(parent, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (Component component in copies.Values.OfType<Component>())
            {
                component.Relink(copies);
            }
            return copy;
        }

        /// <summary>
        /// Removes the object at once and calls no OnDestroy, unlike Unity, which destroys at the
        /// end of the frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (obj.transform.parent == null)
            {
                Host.roots.Remove(obj);
            }
            else
            {
                obj.transform.parent.children.Remove(obj.transform);
            }
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.SetParent(parent == null ? null : parent.transform);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            // Deactivating sends no OnDisable, unlike Unity, which sends it.
            if (enabling && activeInHierarchy)
            {
                foreach (GameObject obj in Active().ToList())
                {
                    obj.SendMessage("OnEnable");
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Calls no Awake or OnEnable here, unlike Unity, which calls them when a MonoBehaviour
            // is added to an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Compares the whole string as a name, unlike Unity, which reads a name containing "/" as
        /// a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.roots.SelectMany(root => root.Active()).FirstOrDefault(obj => obj.name == name);
        }

        // Calls the method by name on each MonoBehaviour of this object, as the engine does.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour has is skipped silently, unlike Unity, which by default
            // logs an error when nothing receives the message.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        // This object and its descendants that are active, depth first.
        internal IEnumerable<GameObject> Active()
        {
            if (!activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Active()));
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name, parent == null ? null : parent.gameObject) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                Component clone = component.Copy(copy);
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        // Points the fields that referred into the original tree at the copy.
        internal void Relink(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.started = false;
            return copy;
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;

        internal readonly List<Transform> children = new List<Transform>();

        internal Transform parent { get; private set; }

        internal void SetParent(Transform value)
        {
            parent = value;
            if (value == null)
            {
                Host.roots.Add(gameObject);
            }
            else
            {
                value.children.Add(this);
            }
        }

        /// <summary>
        /// Looks only at direct children by name, unlike Unity, which also follows a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    // The engine's player loop: the loaded scene's root objects, and one frame at a time.
    public static class Host
    {
        public static readonly List<GameObject> roots = new List<GameObject>();

        // Builds the named scene again after SceneManager has unloaded the last.
        public static Action<string> loadScene;

        /// <summary>
        /// Calls only Start and Update, unlike Unity, which also calls Awake, OnEnable and the
        /// other event methods.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = roots.ToList().SelectMany(root => root.Active())
                .SelectMany(obj => obj.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.enabled && behaviour.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }
        }
    }
}
