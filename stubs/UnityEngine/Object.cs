// Stand-in for the Unity engine (not the engine): objects, components and the hierarchy, with
// only the members the scripts in src/ call and the few the example host needs to build scenes.
// Parents are taken as unrotated: a world position is the parent's world position plus the local one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Spawn(original, null, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Spawn(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Spawn(original, parent, null, Quaternion.identity);
        }

        private static T Spawn<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here; any other Object throws on the cast, unlike
            // Unity, which also accepts a component and clones its object.
            GameObject copy = Engine.Clone((GameObject)(Object)original, parent);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Engine.Awaken();
            return (T)(Object)copy;
        }

        // The object and its children go at the end of the frame.
        public static void Destroy(Object obj)
        {
            // A component passed here throws on the cast, unlike Unity, where destroying a
            // component removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }

        public GameObject(string name, Transform parent = null, bool rect = false)
        {
            this.name = name;
            transform = rect ? AddComponent<RectTransform>() : AddComponent<Transform>();
            transform.SetParent(parent);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here, unlike Unity, which calls Awake at once when a MonoBehaviour is
            // added to an active object; here Awake waits for Engine.Awaken.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Awaken();
            }
            else
            {
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        // Only a path from the root, such as "/Game/Snake/SnakeHead", is looked up.
        public static GameObject Find(string path)
        {
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Path(g) == path);
        }

        private static string Path(GameObject g)
        {
            return (g.transform.parent == null ? "" : Path(g.transform.parent.gameObject)) + "/" + g.name;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            // This returns the local rotation, unlike Unity, where rotation is the world rotation,
            // including the parents'.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        // Along the object's own axes.
        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + localRotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the body at once up to its first yield; the engine resumes it in later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            Engine.Advance(r);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
