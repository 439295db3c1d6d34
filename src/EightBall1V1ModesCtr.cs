/*
 * Drives a mode-card panel. ShowIn fades the panel in while the shared top and bottom bars slide
 * in, all as one DOTween sequence, and then points the card strip at a mode. HideOut plays the
 * reverse sequence, with HideOver firing at its end. Back navigation reuses both: IOnBackHide
 * hides over one second and returns true, and IOnBackShow replays the show.
 */
using UnityEngine;
using DG.Tweening;

public class EightBall1V1ModesCtr : DoTweenAnimationPanel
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

        // The sequence is built once and kept alive with SetAutoKill(false), and later calls
        // Restart it, so the duration passed on the first call fixes the length of every later
        // show.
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

        // During the tutorial the strip always opens on card 1; otherwise it opens on the id
        // DealMgr returns for argument 0, where the tour panel passes 1.
        if (GameMgr.Instance().IsTutorialing())
        {
            vsGroupDragCtr.Show(1);
        }
        else
        {
            int id= DealMgr.Instance().GetCanPlayModeMaxId(0);
            vsGroupDragCtr.Show(id);
        }
         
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
        // The guard means the ten cards are created only once, however often the panel is opened.
        if (m_IsInited)
        {
            return;
        }
        GameObject itemPrefab = ResourceMgr.Instance().M_ObjResourceMgr.m_VsModeCard_Prefab;
        vsGroupDragCtr.Init(itemPrefab, 10,0,0);

        m_IsInited = true; 

    }
}
