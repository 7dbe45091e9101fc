// Stand-in for the Unity engine (not Unity's code): the frame loop that the engine runs and
// that the example host and the tests drive. Step runs one frame of 1/60 s; Reset tears the
// whole world down; SendApplicationPause is the system pausing or resuming the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1f / 60f;

        internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>
        /// One frame: Start for new behaviours, bodies moved by their velocity, Update, coroutines,
        /// LateUpdate, then the destroys of the frame.
        /// </summary>
        public static void Step()
        {
            frameCount++;
            Time.unscaledDeltaTime = FrameSeconds;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Component> live = Live();
            List<MonoBehaviour> behaviours = live.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.m_bStarted).ToList())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.m_bStarted = true;
                    Send(behaviour, "Start");
                }
            }
            // Bodies move once per frame by velocity times the scaled frame time, and no
            // FixedUpdate is sent. Unity moves bodies in fixed steps of Time.fixedDeltaTime and
            // calls FixedUpdate on each of those steps.
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Call(behaviours, "Update");
            foreach (MonoBehaviour behaviour in behaviours)
            {
                foreach (Coroutine coroutine in behaviour.m_coroutines.ToList())
                {
                    if (behaviour.m_coroutines.Contains(coroutine) && behaviour.gameObject.activeInHierarchy && coroutine.IsDue && !coroutine.Resume())
                    {
                        behaviour.m_coroutines.Remove(coroutine);
                    }
                }
            }
            Call(behaviours, "LateUpdate");

            foreach (Object obj in s_destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            s_destroyQueue.Clear();
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_gameObjects.ToList())
            {
                DestroyNow(go);
            }
            s_gameObjects.Clear();
            s_destroyQueue.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            Resources.s_assets.Clear();
        }

        public static void SendApplicationPause(bool pauseStatus)
        {
            foreach (MonoBehaviour behaviour in Live().OfType<MonoBehaviour>())
            {
                Send(behaviour, "OnApplicationPause", pauseStatus);
            }
        }

        /// <summary>The components of the active objects.</summary>
        private static List<Component> Live()
        {
            return s_gameObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.m_components).ToList();
        }

        private static void Call(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_bStarted && !behaviour.m_bDestroyed && behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>Awake for each behaviour of the object's tree that has become active.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.m_bAwoken)
                {
                    behaviour.m_bAwoken = true;
                    // Only Awake is sent. Unity follows Awake with OnEnable for an enabled
                    // behaviour, and nothing here sends OnEnable.
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in go.transform.m_children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.m_components.OfType<MonoBehaviour>())
            {
                behaviour.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.m_children)
            {
                StopCoroutines(child.gameObject);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                StopCoroutines(go);
                go.transform.parent?.m_children.Remove(go.transform);
                // The destroyed behaviours get no OnDisable or OnDestroy here. Unity sends both to
                // behaviours that have been active.
                go.m_components.ForEach(c => c.m_bDestroyed = true);
                s_gameObjects.Remove(go);
            }
            else if (obj is Component component)
            {
                (component as MonoBehaviour)?.StopAllCoroutines();
                component.gameObject.m_components.Remove(component);
            }
            obj.m_bDestroyed = true;
        }

        /// <summary>Calls the named message on the component, as the engine does, logging what it throws.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!s_methods.TryGetValue((target.GetType(), message), out MethodInfo method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                s_methods[(target.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
