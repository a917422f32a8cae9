// Stand-in for the Unity engine: its objects, components and behaviours, with Unity's names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, HideInHierarchy }

    public class Object
    {
        /// <summary>
        /// Copies the GameObject and each of its components with their fields into the scene, at the
        /// position and rotation asked for and with the original's scale.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.destroyed.Add(gameObject);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.scene.SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public HideFlags hideFlags;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        // A new GameObject is in the scene; see Engine.Prefab for one that is not.
        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles => rotation.eulerAngles;

        // Turns by the given degrees about each axis.
        public void Rotate(float x, float y, float z)
        {
            rotation.eulerAngles = new Vector3(Wrap(eulerAngles.x + x), Wrap(eulerAngles.y + y), Wrap(eulerAngles.z + z));
        }

        // Angles read back in [0, 360), as Unity gives them.
        private static float Wrap(float degrees)
        {
            return ((degrees % 360) + 360) % 360;
        }
    }
}
