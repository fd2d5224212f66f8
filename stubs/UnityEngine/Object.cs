// A plain stand-in for the engine: objects, their components and behaviours. Only the members that
// the scripts call, and AddComponent, which the start needs to build scenes. Rotation is kept as
// it is given and ignored by Translate, up, right and the children's positions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Awake goes to the copy even when it is inactive, whereas Unity wakes an inactive
            // copy only once it is activated.
            copy.Wake();
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // Unity also sends OnDestroy before removal, which this stub never does.
            Player.Doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Player.Objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: unlike in Unity, no OnEnable or OnDisable is sent, and there
            // is no Awake on first activation.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // The new component gets no Awake here, where Unity would send it at once on an active
            // object.
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive objects are searched too, whereas Unity's default skips them.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            // Only exact names match, whereas Unity's Find also takes a Parent/Child path.
            return Player.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Player.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        // Calls a message on each behaviour of this object, as the engine does by name.
        internal void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Send(message, args);
            }
        }

        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>();
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            foreach (Component component in components)
            {
                copy.components.Add(component.CopyFor(copy));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }

        internal void Wake()
        {
            Send("Awake");
            foreach (Transform child in transform)
            {
                child.gameObject.Wake();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, Player.Clock + time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float due, float repeatRate)
        {
            for (; ; due += repeatRate)
            {
                while (Player.Clock < due)
                {
                    yield return null;
                }
                Send(methodName);
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(this, routine);
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, args);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
