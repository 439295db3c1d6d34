using UnityEngine;

/// <summary>
/// Angle helpers in degrees.
/// </summary>
public class MathUtil
{
    /// <summary>
    /// Signed angle in degrees turning from onto to about axis, measured in the plane normal to
    /// axis; positive is counter-clockwise looking down the axis towards its origin.
    /// </summary>
    public static float AngleAroundAxis(Vector3 from, Vector3 to, Vector3 axis)
    {
        axis.Normalize();
        Vector3 f = from - axis * Vector3.Dot(from, axis);
        Vector3 t = to - axis * Vector3.Dot(to, axis);
        float sin = Vector3.Dot(axis, Vector3.Cross(f, t));
        float cos = Vector3.Dot(f, t);
        return Mathf.Atan2(sin, cos) * Mathf.Rad2Deg;
    }

    public static float Cos(float degree)
    {
        return Mathf.Cos(degree * Mathf.Deg2Rad);
    }

    public static float Sin(float degree)
    {
        return Mathf.Sin(degree * Mathf.Deg2Rad);
    }

    public static float Atan2(float y, float x)
    {
        return Mathf.Atan2(y, x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Short form of a count: 1500 gives 1.5K, 2000000 gives 2M, below 1000 the number itself.
    /// </summary>
    public static string GetNumByUnit(long num)
    {
        if (num >= 1000000)
        {
            return (num / 1000000.0).ToString("0.#") + "M";
        }
        if (num >= 1000)
        {
            return (num / 1000.0).ToString("0.#") + "K";
        }
        return num.ToString();
    }
}
