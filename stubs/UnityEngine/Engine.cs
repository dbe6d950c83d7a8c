// Stand-in for the Unity engine that lets the Landenix scripts run here; it is not Unity.
// It keeps one scene of GameObjects and runs it frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;

        internal virtual bool Dead => dead;

        static bool Alive(Object o) => o is not null && !o.Dead;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Unlike Unity, destroying a component here only sets a flag that Dead ignores, so the
        /// component stays attached and counts as alive.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        /// <summary>
        /// Unlike Unity, which copies the active state and points the copy's internal references at
        /// the copy, this clones each component shallowly. Their reference fields keep pointing
        /// where the original's did, and the copy starts active even when the original is inactive.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject from = original.gameObject, copy = new GameObject(from.name) { tag = from.tag };
            copy.components = from.components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Dead => gameObject.dead;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName) => Engine.Run((IEnumerator)Engine.Find(this, methodName).Invoke(this, null));
    }

    public static class Engine
    {
        internal static List<GameObject> scene = new();
        internal static List<Object> doomed = new();
        internal static long ms;
        static HashSet<MonoBehaviour> started = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static List<IEnumerator> routines = new();

        public static void Step()
        {
            Each("Start");
            Each("FixedUpdate");
            var now = new HashSet<(Collider2D, Collider2D)>();
            var boxes = Boxes();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j].transform.position, boxes[j].size))
                        now.Add((boxes[i], boxes[j]));
            var enter = now.Except(touching).ToList();
            var exit = touching.Except(now).ToList();
            touching = now;
            Pairs(exit, "OnTriggerExit2D");
            Pairs(enter, "OnTriggerEnter2D");
            Each("Update");
            foreach (var r in routines.ToList())
                if (!(r.Current is WaitForSeconds w && ms < w.until) && !r.MoveNext())
                    routines.Remove(r);
            foreach (var o in doomed)
            {
                o.dead = true;
                scene.Remove(o as GameObject);
            }
            doomed.Clear();
            ms += 20;
        }

        public static void Clear()
        {
            scene.ForEach(g => g.dead = true);
            scene.Clear();
            doomed.Clear();
            started.Clear();
            touching.Clear();
            routines.Clear();
        }

        internal static List<Collider2D> Boxes() => scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();

        internal static bool Overlap(Collider2D c, Vector2 p, float size)
        {
            Vector2 d = (Vector2)c.transform.position - p;
            float r = (c.size + size) / 2;
            return System.Math.Abs(d.x) < r && System.Math.Abs(d.y) < r;
        }

        internal static MethodInfo Find(object o, string name) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine);
        }

        static void Pairs(List<(Collider2D, Collider2D)> pairs, string message)
        {
            foreach (var (a, b) in pairs)
            {
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
        }

        static void Each(string message)
        {
            foreach (var g in scene.ToList())
                Send(g, message);
        }

        static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var c in g.components.ToList())
                if (g.activeSelf && !g.dead && c is MonoBehaviour b && (message != "Start" || started.Add(b)))
                    Find(b, message)?.Invoke(b, args);
        }
    }
}
