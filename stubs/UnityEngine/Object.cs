// Stand-in for the Unity engine (not Unity): objects, components and the hierarchy, as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Engine.Copy(original, parent);
            Engine.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string can be set as a tag in this stub, whereas Unity throws when a tag is not
        /// defined in the project's tag manager.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            this.activeSelf = true;
            this.transform = AddComponent<Transform>();
            this.inScene = Engine.AddToScene(this);
        }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake();
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component component in components)
            {
                if (component is T match) found.Add(match);
            }
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public enum Space { World, Self }

    // Position only: no rotation or scale, so a translation in any space adds to the position.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value + parentTransform.position * -1f; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// This stub matches only a direct child with exactly this name, whereas Unity's
        /// Transform.Find also accepts a slash-separated path such as "Canvas/TalkText" to reach
        /// deeper descendants.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            localPosition = localPosition + translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    public class ScriptableObject : Object
    {
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
