/*
 * Runs the main menu group's show and hide animations and refreshes what the group displays.
 * ShowIn and HideOut each build one DOTween sequence on first use. The sequence fades this panel
 * while sliding in or out the shared top and bottom groups owned by the menu panel controller.
 * SetAutoKill(false) keeps each sequence alive, so later calls restart it instead of rebuilding
 * it. HideOver, the hide sequence's completion callback, deactivates the panel and clears
 * m_IsVisible. Because of that flag, UpdateUI_Out does nothing between a finished hide and the
 * next show.
 */
using UnityEngine;
using DG.Tweening;

public class MenuMainGroupCtr : DoTweenAnimationPanel
{
    /// <summary>
    /// Replays the one-second show when back navigation returns here, and hides the back button,
    /// which the mode panels turn on.
    /// </summary>
    public override void IOnBackShow()
    {
        ShowIn(1f); 

        GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr.SetBackBtnVisible(false);
    }

    public void ShowIn(float duration)
    {
        TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        // The sequence is built once. Later calls only restart it, so the duration passed on those
        // calls has no effect and the tweens keep the duration from the first build.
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

        // The panel is activated at once, before the fade runs, so it is active while its alpha
        // rises.
        Util3D.SetItemVisible(this, true);

        // Reopens on the card the drag control last had selected rather than a fixed card.
        UpdateUI(mainGroupDragCtr.M_CurSelectedId);


        m_IsVisible = true;
    }

    /// <summary>
    /// First-display variant of ShowIn: the fade uses an InSine ease and the carousel always starts
    /// at card 0 instead of the previous selection.
    /// </summary>
    public void FirstShowIn(float duration)
    {
        TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration).SetEase(Ease.InSine))
                                    .Join(topAnimCtr.MoveIn(duration))
                                    .Join(bottomAnimCtr.MoveIn(duration))
                                    .SetAutoKill(false)
                                    .OnComplete(ShowOver);
            m_ShowInSequence = null;
        }
        else
        {
            m_ShowInSequence.Restart();
        }

        Util3D.SetItemVisible(this, true);

        UpdateUI(0);


        m_IsVisible = true;
    }
    
    /// <summary>
    /// Does not change visibility or m_IsVisible. Those change only when the sequence completes and
    /// calls HideOver.
    /// </summary>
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

    /// <summary>
    /// The base handling runs first. Then the object is deactivated and marked invisible, which
    /// turns UpdateUI_Out into a no-op until the next show.
    /// </summary>
    public override void HideOver()
    {
        base.HideOver();

        Util3D.SetItemVisible(this, false);

        m_IsVisible = false;
    }

    public void UpdateUI_Out()
    {
        if (m_IsVisible)
        {
            TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
            topAnimCtr.UpdateUI_Out();

            mainGroupDragCtr._Reset();

            // The tip shows only when online play is on and the more-games page has not been
            // opened. For example, playOnOffline false and isShowedMoreGame false gives true;
            // either flag set gives false.
            bool show =! GameData.Instance().netData.playOnOffline && !GameData.Instance().settingData.isShowedMoreGame;
            Util3D.SetItemVisible(moreGameTip_UISprite, show);

        }
    }

    /// <summary>
    /// Shows the top group, activates the bottom group with its back button hidden, and centres the
    /// carousel on cardId. It then applies the same more-games tip rule as UpdateUI_Out.
    /// </summary>
    public void UpdateUI(int cardId)
    {
        TopGroupCtr topAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.topGroupCtr;
        BottomGroupCtr bottomAnimCtr = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.bottomGroupCtr;

        topAnimCtr.Show();

        Util3D.SetItemVisible(bottomAnimCtr, true);
        bottomAnimCtr.SetBackBtnVisible(false);

        mainGroupDragCtr.Show(cardId);

        if (!GameData.Instance().settingData.isShowedMoreGame)
        {
            bool show = !GameData.Instance().netData.playOnOffline && true;
            Util3D.SetItemVisible(moreGameTip_UISprite, show);
        }
        else
        {
            Util3D.SetItemVisible(moreGameTip_UISprite, false);
        }
    }
    public void UpdateUI()
    {
        UpdateUI(mainGroupDragCtr.M_CurSelectedId);
    }

    public void HideMoreGameTip()
    {
        Util3D.SetItemVisible(moreGameTip_UISprite, false);
    }

    /// <summary>
    /// Without animation, the panel appears at once with alpha forced to 1 because no fade tween
    /// runs, and cardId is honoured. With animation, cardId is ignored and the carousel's current
    /// selection is used.
    /// </summary>
    public void Show(bool isAnimation, float duration, int cardId)
    {
        if (isAnimation)
        {
            ShowIn(duration);
        }
        else
        {
            Util3D.SetItemVisible(this, true);
            gameObject.GetComponent<UIWidget>().alpha = 1f;
            UpdateUI(cardId);
            m_IsVisible = true;
        }
    }

    /// <summary>
    /// The carousel whose M_CurSelectedId feeds UpdateUI, and the tip sprite that the more-games
    /// rules toggle.
    /// </summary>
    public MainGroupDragCtr mainGroupDragCtr;
    public UISprite moreGameTip_UISprite;
}
