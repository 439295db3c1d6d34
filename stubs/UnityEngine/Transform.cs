// Stand-in for Unity's UnityEngine.Transform: position, rotation and scale of a GameObject,
// local to its parent; the world values compose through the parent chain
// (world point = parent world of (localRotation * (localScale * p) + localPosition)).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // Setting the parent keeps the world position, rotation and scale, as in Unity.
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// This is internal here, while Unity's SetParent(Transform, bool) is public.
        /// </summary>
        internal void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            Engine.ChangeActivation(this, () =>
            {
                if (m_Parent != null) m_Parent.m_Children.Remove(this);
                m_Parent = parent;
                if (parent != null) parent.m_Children.Add(this);
                if (!worldPositionStays) return;
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            });
        }

        // Links under a parent without keeping the world values (used when cloning).
        internal void AttachTo(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }

        /// <summary>
        /// This is internal here, while Unity's lossyScale is public. It is the componentwise
        /// product of the local scales up the parent chain, ignoring rotations. Unity's lossyScale
        /// is read from the full world matrix, so the two can differ once a rotated transform sits
        /// under a non-uniformly scaled parent. SetParent rebuilds the local scale from this value,
        /// so it can differ from Unity's there too.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                if (m_Parent == null) return s;
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 s = m_LocalScale;
            Vector3 p = m_LocalRotation * new Vector3(position.x * s.x, position.y * s.y, position.z * s.z) + m_LocalPosition;
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            Vector3 s = m_LocalScale;
            return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
        }

        // The map from world space to this transform's space, as a matrix.
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 o = InverseTransformPoint(Vector3.zero);
                Vector3 ex = InverseTransformPoint(Vector3.right) - o;
                Vector3 ey = InverseTransformPoint(Vector3.up) - o;
                Vector3 ez = InverseTransformPoint(Vector3.forward) - o;
                Matrix4x4 m = new Matrix4x4();
                m.m00 = ex.x; m.m01 = ey.x; m.m02 = ez.x; m.m03 = o.x;
                m.m10 = ex.y; m.m11 = ey.y; m.m12 = ez.y; m.m13 = o.y;
                m.m20 = ex.z; m.m21 = ey.z; m.m22 = ez.z; m.m23 = o.z;
                m.m33 = 1f;
                return m;
            }
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // Turns the transform about the world axis through the world point by angle degrees.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // Unity 4: turns about an axis given in local space, angle in radians.
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
        }

        // Turns the forward axis to the world point, keeping the world up as near up as it can.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = (worldPosition - position).normalized;
            if (f.sqrMagnitude == 0f) return;
            Vector3 r = Vector3.Cross(Vector3.up, f);
            if (r.sqrMagnitude < 1e-12f) r = Vector3.Cross(rotation * Vector3.up, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            rotation = FromBasis(r, u, f);
        }

        // Rotation whose columns are the given right, up and forward axes.
        static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = Mathf.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }
    }
}
