/*
 * Shows a queue of rewards one at a time in the same dialog. StartShowRewardData takes a list and
 * shows its first entry. Each close plays the hide sequence, and when it ends HideOver calls
 * ShowNext to bring up the next entry. When the list runs out, HideAll hides the panel, runs the
 * callback and clears isShowing. Each shown entry is taken off the caller's list and returned to
 * the shared RewardDlgData pool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class RewardDlgCtr : DoTweenAnimationPanel
{
    public UISprite itemIcon_UISprite;
    public UILabel itemNum_UILabel;
    public UILabel title_UILabel;
    public UILabel dsp_UILabel;

    private bool isShowing;
    public GameObject content;
    public UIAtlas menuAtlas;
    public UIAtlas itemsAltas;

    /// <summary>
    /// The list is held by reference, so ShowNext removes entries from the same list the caller
    /// passed in.
    /// </summary>
    private List<RewardDlgData> rewardDlgDatas = new List<RewardDlgData>();
    public bool IsShowing
    {
        get { return isShowing; }
    }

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
            // The opening timings are fixed at 0.3 and 0.1 seconds here; the duration argument is
            // not used.
            m_ShowInSequence =
                DG.Tweening.DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(0.3f)).Join(
                content.transform.DOScale(1.2f, 0.3f)).Append(
                                                     content.transform.DOScale(1.0f, 0.1f)).SetAutoKill(false).OnComplete(this.ShowOver);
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

    public override void HideOver()
    {
        // Every close moves the queue on: with three rewards, the first two closes each bring up
        // the next reward and the third close hides the dialog.
        ShowNext();
        if (this.callBack_HideOver != null)
        {
            this.callBack_HideOver();
            this.callBack_HideOver = null;
        }
        this.m_IsVisible = false;
    }

    public void OnClose()
    {
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }
    public void OnOK()
    {
        HideOut(0.5f);
        AudioManager.PlaySound_Btn();
    }

    #region update UI
    public void StartShowRewardData(List<RewardDlgData> rgds)
    {
        StartShowRewardData(rgds, "You get a new gift!");
    }
    public void StartShowRewardData(List<RewardDlgData> rgds, string dsp)
    {
        Util3D.SetItemVisible(this, true, true);
        this.rewardDlgDatas = rgds;
        // Set before ShowNext, so an empty list that closes the dialog at once leaves it false.
        isShowing = true;
        ShowNext();
        // This is cleared after the first ShowNext, so a callback meant for the end of the queue
        // must be set after this call.
        this.callBack_HideOver = null;
        this.dsp_UILabel.text = dsp;
    }

    private void ShowNext()
    {
        if (this.rewardDlgDatas != null && this.rewardDlgDatas.Count > 0)
        {
            // Entries are taken from the front, so rewards appear in list order.
            RewardDlgData rgd = rewardDlgDatas[0];
            rewardDlgDatas.Remove(rgd);
            UpdateUI(rgd);
            ShowIn(0.5f);
            // The entry goes back to the pool after its values have been copied onto the widgets,
            // so the dialog keeps no reference to it.
            RewardDlgData.Instance().pool.Free(rgd);
            SoundManager.Instance().PlaySound2D(8, 1f);
        }
        else
        {
            HideAll();
        }
    }


    public bool IsOver()
    {
        // Counts only rewards still waiting. With a one-entry list, the entry is removed when it
        // is shown, so this returns true while that last reward is still on screen.
        return this.rewardDlgDatas == null ? true : this.rewardDlgDatas.Count == 0;
    }

    private void HideAll()
    {

        Util3D.SetItemVisible(this, false);
        if (this.callBack_HideOver != null)
        {
            this.callBack_HideOver();
        }
        isShowing = false;
    }

    public void UpdateUI(RewardDlgData rdg)
    {
        UpdateUI_Content(rdg.id, rdg.type, rdg.num);
    }

    private void UpdateUI_Content(int id, int type, int num)
    {
        // Types 0 and 1 use the _B sprite names, 10 and 12 use the plain names, and 11 first looks
        // up the icon id from the table data for id. Types 0, 1 and 10 keep the sprite's own size,
        // while 12 and 11 get fixed sizes. Any other type leaves the icon from the previous
        // reward.
        switch (type)
        {
            case 0:
                SpriteName.UpdateUISpriteName_B(type, id, itemIcon_UISprite);
                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);
                break;
            case 1:
                SpriteName.UpdateUISpriteName_B(type, id, itemIcon_UISprite);
                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);
                break;
            case 10:
                SpriteName.UpdateUISpriteName(type, id, itemIcon_UISprite);
                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);
                break;
            case 12:
                SpriteName.UpdateUISpriteName(type, id, itemIcon_UISprite);
                this.itemIcon_UISprite.width = 124;
                this.itemIcon_UISprite.height = 126;
                break;
            case 11: 
                int icon_id = TableData.GetTableDataById(id).m_IconId;
                SpriteName.UpdateUISpriteName(type, icon_id, itemIcon_UISprite);
                this.itemIcon_UISprite.width = 224;
                this.itemIcon_UISprite.height = 180;
                break;
            default:
                break;
        }
        // The count is shown only when it is above one, so a single item shows no "X 1".
        if (num > 1)
        {
            Util3D.SetItemVisible(this.itemNum_UILabel, true);
            itemNum_UILabel.text = "X " + num;
        }
        else
        {
            Util3D.SetItemVisible(this.itemNum_UILabel, false);
        }

    }
    #endregion
}
