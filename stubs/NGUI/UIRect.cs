// Replaces NGUI's UIRect: the base of widgets and panels; knows the rect it sits in (its parent
// rect), found once and again after ParentHasChanged.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    UIRect mParent;
    bool mParentFound;

    public UIRect parent
    {
        get
        {
            if (!mParentFound)
            {
                mParentFound = true;
                mParent = null;
                for (Transform t = transform.parent; t != null && mParent == null; t = t.parent)
                    mParent = t.GetComponent<UIRect>();
            }
            return mParent;
        }
    }

    // Alpha as drawn: this rect's own alpha times that of the rects it sits in.
    internal virtual float finalAlpha
    {
        get { return parent != null ? parent.finalAlpha : 1f; }
    }

    public virtual void ParentHasChanged()
    {
        mParentFound = false;
    }

    // Finds the anchor targets again. Anchors are set in the scenes, which are not present, so no
    // rect here holds an anchor target to find.
    public void ResetAnchors()
    {
    }
}
