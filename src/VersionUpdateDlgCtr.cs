/*
 * Update prompt dialog with fixed text, using the same build-once, restartable pop-in and hide
 * DOTween sequences as the other dialogs. Close and Later only hide it. The update button stores
 * Platform.UpdateVersion in callBack_HideOver so that it runs once the hide animation completes.
 */
using UnityEngine;
using DG.Tweening;

public class VersionUpdateDlgCtr : DoTweenAnimationPanel
{

    public GameObject content;

    public UILabel  dsp_Title_UILabel;
    public UILabel dsp_Content_UILabel;

    public override bool IOnBackHide()
    {
        HideOut(0.5f);

        return true;
    }


    public void ShowIn(float duration)
    {
        // Reset each time so the pop-in starts from half size.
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

        UpdateUI();

        m_IsVisible = true;
    }
    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();

            // A swell to 1.1 over 0.2 s, then a shrink to 0.4 over 0.5 s with the fade-out joined
            // to the shrink. duration counts only when the sequence is first built.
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
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }
    public void OnUpdateVersion()
    {
        HideOut(0.5f);
        // Assigned after HideOut starts; the sequence ends later, so HideOver finds it.
        callBack_HideOver = new Callback(UpdateVersion);
        AudioManager.PlaySound_Btn();
    }
    public void OnLater()
    {
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }

    void UpdateVersion()
    {
        Platform.UpdateVersion();
    }

    public void UpdateUI()
    {
        dsp_Title_UILabel.text = "Your 3D Pool is out of data";
        dsp_Content_UILabel.text = "Update your 3D Pool to ensure the best experience.";
    }
}
