// Stand-in for the Unity engine: objects, components, transforms and the scripts' life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool dead { get { return destroyed; } }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>Copies the object's whole hierarchy, active, at the pose given. References inside the copy point into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.Clone(null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    Engine.CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is always activated here, whereas Unity gives the clone the original's
            // active state, so an inactive original gives an inactive clone.
            copy.SetActive(true);
            return map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            // The object is torn down at once, whereas Unity waits until the end of the current
            // frame, so code later in that frame still sees it there. Unity logs an error when
            // asked to destroy a Transform; this stub ignores that case without a message.
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (GameObject part in gameObject.Tree().ToList())
                {
                    part.destroyed = true;
                    Engine.objects.Remove(part);
                    part.components.ForEach(Engine.Stop);
                }
                gameObject.transform.parent = null;
            }
            else if (!(obj is Transform))
            {
                Component component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                Engine.Stop(component);
            }
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Live<T>().FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type) { return Engine.Live<Object>().Where(type.IsInstanceOfType).ToArray(); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            // Any object is marked, child or not; Unity only keeps root objects and warns for
            // others.
            gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        /// <summary>A new object is active, as in Unity; a scene builds it inactive, adds its parts, then activates it.</summary>
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            Refresh(was);
        }

        /// <summary>Wakes the scripts of a hierarchy that has just become active, or stops those of one that has just gone inactive.</summary>
        internal void Refresh(bool was)
        {
            if (!was && activeInHierarchy)
            {
                foreach (GameObject part in Tree().Where(g => g.activeInHierarchy).ToList())
                {
                    part.components.ToList().ForEach(Engine.Wake);
                }
            }
            else if (was && !activeInHierarchy)
            {
                foreach (GameObject part in Tree().ToList())
                {
                    part.components.ForEach(Engine.Stop);
                }
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.tag = tag;
            copy.activeSelf = parent != null && activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component twin = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(twin);
                map[component] = twin;
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Clone(copy.transform, map);
            }
            return copy;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Engine.Serialize(component);
            Attach(component);
            if (activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// An unknown tag simply gives false here; Unity logs an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>Calls the method by name on every script of this object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Message(this, methodName) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here; Unity throws for a tag that is not
            // defined.
            return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool dead { get { return destroyed || gameObject.destroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        /// <summary>Runs the routine at once up to its first yield, then on from there each frame.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }

        public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.routine == routine); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is ignored both here and in the setter, unlike Unity, where a parent's
            // scale also scales the child's offset.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Keeps the world pose when the parent changes.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                // Only world position and rotation are restored; localScale stays as it was,
                // whereas Unity also keeps the world scale.
                position = worldPosition;
                rotation = worldRotation;
                gameObject.Refresh(was);
            }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToList())
            {
                child.parent = null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }
}
