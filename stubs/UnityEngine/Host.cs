// The stand-in engine's own player loop (not a Unity name): plays frames, sends messages, clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Plays frames: Start for new behaviours, the physics step with FixedUpdate, Update, LateUpdate.</summary>
        public static void Frame(int count = 1)
        {
            // Each frame runs FixedUpdate and one Physics.Step exactly once, unlike Unity, which
            // runs the fixed step zero or more times per frame to keep pace with its fixed
            // timestep.
            for (int i = 0; i < count; i++)
            {
                Time.frameCount++;
                // deltaTime is the fixed Time.step scaled by timeScale, unlike Unity, where it is
                // the measured length of the last frame.
                Time.deltaTime = Time.step * Time.timeScale;
                Time.unscaledTime += Time.step;
                foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => b.awake && !b.started))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                foreach (Rigidbody body in Components<Rigidbody>())
                {
                    body.force = body.torque = Vector3.zero;
                }
                Broadcast("FixedUpdate");
                Physics.Step();
                Broadcast("Update");
                Broadcast("LateUpdate");
                Input.released = KeyCode.None;
            }
        }

        /// <summary>The key reads as released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { Input.released = key; }

        public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        /// <summary>Keeps an object out of play, as a prefab asset, for Instantiate to copy.</summary>
        public static void Prefab(GameObject gameObject) { gameObject.prefab = true; }

        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
            Physics.Clear();
            Time.timeScale = 1;
            Input.released = KeyCode.None;
        }

        internal static T[] Components<T>() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray(); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                if (behaviour.started && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message, args);
                }
            }
        }

        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            if (gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    Call(behaviour, message, args);
                }
            }
        }

        /// <summary>Finds the message by name at any visibility, base classes included.</summary>
        internal static void Call(Component component, string message, params object[] args)
        {
            MethodInfo method;
            if (!messages.TryGetValue((component.GetType(), message), out method))
            {
                for (Type type = component.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                messages[(component.GetType(), message)] = method;
            }
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
