/*
 * Animates the inner content of a dialog panel: showing scales it from 0.2 to full size while
 * fading in, and hiding reverses both over the same duration. Each sequence is built once with
 * auto-kill off and restarted on later calls.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerInfDlgContentCtr : DoTweenAnimationPanel {

    public void ShowIn(float duration) {
        if (m_ShowInSequence == null) {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(ScaleIn(duration, new Vector3(0.2f, 0.2f, 0.2f), Vector3.one))
                .Join(FadeIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
        }
        else {
            m_ShowInSequence.Restart(true);
        }

        this.SetItemVisible(true);
    }

    public void HideOut(float duration) {
        if (m_HideOutSequence == null) {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(ScaleOut(duration, Vector3.one, new Vector3(0.2f, 0.2f, 0.2f)))
                .Join(FadeOut(duration)).SetAutoKill(false).OnComplete(HideOver);
        }
        else {
            m_HideOutSequence.Restart(true);
        }
    }
}
