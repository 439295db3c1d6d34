// Stand-in for Unity's UnityEngine.Object: the base of every engine object, with its name,
// the "destroyed object equals null" rule, Destroy/DestroyImmediate/DontDestroyOnLoad and
// Instantiate (which clones a GameObject hierarchy with its components).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Unity compares a destroyed object equal to null.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // Destroyed at the end of the current frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        // There are no scene loads, so every object already lives on.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // Clones the GameObject (or the object of the component) given, with its children and
        // components; gives the copy of what was given.
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            Clone(go, map);
            return map[original];
        }

        // Builds the copy of the hierarchy first, then copies the components' fields (references
        // into the original hierarchy point at their copies), then wakes the copy if it is active.
        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            List<Component[]> pairs = new List<Component[]>();
            GameObject root = CloneTree(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (Component[] p in pairs)
                CopyFields(p[0], p[1], map);
            root.AwakeTree();
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (parent != null) dt.AttachTo(parent);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy = dst.CreateComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
                pairs.Add(new Component[] { c, copy });
            }
            foreach (Transform child in st.m_Children)
                CloneTree(child.gameObject, dt, map, pairs);
            return dst;
        }

        // Copies the serialized fields: public or [SerializeField] ones of scripts; every field of
        // the engine's own components (Camera, Renderer, ...) but not its bookkeeping.
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool builtIn = t.Namespace == "UnityEngine";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!builtIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(src);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped))
                        v = mapped;
                    f.SetValue(dst, v);
                }
            }
        }
    }
}
