// Stands in for the Unity engine: its objects and the components that the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The prefabs here are plain objects, so a clone takes only their name and place.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = original.transform.position;
            clone.transform.localScale = original.transform.localScale;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject is removed: a component passed here stays, while Unity would
            // destroy that component.
            if (obj is GameObject gameObject)
            {
                Engine.dying.Add((gameObject, Engine.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also call OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        // Awake, Start and Update are found by name, as Unity finds them.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class AudioClip : Object
    {
    }

    // Plays on the console in place of a speaker.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("♪ " + clip.name);
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// Parameters are only stored and nothing plays, unlike Unity's Animator, where they drive
        /// the animation states.
        /// </summary>
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out object value) && (bool)value;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
