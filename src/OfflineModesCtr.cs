/*
 * Shows and hides the offline-modes menu panel together with the menu scene's shared top and
 * bottom bars, using two DOTween sequences that are built on first use and replayed afterwards.
 * Showing makes the panel visible at once and refreshes the mode cards. Hiding only marks the
 * panel invisible when the fade-out sequence completes in HideOver.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class OfflineModesCtr : DoTweenAnimationPanel
{
    #region inner
    public OffLineModeCardBtn[] btns;
    #endregion

    #region Override
    /// <summary>
    /// Starts a one-second hide and returns true; the panel only becomes invisible when that fade
    /// completes.
    /// </summary>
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

    #region Ctr Action
    public void ShowIn(float duration)
    {
        TopGroupCtr topGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;
        // The sequence is kept with auto-kill off, so later calls restart the same fade and bar
        // moves instead of building new ones; the three tweens are joined and so run together.
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence
                .Append(FadeIn(duration))
                .Join(topGroupCtr.MoveIn(duration))
                .Join(bottomGroupCtr.MoveIn(duration))
                .SetAutoKill(false)
                .OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart();
        }
        Util3D.SetItemVisible(this, true);
        topGroupCtr.Show();
        Util3D.SetItemVisible(bottomGroupCtr, true);
        bottomGroupCtr.SetBackBtnVisible(true);
        m_IsVisible = true;

        // Refreshes the cards only after the panel and both bars have been made visible.
        UpdateUI();
    }
    public void HideOut(float duration)
    {
        TopGroupCtr topGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomGroupCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence
                .Append(FadeOut(duration))
                .Join(topGroupCtr.MoveOut(duration))
                .Join(bottomGroupCtr.MoveOut(duration))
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
        base.HideOver();
        m_IsVisible = false;
        Util3D.SetItemVisible(this, false);
    }
    public void UpdateUI()
    {
        // Expects btns to hold at least two cards, and only the first two are refreshed.
        btns[0].UpdateUI();
        btns[1].UpdateUI();
    }
    #endregion
}
