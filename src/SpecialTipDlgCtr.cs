/*
 * Tip dialog that shows a title and description supplied by the caller. It uses the same
 * build-once, restartable pop-in and hide DOTween sequences as the other dialogs. Both its close
 * and done buttons go through the current scene controller's OnBack instead of hiding the panel
 * directly.
 */
using UnityEngine;
using DG.Tweening;

public class SpecialTipDlgCtr : DoTweenAnimationPanel
{

    public GameObject content;


    public UILabel title_UILabel;
    public UILabel dsp_UILabel;



    public override bool IOnBackHide()
    {
        HideOut(0.5f);

        return true;
    }
    void Awake()
    {
    }
    public void ShowIn(float duration, string title, string dsp)
    {
        // Reset every time so each pop-in starts from half size; duration is read only on the
        // first build.
        content.transform.localScale = Vector3.one * 0.5f;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration))
                .Join(content.transform.DOScale(1.1f, 0.2f))
                .Append(content.transform.DOScale(1f, 0.2f))
                .SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart();
        }
        Util3D.SetItemVisible(this, true);


        title_UILabel.text = title;
        dsp_UILabel.text = dsp;

        m_IsVisible = true;
    }
    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();

            m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f))
                .Append(content.transform.DOScale(0.4f, 0.5f))
                .Join(FadeOut(duration))
                .SetAutoKill(false)
                .OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart();
        }
    }
    public override void HideOver()
    {
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;

        if (callBack_HideOver != null)
        {
            // Runs and then clears any action queued for after the hide.
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        OnBack();
    }
    public void OnDone()
    {
        OnBack();
    }


    

    public void OnBack()
    {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }
}
