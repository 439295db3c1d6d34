/*
 * Uses the same show/hide pattern as the 1v1 panel: the panel fade and the top and bottom bar
 * slides run as one reusable DOTween sequence, built on first use and restarted after. There is no
 * tutorial branch, so the strip always opens on the id that DealMgr.GetCanPlayModeMaxId returns
 * for argument 1.
 */
using UnityEngine;
using DG.Tweening;

public class EightBallTourModesCtr : DoTweenAnimationPanel
{
    public VsGroupDragCtr vsGroupDragCtr;

    private bool m_IsInited = false;

    public override bool IOnBackHide()
    {
        HideOut(1f);
        return true;
    }

    public override void IOnBackShow()
    {
        ShowIn(1f);
        GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr.SetBackBtnVisible(true);
    }

    public void ShowIn(float duration)
    {
        TopGroupCtr topGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        // Only the first call's duration is used, because SetAutoKill(false) keeps the stored
        // sequence alive and later calls just Restart it.
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration))
            .Join(topGroupCtr.MoveIn(duration))
            .Join(bottomGroupCtr.MoveIn(duration))
            .SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {       
            m_ShowInSequence.Restart();
        }
        Util3D.SetItemVisible(this, true);

        topGroupCtr.Show();
        Util3D.SetItemVisible(bottomGroupCtr, true);
        bottomGroupCtr.SetBackBtnVisible(true);

        int id= DealMgr.Instance().GetCanPlayModeMaxId(1);
        vsGroupDragCtr.Show(id); 
    }

    public void HideOut(float duration)
    {
        TopGroupCtr topGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(FadeOut(duration))
            .Join(topGroupCtr.MoveOut(duration))
            .Join(bottomGroupCtr.MoveOut(duration))
            .SetAutoKill(false).OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart();
        }
    }

    public void Init()
    {
        // This runs once and builds the strip with three cards and the arguments 200 and 1, where
        // the 1v1 panel uses ten cards and zeros.
        if (m_IsInited)
        {
            return;
        }
        GameObject itemPrefab = ResourceMgr.Instance().M_ObjResourceMgr.m_VsModeCard_Prefab;
        vsGroupDragCtr.Init(itemPrefab, 3, 200,1);

        m_IsInited = true; 

    }
}
