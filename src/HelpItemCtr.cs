/*
 * Shows one help tip with a looping pulse: Show builds, once, a reusable sequence fading the
 * widget in and out over one second each, and Hide pauses it and leaves the widget opaque but
 * hidden.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class HelpItemCtr : MonoBehaviour {

    public int id;
    public UIWidget widget;
    Sequence sequence;

    public void Show()
    {
        Util3D.SetItemVisible(this, true);
        widget.alpha = 0f;
       
        if (sequence == null)
        {
            sequence = DOTween.Sequence();
            sequence.Append(DOTween.To(() => widget.alpha, x => widget.alpha = x, 1f, 1f));
            sequence.Append(DOTween.To(() => widget.alpha, x => widget.alpha = x, 0f, 1f));
            sequence.SetLoops(-1).SetAutoKill(false);
        }
        sequence.Restart(true);
    }

    public void Hide()
    {
        if (sequence!= null)
        {
            sequence.Pause();
            widget.alpha = 1f;

            Util3D.SetItemVisible(this, false);
        }
    }
}
