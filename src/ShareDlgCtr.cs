/*
 * Share dialog that shows one or two share entries taken from ShareData.sharedIds, where -1 marks
 * an empty slot. UpdateUI picks a two-entry or a one-entry layout and moves the background height,
 * title, close button and both entries to fixed positions. It then hands each entry its id.
 * Showing and hiding use the same build-once, restartable sequences as the other dialogs, and
 * closing shows the game result after the hide.
 */
using UnityEngine;
using DG.Tweening;


/*
 * 分享管理
 */

public class ShareDlgCtr : DoTweenAnimationPanel
{

   
    public ShareDlgItem[] items;
    public GameObject content;
    public UISprite dlg_Bg_UISprite;
    public UISprite title_UISprite;

    public UISprite closeBtn_UISprite;

    //两个按钮时候
    int  dlg_Height_2 = 326;

    /// <summary>
    /// Positions for the two-entry layout. In the one-entry layout below, both entries share one
    /// position and the entry given -1 hides itself.
    /// </summary>
    Vector3 title_Pos_2 = new Vector3(0f, 158f, 0f);
    Vector3 close_Pos_2 = new Vector3(0f, -126f, 0f);
    Vector3 item1_Pos_2 = new Vector3(0f, 57f, 0f);
    Vector3 item2_Pos_2 = new Vector3(0f, -45f, 0f);
    //1个按钮时候
    int dlg_Height_1 = 222;

    Vector3 title_Pos_1 = new Vector3(0f, 104f, 0f);
    Vector3 close_Pos_1 = new Vector3(0f, -74f, 0f);
    Vector3 item1_Pos_1 = new Vector3(0f, 9f, 0f);
    Vector3 item2_Pos_1 = new Vector3(0f, 9f, 0f);

    
    
    public override bool IOnBackHide()
    {
        HideOut(0.5f);

        return true;
    }

    public void ShowIn(float duration)
    {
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
        m_IsVisible = true;

        UpdateUI();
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
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }
    public void OnClose()
    {
        HideOut(0.5f);

        // Assigned after HideOut starts; the sequence completes later, so HideOver picks it up.
        callBack_HideOver = new Callback(ShowGameResult);
        AudioManager.PlaySound_Btn();
    }
    void ShowGameResult()
    {
        GameMgr.Instance().M_PlaySceneCtr.ShowGameReulst();
    }
   
    public void UpdateUI()
    {

        int[] sharedIds = ShareData.sharedIds;
        bool showTwoItem = false;
        // Both slots must hold an id for the two-entry layout. Example: ids {3, -1} give the
        // layout 222 high with entry 0 at y 9, and entry 1 receives -1.
        if (sharedIds[0] != -1 && sharedIds[1] != -1)
        {
            showTwoItem = true;
        }
        LayOut(showTwoItem);

        // sharedIds must have at least as many slots as there are items, and LayOut needs at least
        // two items.
        for (int i = 0, len = items.Length; i < len; i++)
        {
            items[i].UpdateUI(sharedIds[i]);
        }

    }

    void LayOut(bool showTwo)
    {

        if (showTwo)
        {
            dlg_Bg_UISprite.height = dlg_Height_2;
            title_UISprite.transform.localPosition = title_Pos_2;
            closeBtn_UISprite.transform.localPosition = close_Pos_2;

            items[0].transform.localPosition = item1_Pos_2;
            items[1].transform.localPosition = item2_Pos_2;
        }
        else
        {
            dlg_Bg_UISprite.height = dlg_Height_1;
            title_UISprite.transform.localPosition = title_Pos_1;
            closeBtn_UISprite.transform.localPosition = close_Pos_1;

            items[0].transform.localPosition = item1_Pos_1;
            items[1].transform.localPosition = item2_Pos_1;
        }
    }
}
