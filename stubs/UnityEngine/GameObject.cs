// Stand-in for Unity's UnityEngine.GameObject: a named, tagged object holding a Transform and
// components, with its own active flag and the activation callbacks of its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        readonly Transform m_Transform;

        /// <summary>
        /// Any string can be set as the tag in this stub. Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        // Set in the scene; Physics.Raycast tests it against its mask.
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.s_GameObjects.Add(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
            }
        }

        // Unity 4: reads as activeInHierarchy, sets like SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            Transform top = m_Transform;
            Engine.ChangeActivation(top, () => m_ActiveSelf = value);
        }

        // Unity 4: sets the flag on this object and on every descendant.
        public void SetActiveRecursively(bool state)
        {
            Engine.ChangeActivation(m_Transform, () => SetSelfRecursively(m_Transform, state));
        }

        static void SetSelfRecursively(Transform t, bool state)
        {
            t.gameObject.m_ActiveSelf = state;
            foreach (Transform c in t.m_Children)
                SetSelfRecursively(c, state);
        }

        public T AddComponent<T>() where T : Component
        {
            Component c = CreateComponent(typeof(T));
            if (activeInHierarchy && c is MonoBehaviour mb)
                Engine.Activate(mb);
            return (T)c;
        }

        // Creates the component without waking it.
        internal Component CreateComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
                Engine.s_Behaviours.Add(mb);
            return c;
        }

        // Wakes every script of the hierarchy that is active (after Instantiate).
        internal void AwakeTree()
        {
            if (activeInHierarchy)
                Engine.ActivateTree(m_Transform);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(m_Transform);
        }

        static T GetComponentInChildren<T>(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return default(T);
            T found = t.gameObject.GetComponent<T>();
            if (found != null) return found;
            foreach (Transform c in t.m_Children)
            {
                found = GetComponentInChildren<T>(c);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.m_Components)
                if (c is T x) list.Add(x);
            foreach (Transform child in t.m_Children)
                Collect(child, includeInactive, list);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.s_GameObjects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
