/*
 * Runs the nine-ball one-versus-one mode panel. It pairs a cached DOTween fade, joined with slides
 * of the shared top and bottom groups, with a drag carousel of mode cards. A back press hides the
 * panel and returns true. Returning to it replays the show with the back button visible. Init
 * fills the carousel from the shared mode-card prefab only once.
 */
using UnityEngine;
using DG.Tweening;

public class NineBall1v1ModesGtr : DoTweenAnimationPanel
{
    public VsGroupDragCtr vsGroupDragCtr;


    #region override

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
    #endregion

    #region anm

    public void ShowIn(float duration)
    {
        TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        // Built once and then restarted, as in the main group. Here the back button is shown
        // instead of hidden.
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration))
                                    .Join(topAnimCtr.MoveIn(duration))
                                    .Join(bottomAnimCtr.MoveIn(duration))
                                    .SetAutoKill(false)
                                    .OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart();
        }

        Util3D.SetItemVisible(this, true);

        //Show UI

        topAnimCtr.Show();

        Util3D.SetItemVisible(bottomAnimCtr, true);
        bottomAnimCtr.SetBackBtnVisible(true);

        // The carousel opens on the highest mode id that DealMgr reports as playable for argument
        // 2.
        int showId = DealMgr.Instance().GetCanPlayModeMaxId(2);
        vsGroupDragCtr.Show(showId);
    }

    public void HideOut(float duration)
    {
        TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(FadeOut(duration))
                                    .Join(topAnimCtr.MoveOut(duration))
                                    .Join(bottomAnimCtr.MoveOut(duration))
                                    .SetAutoKill(false)
                                    .OnComplete(HideOver);

        }
        else
        {
            m_HideOutSequence.Restart();
        }
    }

    #endregion
    

    /// <summary>
    /// Guards Init so repeated calls do not build the carousel cards again.
    /// </summary>
    bool m_IsInited;
    public void Init()
    {
        if (m_IsInited)
        {
            return;
        }

        GameObject pre = ResourceMgr.Instance().M_ObjResourceMgr.m_VsModeCard_Prefab;
        vsGroupDragCtr.Init(pre, 6, 100, 2);

        m_IsInited = true;
    }

}
