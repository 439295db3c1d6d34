// Stand-in for Unity's UnityEngine.Bounds: an axis-aligned box given by centre and extents.
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 min
        {
            get { return m_Center - m_Extents; }
        }

        public Vector3 max
        {
            get { return m_Center + m_Extents; }
        }

        // Grows the box to hold point.
        public void Encapsulate(Vector3 point)
        {
            Vector3 newMin = Vector3.Min(min, point);
            Vector3 newMax = Vector3.Max(max, point);
            m_Extents = (newMax - newMin) * 0.5f;
            m_Center = newMin + m_Extents;
        }

        public override string ToString()
        {
            return "Center: " + m_Center + ", Extents: " + m_Extents;
        }
    }
}
