// Stand-in for the Unity engine: the host's frame loop, which Unity runs, with Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's part. Each frame: input, Start, physics, Update, coroutines and Invokes,
    /// LateUpdate, then the coroutines that wait for the end of the frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float at;
            public int frame;
            public bool endOfFrame;
        }

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        const float Epsilon = 1e-4f;

        /// <summary>Holds a key down, as a keyboard would, until it is released.</summary>
        public static void Press(KeyCode key) { keys.Add(key); }

        public static void Release(KeyCode key) { keys.Remove(key); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>Leaves an empty scene at time 0 with no key held.</summary>
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            keys.Clear();
            frameKeys.Clear();
            Physics.touching.Clear();
            frame = 0;
        }

        public static void Frame()
        {
            frame++;
            down.Clear();
            down.UnionWith(keys.Except(frameKeys));
            up.Clear();
            up.UnionWith(frameKeys.Except(keys));
            frameKeys.Clear();
            frameKeys.UnionWith(keys);
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                if (Running(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            Physics.Step();
            List<Component> live = Live<Component>();
            Each(live, "Update");
            Resume(false);
            foreach (Pending pending in invokes.Where(p => p.at <= Time.time + Epsilon).ToList())
            {
                if (invokes.Contains(pending))
                {
                    if (pending.repeat > 0f)
                    {
                        pending.at += pending.repeat;
                    }
                    else
                    {
                        invokes.Remove(pending);
                    }
                    Call(pending.owner, pending.method);
                }
            }
            Each(live, "LateUpdate");
            Resume(true);
        }

        static void Each(List<Component> live, string message)
        {
            foreach (Component component in live)
            {
                if (Running(component) && (!(component is MonoBehaviour script) || script.started))
                {
                    Call(component, message);
                }
            }
        }

        static bool Running(Component component)
        {
            return !component.dead && component.gameObject.activeInHierarchy && (!(component is Behaviour behaviour) || behaviour.enabled);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.Where(r => r.endOfFrame == endOfFrame && (endOfFrame || (r.frame < frame && r.at <= Time.time + Epsilon))).ToList())
            {
                if (routines.Contains(routine) && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
        }

        static bool Step(Routine routine)
        {
            if (!routine.routine.MoveNext())
            {
                return false;
            }
            object yielded = routine.routine.Current;
            WaitForSeconds wait = yielded as WaitForSeconds;
            routine.frame = frame;
            routine.endOfFrame = yielded is WaitForEndOfFrame;
            routine.at = Time.time + (wait == null ? 0f : wait.seconds);
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine started = new Routine { owner = owner, routine = routine };
            if (Step(started) && !owner.dead)
            {
                routines.Add(started);
            }
        }

        /// <summary>Ends the coroutines and Invokes of a script that is destroyed or no longer active.</summary>
        internal static void Stop(Component component)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, component));
            invokes.RemoveAll(p => ReferenceEquals(p.owner, component));
        }

        /// <summary>Awake the first time a script's object is active, then OnEnable.</summary>
        internal static void Wake(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script == null)
            {
                return;
            }
            if (!script.awake)
            {
                script.awake = true;
                Call(script, "Awake");
            }
            if (Running(script))
            {
                Call(script, "OnEnable");
            }
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        /// <summary>Calls the method by name on every script of the object; false when none has it.</summary>
        internal static bool Message(GameObject target, string methodName, object argument = null)
        {
            bool found = false;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (!script.dead && Find(script.GetType(), methodName) != null)
                {
                    found = true;
                    Call(script, methodName, argument);
                }
            }
            return found;
        }

        internal static object Call(object target, string methodName, object argument = null)
        {
            MethodInfo method = Find(target.GetType(), methodName);
            if (method == null)
            {
                return null;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            // A script's exception leaves Frame unwrapped and ends the host's loop, unlike Unity,
            // which logs it and goes on with the other scripts.
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static MethodInfo Find(Type type, string methodName)
        {
            MethodInfo method;
            if (!methods.TryGetValue((type, methodName), out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
                }
                methods[(type, methodName)] = method;
            }
            return method;
        }

        /// <summary>As Unity's serializer does, a new component's public array fields start empty, not null.</summary>
        internal static void Serialize(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.FieldType.IsArray && field.GetValue(component) == null)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
        }

        /// <summary>Copies a component's fields into its copy; references into the copied hierarchy are pointed at the copy.</summary>
        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object twin;
            if (value is Object original && map.TryGetValue(original, out twin))
            {
                return twin;
            }
            if (value is Object[] array)
            {
                Object[] copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy[i] = (Object)Remap(array[i], map);
                }
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts a fixed 0.02 s in this stub, unlike Unity, where deltaTime follows the
        /// measured frame time, so Run(1f) is exactly 50 frames.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        /// <summary>
        /// Time is the frame count since Reset times 0.02, not a clock as in Unity; after 50 frames
        /// it reads 1.
        /// </summary>
        public static float time { get { return Engine.frame * deltaTime; } }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.frameKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.up.Contains(key); }
    }

    /// <summary>
    /// Only seven keys exist here, numbered from 0, unlike Unity's KeyCode, which covers the whole
    /// keyboard, mouse and joysticks and gives Space the value 32; Program reports any other key
    /// name as unknown.
    /// </summary>
    public enum KeyCode
    {
        Space,
        A,
        D,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }
}
