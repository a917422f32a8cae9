// Stand-in for the Unity engine: the host's part, which Unity does itself and which has no Unity
// name. It holds the scene and runs its frames as Unity does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        /// <summary>
        /// Runs one frame with the given keys held: Start on each behaviour new to the scene, then
        /// the physics, then Update on each. Objects instantiated during the frame run from the next
        /// one; objects destroyed during it leave at its end.
        /// </summary>
        public static void RunFrame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            heldKeys.Clear();
            heldKeys.UnionWith(keys);

            var objects = scene.ToList();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics2D.Step(objects, deltaTime);
            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }

            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
        }

        // A GameObject kept out of the scene, as a prefab is: Find does not see it and frames do
        // not run it.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        // Empties the scene.
        public static void Clear()
        {
            scene.Clear();
            destroyed.Clear();
        }

        // Unity calls its messages by name, whether or not they are public.
        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, args);
        }
    }
}
