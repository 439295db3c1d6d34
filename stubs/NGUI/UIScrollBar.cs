// Replaces NGUI's UIScrollBar: a slider beside a scroll view; its alpha fades every widget it is
// drawn with.
using UnityEngine;

public class UIScrollBar : UISlider
{
    public float alpha
    {
        get
        {
            UIWidget w = GetComponentInChildren<UIWidget>();
            return w != null ? w.alpha : 1f;
        }
        set
        {
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
                w.alpha = value;
        }
    }
}
