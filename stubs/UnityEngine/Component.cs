// Stand-in for Unity's UnityEngine.Component: a part attached to a GameObject, reaching its
// object, its Transform and its sibling components.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            // In this stub, a destroyed component still reaches its object's Transform. Unity
            // throws a MissingReferenceException for it.
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        // Unity 4 shorthand for GetComponent<Camera>().
        public Camera camera
        {
            get { return m_GameObject.GetComponent<Camera>(); }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
