// Stand-in for the Unity engine (not the engine): the player loop. The example host registers a
// builder for each scene's build index, loads one and steps frames of a fixed 0.02 s; each frame
// runs Start, Update, the coroutines, the 2D contacts, the pending destroys and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static int frame;
        public static int scene = -1;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int? nextScene;
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double wakeAt;
        }

        private static double Now
        {
            get { return frame * (double)step; }
        }

        public static void Reset()
        {
            Unload();
            scenes.Clear();
            PlayerPrefs.values.Clear();
            keys.Clear();
            frame = 0;
            scene = -1;
            quit = false;
            nextScene = null;
        }

        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        public static void Load(int buildIndex)
        {
            Unload();
            scene = buildIndex;
            scenes[buildIndex]();
            Awaken();
        }

        private static void Unload()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
        }

        // The key is down for the next frame only.
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        // Takes a template out of the scene: it never runs, meets or shows, and is only cloned.
        public static GameObject Prefab(GameObject template)
        {
            foreach (GameObject g in Tree(template))
            {
                objects.Remove(g);
            }
            return template;
        }

        // Sets a field as the editor's inspector would, private serialized ones included.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void Step()
        {
            frame++;
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
            Begin(live);
            foreach (MonoBehaviour b in live)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update", null);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (frame > r.frame && Now >= r.wakeAt - 1e-6 && routines.Contains(r))
                {
                    Advance(r);
                }
            }
            // As in the engine, what was created or shown during the frame starts before its contacts.
            Begin(Object.FindObjectsOfType<MonoBehaviour>());
            Touch();
            foreach (GameObject g in doomed)
            {
                g.transform.SetParent(null);
                foreach (GameObject d in Tree(g))
                {
                    objects.Remove(d);
                    routines.RemoveAll(r => r.owner.gameObject == d);
                }
            }
            doomed.Clear();
            keys.Clear();
            if (nextScene is int n)
            {
                nextScene = null;
                Load(n);
            }
        }

        // Start once for each behaviour that is awake, enabled and active and hasn't had it.
        private static void Begin(MonoBehaviour[] behaviours)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
        }

        // Awake once for each behaviour on an active object that hasn't had it.
        internal static void Awaken()
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake", null);
                }
            }
        }

        internal static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.wakeAt = Now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // Calls a message method by name, private or public, if the behaviour has one; an
        // exception is logged and play goes on, as in the engine.
        private static void Send(MonoBehaviour b, string message, object argument)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(b.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        // Pairs of boxes that start to overlap, where one of the two objects has a Rigidbody2D.
        private static void Touch()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && !Doomed(c.gameObject)).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || Math.Abs(d.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(d.y) >= (a.size.y + b.size.y) / 2)
                    {
                        continue;
                    }
                    if (now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        Tell(a.gameObject, trigger, b);
                        Tell(b.gameObject, trigger, a);
                    }
                }
            }
            contacts = now;
        }

        private static void Tell(GameObject g, bool trigger, Collider2D other)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger)
                {
                    Send(b, "OnTriggerEnter2D", other);
                }
                else
                {
                    Send(b, "OnCollisionEnter2D", new Collision2D());
                }
            }
        }

        private static bool Doomed(GameObject g)
        {
            return doomed.Contains(g) || (g.transform.parent != null && Doomed(g.transform.parent.gameObject));
        }

        private static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        // Copies a template with its children and components; fields the editor would save are
        // copied, and those that point inside the template point into the copy.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object inside) ? inside : value);
                        }
                    }
                }
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, parent, original.transform is RectTransform) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component d = (Component)Activator.CreateInstance(c.GetType());
                d.gameObject = copy;
                copy.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }
}
