// Stand-in for Unity's UnityEngine.Quaternion: a rotation, with Unity's Euler order (z, then x, then y) in degrees.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public void Set(float newX, float newY, float newZ, float newW)
        {
            x = newX;
            y = newY;
            z = newZ;
            w = newW;
        }

        // Rotation of angle degrees about axis; a zero axis gives identity.
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            if (axis.sqrMagnitude < Vector3.kEpsilon * Vector3.kEpsilon)
                return identity;
            axis.Normalize();
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        // Rotates z degrees about z, then x degrees about x, then y degrees about y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        // The angles Euler takes back to this rotation, each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries of R = Ry * Rx * Rz, in double for the near-90 x case.
                double qx = x, qy = y, qz = z, qw = w;
                double m12 = 2.0 * (qy * qz - qw * qx);
                double ex, ey, ez;
                if (m12 < -0.999999 || m12 > 0.999999)
                {
                    // x is +-90: only y - z (or y + z) is defined, so z is taken as 0.
                    ex = Math.Asin(Math.Clamp(-m12, -1.0, 1.0));
                    ey = Math.Atan2(-2.0 * (qx * qz - qw * qy), 1.0 - 2.0 * (qy * qy + qz * qz));
                    ez = 0.0;
                }
                else
                {
                    ex = Math.Asin(-m12);
                    ey = Math.Atan2(2.0 * (qx * qz + qw * qy), 1.0 - 2.0 * (qx * qx + qy * qy));
                    ez = Math.Atan2(2.0 * (qx * qy + qw * qz), 1.0 - 2.0 * (qx * qx + qz * qz));
                }
                return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
            }
        }

        // Radians to degrees in [0, 360).
        static float WrapDegrees(double radians)
        {
            float a = Mathf.Repeat((float)(radians * 180.0 / Math.PI), 360f);
            return a >= 360f ? 0f : a;
        }

        // The opposite rotation of a unit quaternion.
        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        // lhs applied after rhs.
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 q = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = 2f * Vector3.Cross(q, point);
            return point + rotation.w * t + Vector3.Cross(q, t);
        }
    }
}
