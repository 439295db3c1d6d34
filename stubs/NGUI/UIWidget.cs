// Replaces NGUI's UIWidget: a drawn rectangle (centred on its transform) with its colour, alpha
// and pixel size. It is visible when enabled, active and not faded out (with the rects above it).
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
    }

    internal override float finalAlpha
    {
        get { return alpha * base.finalAlpha; }
    }

    // Corners in world space, counter-clockwise from bottom-left.
    internal Vector3[] worldCorners
    {
        get
        {
            float x0 = -0.5f * mWidth, y0 = -0.5f * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f),
                t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f)
            };
        }
    }
}
