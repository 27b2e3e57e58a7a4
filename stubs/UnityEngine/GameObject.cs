// Stand-in for the Unity engine's GameObject: components, active state, tag and layer, lookups by name and tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool persistent;
        [NonSerialized] internal bool isPrefab;
        [NonSerialized] internal bool activated;
        bool m_Active = true;
        Transform m_Transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, typeof(Transform)) { }

        /// <summary>With RectTransform among the components, the object's transform is a RectTransform (as for UI objects).</summary>
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.gameObject = this;
            components.Add(m_Transform);
            Engine.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool wasActive = activeInHierarchy;
            m_Active = value;
            if (wasActive && !activeInHierarchy) Engine.Deactivated(this);
            else if (!wasActive && activeInHierarchy) Engine.Activate(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Engine.Descendants(this, includeInactive))
            {
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Engine.Descendants(this, includeInactive).SelectMany(go => go.components.Where(c => c is T && !c.destroyed)).Cast<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy) return c;
            }
            return default;
        }

        /// <summary>The first active object with this name in the loaded scenes, or null.</summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null here; Unity throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }
}
