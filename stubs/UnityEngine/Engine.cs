// A plain stand-in for the engine's scene, objects, components, frames and physics: only the
// members that src/ calls and what example/ needs to build a scene and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own loop: the objects in the scene, their coroutines, and one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Keeps an object out of the scene, to be copied by Instantiate.</summary>
        public static void Prefab(GameObject g)
        {
            scene.Remove(g);
        }

        /// <summary>Calls a method by name, private or public, if the target has it; what it throws is written out.</summary>
        public static void Send(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine);
            if (Step(r))
            {
                routines.Add(r);
            }
        }

        static bool Step(KeyValuePair<MonoBehaviour, IEnumerator> r)
        {
            try
            {
                // A coroutine here ends only when it finishes or its object is destroyed; Unity
                // also stops it when the object is deactivated.
                return !r.Key.go.destroyed && r.Value.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                return false;
            }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var running = routines.ToArray();
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
            {
                foreach (Component c in g.components)
                {
                    if (g.activeSelf && c is MonoBehaviour b && b.enabled)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Send(b, "Update");
            }
            foreach (var r in running)
            {
                if (!Step(r))
                {
                    routines.Remove(r);
                }
            }
            if (Time.timeScale > 0)
            {
                Physics();
            }
            foreach (GameObject g in scene.ToArray())
            {
                if (g.dueAt <= Time.time)
                {
                    Remove(g);
                }
            }
        }

        static void Physics()
        {
            var colliders = new List<Collider>();
            foreach (GameObject g in scene)
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body != null)
                {
                    g.transform.position = g.transform.position + body.velocity * Time.deltaTime;
                }
                Collider c = g.GetComponent<Collider>();
                if (c != null && g.activeSelf)
                {
                    colliders.Add(c);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            var began = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Overlap(a.go.transform, b.go.transform))
                    {
                        now.Add((a, b));
                        now.Add((b, a));
                        if (!touching.Contains((a, b)))
                        {
                            began.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            // Only the start of a contact is reported: no stay or exit calls follow, which Unity
            // sends.
            foreach (var (a, b) in began)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        // A collider is a box of the object's scale centred on its position.
        static bool Overlap(Transform a, Transform b)
        {
            // Rotation is ignored here; a Unity box collider turns with its object.
            Vector3 d = a.position - b.position, s = a.localScale + b.localScale;
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (Component c in self.go.components.ToArray())
            {
                if (!(c is MonoBehaviour))
                {
                    continue;
                }
                // Any two overlapping colliders get these calls, with or without a Rigidbody;
                // Unity needs one on at least one of the pair.
                if (self.isTrigger || other.isTrigger)
                {
                    Send(c, "OnTriggerEnter", other);
                }
                else
                {
                    Send(c, "OnCollisionEnter", new Collision { gameObject = other.go });
                }
            }
        }

        internal static void Remove(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            g.transform.parent = null;
            foreach (Transform child in g.transform.children.ToArray())
            {
                Remove(child.go);
            }
        }

        internal static void Clear()
        {
            foreach (GameObject g in scene.ToArray())
            {
                Remove(g);
            }
            routines.Clear();
            touching.Clear();
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Component part = original as Component;
            GameObject source = part == null ? original as GameObject : part.go;
            GameObject copy = Copy(source);
            copy.name = source.name + "(Clone)";
            // The copy is always active, even from an inactive original; in Unity the copy keeps
            // the original's state.
            copy.activeSelf = true;
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            return part == null ? copy as T : copy.components[source.components.IndexOf(part)] as T;
        }

        static GameObject Copy(GameObject source)
        {
            GameObject g = new GameObject(source.name);
            g.tag = source.tag;
            g.activeSelf = source.activeSelf;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            g.transform.position = source.transform.position;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    // A shallow copy: fields that point at the original's own objects still point
                    // there, where Unity points them at the copy's; the started flag comes along
                    // too, so a copy of a behaviour that has started gets no Start call.
                    Component k = (Component)c.MemberwiseClone();
                    k.go = g;
                    g.components.Add(k);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.go).transform.parent = g.transform;
            }
            return g;
        }

        /// <summary>The object goes, with its children, at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject can be passed; a component makes the cast throw, where Unity
            // removes just that component.
            GameObject g = (GameObject)obj;
            g.dueAt = Math.Min(g.dueAt, Time.time + t);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        internal float dueAt = float.PositiveInfinity;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(g => g.name == name && g.activeSelf);
        }

        public void SetActive(bool value)
        {
            // Only this object's flag changes: its children still update and collide here, while
            // in Unity they go inactive with it.
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        /// <summary>Throws once the object is destroyed, as the engine does.</summary>
        public GameObject gameObject
        {
            get
            {
                if (go.destroyed)
                {
                    throw new InvalidOperationException("The " + GetType().Name + " of " + go.name + " has been destroyed");
                }
                return go;
            }
        }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Positions are kept in the world; children move with their parent, and setting the parent keeps
    /// the child's world position and scale.
    /// </summary>
    public class Transform : Component
    {
        Vector3 at;
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return at; }
            set
            {
                Vector3 d = value - at;
                at = value;
                foreach (Transform child in children)
                {
                    child.position = child.position + d;
                }
            }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>Turns by Euler degrees about the object's own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            // No child turns or moves with this; in Unity, children turn about their parent.
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the first step at once; each `yield return` waits one frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>The stand-in for the speaker: Play writes a line naming the source's object.</summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound: " + name);
        }

        /// <summary>
        /// Does nothing here; Unity stops the sound.
        /// </summary>
        public void Stop()
        {
        }
    }

    /// <summary>Mass 1, no gravity; AddForce pushes over one 0.02 s step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * 0.02f;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        /// <summary>50 frames a second, scaled by timeScale.</summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    /// <summary>Kept in a file as key=value lines, so a record written in one run is read in the next.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "PlayerPrefs.txt");

        static List<string> Lines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        public static int GetInt(string key)
        {
            string line = Lines().Find(l => l.StartsWith(key + "="));
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
        }

        public static void SetInt(string key, int value)
        {
            List<string> lines = Lines();
            lines.RemoveAll(l => l.StartsWith(key + "="));
            lines.Add(key + "=" + value);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }
    }

    public static class Application
    {
        /// <summary>The host's loop stops once this is set.</summary>
        public static bool quitRequested;
        /// <summary>The builder of each scene, by name.</summary>
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>Removes every object in the scene and builds the named scene again.</summary>
        public static void LoadLevel(string name)
        {
            Engine.Clear();
            levels[name]();
        }
    }
}
