// Stand-in for the Unity engine (not Unity): the host's side of it. The host registers scenes, loads assets and runs frames;
// this class builds and unloads scenes, calls the scripts' Awake, Start, Update and OnTriggerEnter2D, and copies objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances Time.time by this fixed step, unlike Unity, where it follows the
        /// real frame time.
        /// </summary>
        public const float Step = 0.02f;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool sceneOpen;
        static bool building;

        // Forgets every scene, object and key, and sets the time back to 0. Objects made before the first scene is
        // opened are assets (prefabs): outside any scene, never found, woken or updated.
        public static void Reset()
        {
            scenes.Clear();
            Unload();
            sceneOpen = false;
            Time.time = 0f;
            Input.keysDown.Clear();
            SceneManager.activeScene = null;
            SceneManager.pendingScene = null;
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // An asset whose fields are set is loaded: OnAfterDeserialize, then Awake.
        public static void LoadAsset(ScriptableObject asset)
        {
            (asset as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            Call(asset, "Awake");
        }

        public static void OpenScene(string name)
        {
            SceneManager.LoadScene(name);
            LoadPendingScene();
        }

        // One frame with these keys down: Start where it is due, Update, then the triggers, then a scene load if one was asked for.
        public static void Frame(params string[] keys)
        {
            Input.keysDown.UnionWith(keys);
            Time.time += Step;
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.gameObject.activeInHierarchy && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            }
            Triggers();
            Input.keysDown.Clear();
            LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            if (SceneManager.pendingScene == null) return;
            Unload();
            SceneManager.activeScene = SceneManager.pendingScene;
            SceneManager.pendingScene = null;
            sceneOpen = building = true;
            scenes[SceneManager.activeScene]();
            building = false;
            Wake();
        }

        static void Unload()
        {
            foreach (GameObject gameObject in objects) gameObject.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            touching.Clear();
        }

        internal static bool AddToScene(GameObject gameObject)
        {
            if (sceneOpen) objects.Add(gameObject);
            return sceneOpen;
        }

        internal static GameObject Find(string name)
        {
            return objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        // Awake for each behaviour of the loaded scene that is active for the first time.
        internal static void Wake()
        {
            if (building) return;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        // The whole hierarchy, each component a new instance with the original's public and [SerializeField] fields.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                Component fresh = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            // Values are copied as they stand, so references into the original's
                            // hierarchy still point there. Unity's Instantiate redirects them to
                            // the copy.
                            field.SetValue(fresh, field.GetValue(component));
                        }
                    }
                }
                copy.Attach(fresh);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        // Each pair of active boxes that begins to overlap: OnTriggerEnter2D to both objects' behaviours.
        static void Triggers()
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (GameObject gameObject in objects)
            {
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                if (box != null && gameObject.activeInHierarchy) boxes.Add(box);
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two overlapping active boxes trigger here. Unity also needs a
                    // Rigidbody2D and a trigger collider among them.
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    now.Add((boxes[i], boxes[j]));
                    if (touching.Contains((boxes[i], boxes[j]))) continue;
                    Send(boxes[i].gameObject, boxes[j]);
                    Send(boxes[j].gameObject, boxes[i]);
                }
            }
            touching = now;
        }

        static void Send(GameObject gameObject, Collider2D other)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour) Call(component, "OnTriggerEnter2D", other);
            }
        }

        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, Members)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
