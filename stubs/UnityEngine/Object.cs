// Stand-in for the Unity engine (not Unity's code): the object model the game's scripts use.
// Objects, their components and the transform tree; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_bDestroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_bDestroyed;
            bool bNull = (object)b == null || b.m_bDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && m_bDestroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.s_destroyQueue.Add(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            foreach (Object clone in map.Values.ToList())
            {
                if (clone is Component component && !(component is Transform))
                {
                    Remap(component, map);
                }
            }
            foreach (var pair in map)
            {
                if (pair.Key is GameObject sourceObject)
                {
                    ((GameObject)pair.Value).m_bActiveSelf = sourceObject.m_bActiveSelf;
                }
            }
            Engine.Wake(copy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, m_bActiveSelf = false };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.m_components)
            {
                if (!(component is Transform))
                {
                    // MemberwiseClone copies every field as it stands, so Lists and other
                    // reference fields that are not Object arrays stay shared with the source.
                    // References held inside those fields still point into the source. Unity's
                    // Instantiate copies serialized collections and remaps the references in them.
                    Component clone = (Component)component.MemberwiseClone();
                    copy.m_components.Add(clone);
                    map[component] = clone;
                }
            }
            foreach (Transform child in source.transform.m_children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Points the copy's references into the prefab at the matching parts of the copy.
        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviour.m_bAwoken = behaviour.m_bStarted = false;
                behaviour.m_coroutines = new List<Coroutine>();
            }
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if ((object)copy[i] != null && map.TryGetValue(copy[i], out Object element))
                            {
                                copy[i] = element;
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>Components of active objects only, as the engine does.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject finds nothing. Unity returns
            // the active GameObjects for that type.
            return Engine.s_gameObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.m_components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool m_bActiveSelf = true;
        internal readonly List<Component> m_components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { m_gameObject = this };
            m_components.Add(transform);
            Engine.s_gameObjects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_bActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !m_bDestroyed && m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The old property that the scripts still read.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            m_bActiveSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                // Deactivating sends no OnDisable to the tree's behaviours, although Unity sends
                // it to each enabled one.
                Engine.StopCoroutines(this);
            }
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.m_gameObject = this;
            m_components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Wake(this);
            }
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // Every component with a matching method is called, Transform included, and a missing
            // receiver passes silently. Unity's SendMessage calls only MonoBehaviours and by
            // default logs an error when none has the method.
            foreach (Component component in m_components.ToList())
            {
                Engine.Send(component, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name is matched. Unity's GameObject.Find also accepts a
            // slash-separated path through the hierarchy.
            return Engine.s_gameObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    /// <summary>
    /// Positions only translate: a child's world position is its parent's plus its local one
    /// (no rotation, and scale does not reach the children).
    /// </summary>
    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position, as the engine does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            m_parent?.m_children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends no OnEnable or OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        /// <summary>Runs the body up to its first yield at once; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(routine);
            if (coroutine.Resume())
            {
                m_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            m_coroutines.Clear();
        }
    }

    public sealed class Coroutine
    {
        private readonly IEnumerator m_routine;
        private float m_fResumeAt;
        private int m_nResumeFrame;

        internal Coroutine(IEnumerator routine)
        {
            m_routine = routine;
        }

        internal bool IsDue
        {
            get { return Engine.frameCount >= m_nResumeFrame && Time.time >= m_fResumeAt; }
        }

        /// <summary>Steps the body to its next yield; false once it has ended.</summary>
        internal bool Resume()
        {
            try
            {
                if (!m_routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            m_nResumeFrame = Engine.frameCount + 1;
            // Any yield other than WaitForSeconds waits just one frame here. A yielded Coroutine
            // therefore does not wait for the nested one to finish, as it does in Unity.
            m_fResumeAt = m_routine.Current is WaitForSeconds wait ? Time.time + wait.m_fSeconds : 0f;
            return true;
        }
    }

    /// <summary>Counts scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }
}
