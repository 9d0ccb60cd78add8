// Plain stand-in for the Unity engine: the frame loop that the host drives, with scene loading,
// messages, one physics step a frame, nav agents and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static double time;
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static string[] scenes;
        internal static int pending = -1, active;
        static Action<int> build;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The host's call: forget everything and take its list of scenes and their builder.
        public static void Reset(string[] sceneNames, Action<int> builder)
        {
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            scenes = sceneNames;
            build = builder;
            pending = -1;
            active = 0;
            time = 0;
            Input.Clear();
            Cursor.lockState = CursorLockMode.None;
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            if (pending >= 0)
            {
                active = pending;
                pending = -1;
                Sweep(g => !g.kept);
                contacts.Clear();
                build(active);
            }
            // New behaviours get Awake only at the start of the next Frame, and every Awake runs
            // before any Start, whereas Unity calls Awake as soon as the object is created or
            // instantiated.
            foreach (MonoBehaviour b in Of<MonoBehaviour>().Where(b => !b.awake))
            {
                b.awake = true;
                Send(b, "Awake", null);
            }
            foreach (MonoBehaviour b in Of<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            Input.Next();
            // One FixedUpdate and one physics step run every frame, on the same fixed 0.02 seconds
            // as Update; Unity runs FixedUpdate zero or more times a frame on its own timestep.
            Call("FixedUpdate");
            Step();
            Call("Update");
            foreach (NavMeshAgent agent in Of<NavMeshAgent>())
            {
                Walk(agent);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            // Removed objects get no OnDisable or OnDestroy message here, unlike Unity, which
            // sends both.
            Sweep(g => Doomed(g.transform));
            doomed.Clear();
        }

        internal static T[] Of<T>()
        {
            return components.OfType<T>().ToArray();
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.layer = original.layer;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components)
            {
                copy.Attach(c.Copy());
            }
            return copy;
        }

        static void Sweep(Predicate<GameObject> gone)
        {
            foreach (GameObject g in objects.Where(g => gone(g)))
            {
                g.removed = true;
            }
            objects.RemoveAll(g => g.removed);
            components.RemoveAll(c => c.gameObject.removed);
        }

        static bool Doomed(Transform t)
        {
            return t != null && (doomed.Contains(t.gameObject) || Doomed(t.parent));
        }

        // Messages are the scripts' own methods, found by name.
        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue((type, name), out m))
            {
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        static void Send(MonoBehaviour b, string message, object arg)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m != null)
            {
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Of<MonoBehaviour>().Where(b => b.started))
            {
                Send(b, message, null);
            }
        }

        // Forces and impulses into velocity, velocity into position, bodies out of solid boxes that
        // have no body, then contact messages.
        static void Step()
        {
            float dt = Time.deltaTime;
            Collider[] all = Of<Collider>();
            foreach (Rigidbody body in Of<Rigidbody>())
            {
                body.velocity += body.force * (dt / body.mass) + body.impulse / body.mass;
                body.force = body.impulse = new Vector3();
                body.position += body.velocity * dt;
                foreach (Collider mine in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    foreach (Collider wall in all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null))
                    {
                        Vector3 depth = Depth(mine, wall);
                        int axis = depth.x < depth.y ? (depth.x < depth.z ? 0 : 2) : (depth.y < depth.z ? 1 : 2);
                        if (depth[axis] <= 0)
                        {
                            continue;
                        }
                        Vector3 move = new Vector3(), v = body.velocity;
                        move[axis] = mine.min[axis] + mine.max[axis] < wall.min[axis] + wall.max[axis] ? -depth[axis] : depth[axis];
                        v[axis] = 0;
                        body.position += move;
                        body.velocity = v;
                    }
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Vector3 d = Depth(a, b);
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || Math.Min(d.x, Math.Min(d.y, d.z)) < -0.001f)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        Touch(a, b, "Enter");
                    }
                    Touch(a, b, "Stay");
                }
            }
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p) && !p.Item1.gameObject.removed && !p.Item2.gameObject.removed))
            {
                Touch(a, b, "Exit");
            }
            contacts = now;
        }

        // How deep two boxes overlap along each axis; touching boxes give 0.
        static Vector3 Depth(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max, d = new Vector3();
            for (int i = 0; i < 3; i++)
            {
                d[i] = Math.Min(aMax[i] - bMin[i], bMax[i] - aMin[i]);
            }
            return d;
        }

        static void Touch(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            foreach ((GameObject to, Collider other) in new[] { (a.gameObject, b), (b.gameObject, a) })
            {
                object arg = trigger ? other : new Collision { gameObject = other.gameObject };
                foreach (MonoBehaviour m in to.components.OfType<MonoBehaviour>().ToArray())
                {
                    Send(m, message, arg);
                }
            }
        }

        // Over the ground toward the destination at speed, turned to face the way it goes.
        static void Walk(NavMeshAgent agent)
        {
            // This stub moves the agent in a straight line at constant speed and turns it at once,
            // with no path or obstacles; Unity's agent follows a path over the baked nav mesh and
            // accelerates and turns at set rates.
            if (agent.destination == null)
            {
                return;
            }
            Transform t = agent.transform;
            Vector3 to = agent.destination.Value - t.position;
            to.y = 0;
            float distance = to.magnitude;
            if (distance < 1e-4f)
            {
                return;
            }
            t.position += to / distance * Math.Min(agent.speed * Time.deltaTime, distance);
            t.rotation = Quaternion.Euler(new Vector3(0, (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI), 0));
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.done = !c.routine.MoveNext();
            c.wait = c.done ? null : c.routine.Current;
            if (c.wait is WaitForSeconds w)
            {
                c.until = time + w.seconds;
            }
        }

        // WaitForSeconds counts game time; a yielded Coroutine is waited for until it ends.
        static void Resume(Coroutine c)
        {
            if (c.owner.gameObject.removed)
            {
                c.done = true;
            }
            if (c.done || (c.wait is WaitForSeconds && time < c.until - 1e-6) || (c.wait is Coroutine inner && !inner.done))
            {
                return;
            }
            Advance(c);
        }
    }
}
