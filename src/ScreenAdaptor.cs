using UnityEngine;

/// <summary>
/// Fits a panel laid out for the standard screen to the real one by stretching its width.
/// </summary>
public class ScreenAdaptor : MonoBehaviour
{
    public void Adjust()
    {
        if (!DeviceUtil.IsStandardScreen())
        {
            Vector3 scale = transform.localScale;
            scale.x *= DeviceUtil.adjustScaleX;
            transform.localScale = scale;
        }
    }
}
