// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled;
// for scripts the change calls OnEnable/OnDisable while the object is active.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    if (value) Engine.Activate(mb);
                    else Engine.Deactivate(mb, false);
                }
            }
        }
    }
}
