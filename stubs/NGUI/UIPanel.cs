// Replaces NGUI's UIPanel: the rect a group of widgets is drawn and clipped in. Its clip region
// (baseClipRegion, in the panel's local space, set in the scene) is shifted by clipOffset, which
// a scroll view moves against the panel's own movement so the visible area stays in place.
using UnityEngine;

public class UIPanel : UIRect
{
    public Rect baseClipRegion;
    public Vector2 clipOffset;

    // Corners of the clip region in world space, counter-clockwise from bottom-left.
    public Vector3[] worldCorners
    {
        get
        {
            float x0 = baseClipRegion.x + clipOffset.x, y0 = baseClipRegion.y + clipOffset.y;
            float x1 = x0 + baseClipRegion.width, y1 = y0 + baseClipRegion.height;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f),
                t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f)
            };
        }
    }

    // Marks the panel's draw calls for rebuilding. Nothing is drawn here (no renderer), so the
    // panel holds no draw call to mark.
    public void SetDirty()
    {
    }
}
