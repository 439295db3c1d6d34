/*
 * Scroll view whose bounds come from VItem placeholders rather than from the widgets inside it, so
 * the scroll range follows the placeholder layout. The bounds property computes once, skipping
 * disabled VItems, and caches the result until ReCalBounds recomputes it, including inactive items
 * by default.
 */
using UnityEngine;

/// <summary>
/// Scroll view is able to scroll the contents of a panel.
/// </summary>
public class EScrollView : UIScrollView
{
    public override Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mTrans = transform;
                mBounds = CalculateRelativeWidgetBounds(mTrans, mTrans,false);
            }
            return mBounds;
        }
    }

    public void ReCalBounds(bool considerInactive)
    {
        mBounds = CalculateRelativeWidgetBounds(mTrans, mTrans, considerInactive);
    }

    public void ReCalBounds()
    {
        mBounds = CalculateRelativeWidgetBounds(mTrans, mTrans,true);
    }

    /// <summary>
    /// Maps the four world corners of every counted VItem under content into relativeTo's local
    /// space and keeps the per-axis minimum and maximum. For example, rows whose corners reach y 0
    /// and y -165 give a box from -165 to 0 on y. A null content, or one with no counted VItem,
    /// yields zero-size bounds at the origin.
    /// </summary>
    public Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (content != null)
        {
            VItem[] vItems = content.GetComponentsInChildren<VItem>(considerInactive);

            if (vItems.Length > 0)
            {
                Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                Matrix4x4 toLocal = relativeTo.worldToLocalMatrix;

                bool isSet = false;
                Vector3 v;

                for (int i = 0, imax = vItems.Length; i < imax; ++i)
                {
                    VItem w = vItems[i];
                    // When considerInactive is false, VItems with a disabled component are skipped
                    // along with those on inactive objects.
                    if (!considerInactive && !w.enabled)
                        continue;

                    Vector3[] corners = w.worldCorners;

                    for (int j = 0; j < 4; ++j)
                    {
                        v = toLocal.MultiplyPoint3x4(corners[j]);
                        vMax = Vector3.Max(v, vMax);
                        vMin = Vector3.Min(v, vMin);
                    }

                    isSet = true;
                }

                if (isSet)
                {
                    // A zero-size box at vMin grown to include vMax spans exactly the gathered
                    // extremes.
                    Bounds b = new Bounds(vMin, Vector3.zero);
                    b.Encapsulate(vMax);
                    return b;
                }
            }
        }

        return new Bounds(Vector3.zero, Vector3.zero);
    }
}
