// Replaces NGUI's UIScrollView: moves the contents of its panel. Moving the scroll view's transform
// shifts the panel's clip offset the other way, so the visible area stays where it is and the
// contents slide through it. The bounds of the contents (in the scroll view's space) are
// calculated once and again after UpdateScrollbars.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    public Movement movement = Movement.Horizontal;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Bounds mBounds;
    protected bool mCalculatedBounds;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    // The box holding every active widget under the scroll view.
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mTrans = transform;
                mBounds = new Bounds(Vector3.zero, Vector3.zero);
                bool isSet = false;
                foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
                {
                    foreach (Vector3 corner in w.worldCorners)
                    {
                        Vector3 v = mTrans.InverseTransformPoint(corner);
                        if (!isSet)
                        {
                            mBounds = new Bounds(v, Vector3.zero);
                            isSet = true;
                        }
                        else
                        {
                            mBounds.Encapsulate(v);
                        }
                    }
                }
            }
            return mBounds;
        }
    }

    // The contents may have changed: their bounds are calculated again on next use.
    public void UpdateScrollbars()
    {
        mCalculatedBounds = false;
    }

    // Puts the start of the contents at the start of the visible area: their top for a vertical
    // scroll view, their left side for a horizontal one.
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Rect clip = p.baseClipRegion;
        Vector3 move = Vector3.zero;
        if (movement == Movement.Vertical)
            move.y = clip.y + p.clipOffset.y + clip.height - b.max.y;
        else
            move.x = clip.x + p.clipOffset.x - b.min.x;
        MoveRelative(move);
    }

    public void MoveRelative(Vector3 relative)
    {
        if (mTrans == null) mTrans = transform;
        mTrans.localPosition = mTrans.localPosition + relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }
}
