// Stand-in for Unity's UnityEngine.RaycastHit: what a physics cast reports about a hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 m_Point;

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }
    }
}
