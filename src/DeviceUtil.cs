using UnityEngine;

/// <summary>
/// Screen shape. The UI is laid out for a 16:9 screen; on other screens adjustScaleX is how much
/// wider (above 1) or narrower the screen is than that.
/// </summary>
public class DeviceUtil
{
    public const float STANDARD_ASPECT = 16f / 9f;

    public static float aspect = STANDARD_ASPECT;
    public static float adjustScaleX = 1f;

    public static void Init()
    {
        aspect = (float)Screen.width / Screen.height;
        adjustScaleX = aspect / STANDARD_ASPECT;
    }

    public static bool IsStandardScreen()
    {
        return Mathf.Abs(aspect - STANDARD_ASPECT) < 0.01f;
    }
}
