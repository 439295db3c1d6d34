/*
 * Asks the player to rate the game, and closes with an animation whichever button is pressed. Only
 * the rate button queues a one-shot callback, so the rating page opens and the rated flag is saved
 * after the hide sequence ends. ShowIn does not fill the texts; UpdateUI does.
 */
using UnityEngine;
using DG.Tweening;

public class RateDlgCtr : DoTweenAnimationPanel
{
    public GameObject content;
    public UILabel dsp_Title_UILabel;
    public UILabel dsp_Content_UILabel;

    #region
    public override bool IOnBackHide()
    {
        this.HideOut(0.5f);
        return true;
    }
    public void ShowIn(float duration)
    {
        content.transform.localScale = Vector3.one * 0.5f;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DG.Tweening.DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration)).Join(
                content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(1.0f, 0.2f)).SetAutoKill(false).OnComplete(this.ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        Util3D.SetItemVisible(this, true);
        this.m_IsVisible = true;
    }

    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DG.Tweening.DOTween.Sequence();
            m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(0.4f, 0.5f)
            ).Join(
                    FadeOut(duration)).SetAutoKill(false).OnComplete(this.HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }
    }

    public override void  HideOver()
    {
        Util3D.SetItemVisible(this, false);
        this.m_IsVisible = false;
        if (this.callBack_HideOver != null)
        {
            this.callBack_HideOver();
            this.callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }

    public void OnRate()
    {
        HideOut(0.5f);
        // This is set after HideOut starts. HideOver invokes it at the end of the sequence and
        // then clears it, so a later close does not rate again.
        this.callBack_HideOver = this.Rate;
        AudioManager.PlaySound_Btn();
    }

    public void OnLater()
    {
        // Later and close behave alike: the dialog hides and isRated is left unchanged.
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }

    private void Rate()
    {
        Platform.Rating();
        // The flag is saved in settingData once the rating page has been requested.
        GameData.Instance().settingData.isRated = true;

    }
    #endregion


    #region update UI
    public void UpdateUI()
    {
        this.dsp_Title_UILabel.text = "Enjoy Pool 3D ?";
        this.dsp_Content_UILabel.text = "5-star rating from you help us provide free updates!";
    }
    #endregion

}
