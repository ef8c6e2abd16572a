// Stand-in for the Unity engine's object model (UnityEngine): objects, components, scripts and
// transforms, with the members the game calls. The frame loop that brings them to life is Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Host.destroyed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
        }

        /// <summary>Host side: the components of type T on the live objects.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            // Objects are not filtered by activeInHierarchy here, so components on inactive
            // objects are returned too, unlike Unity, which leaves inactive objects out.
            return Host.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal bool dead;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            Attach(new Transform());
            transform.SetParent(parent);
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes, whereas Unity also sends OnEnable or OnDisable to the
            // object's scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = Attach((Component)Activator.CreateInstance(componentType));
            Host.Added(component);
            return component;
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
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

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                Host.Call(component, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: Host calls its Awake, Start, FixedUpdate, Update and OnTriggerEnter2D by name.
    /// Invoke and coroutines run on the scaled clock, also while the script is disabled.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.Schedule(this, time, () => Host.Call(this, methodName));
        }

        public void StartCoroutine(string methodName)
        {
            Host.Resume(this, (IEnumerator)Host.Call(this, methodName));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        private float yAngle;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>-1 once the y turns of this transform and its parents face it the other way.</summary>
        internal float sign => (parent == null ? 1f : parent.sign) * (Math.Cos(yAngle * Math.PI / 180.0) < 0 ? -1f : 1f);

        public Vector3 right => new Vector3(sign, 0f, 0f);

        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                // Parent scale and every turn except the y flip are ignored here, unlike Unity,
                // which applies the parent's full scale and rotation.
                return parent.position + new Vector3(localPosition.x * parent.sign, localPosition.y, localPosition.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position;
                localPosition = new Vector3(offset.x * parent.sign, offset.y, offset.z);
            }
        }

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            // Unity's SetParent keeps the world position by default, but here localPosition is
            // kept, so the world position moves with the new parent.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The x and z turns are ignored, unlike Unity, which rotates on all three axes.
            this.yAngle += yAngle;
        }
    }
}
