/*
 * Shows a player's profile panel that slides in and out with DOTween and fills NGUI labels from a
 * PlayerData. ShowIn stores the data, refreshes its derived statistics and draws once. It then
 * plays or restarts a reusable move-in sequence, clears data.valid and asks NetMgr for that
 * player's data. Update redraws whenever valid is next true and clears it again, so each reply
 * gives one redraw. UpdateUI ends in UpdateUI_Statics, which ends in updaetUI_Add, so every full
 * refresh covers all labels; the 8-ball or 9-ball flag picks which statistics are shown.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerInfGroupCtr : DoTweenAnimationPanel
{
    public SimpleBtn simpleBtn_8Ball;
    public SimpleBtn simpleBtn_9Ball;

    public UILabel name_UILabel;
    public UILabel lv_UILabel;
    public UISlider lv_Progress_UISlider;

    public UISprite cue_UISprite;
    public UILabel totalChips_UILabel;
    public UILabel totalWinnings_UILabel;

    public UISprite flag_UISprite;
    public UILabel id_UILabel;
    public UISprite icon_UISprite;

    public UILabel win_total_UILabel;
    public UILabel winPrecentage_UILabel;
    public UILabel winStreak_UILabel;
    public UILabel ballsPot_UILabel;
    public UILabel tournamentWon_UILabel;

    public UILabel avatarNum_UILabel;
    public UILabel cueNum_UILabel;
    public UILabel cueName_UILabel;
    public UILabel cueUseTimes_UILabel;
    public UILabel cueWinPrect_UILabel;
    public UISprite cueSgin_UISprite;



    /// <summary>
    /// True from ShowIn until the show sequence completes and ShowOver runs; CanNextPanelShow
    /// returns its negation so another panel waits for the slide-in.
    /// </summary>
    private bool showInIng = false;
    
    /// <summary>
    /// Set by ShowIn; Update returns early while it is null, and the drawing methods assume it is
    /// set.
    /// </summary>
    protected PlayerData data;

    /// <summary>
    /// Chooses which Statis block UpdateUI_Statics reads; ShowIn does not reset it, so the last tab
    /// chosen carries over to the next player shown.
    /// </summary>
    private bool isShow8BallStatistic = true;

    /// <summary>
    /// Back navigation starts a half-second slide-out and reports true unconditionally.
    /// </summary>
    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }

    void Awake()
    {
        // Callbacks are wired once here; the initial button highlight is not set in code, so it
        // comes from the prefab.
        simpleBtn_8Ball.Callback_TouchDown = On8Ball;
        simpleBtn_9Ball.Callback_TouchDown = On9Ball;
    }

    public virtual void ShowIn(float duration, PlayerData data)
    {
        this.data = data;
        // Derived statistics are refreshed before the first draw so the cue and avatar counts
        // match this player.
        data.other_statisData.UpdateSelf();
        UpdateUI();
        // Slide endpoints used by the base class tween, set before the sequence is built or
        // restarted.
        this.startPot.Set(0f, 0f, 0f);
        this.endPot.Set(0f, 500f, 0f);
        if (m_ShowInSequence == null)
        {
            // SetAutoKill(false) keeps the sequence alive after it finishes so later calls can
            // Restart it instead of building a new one; OnComplete runs ShowOver, which clears
            // showInIng.
            this.m_ShowInSequence = DOTween.Sequence().SetAutoKill(false).Append(MoveIn(duration)).OnComplete(ShowOver);
        }
        else
        {
            this.m_ShowInSequence.Restart(true);
        }
        // Snaps the panel to the same y of 500 used for endPot so every show starts from that
        // offset.
        Vector3 localPositon = new Vector3(0f, 500f, 0);
        this.transform.localPosition = localPositon;
        Util3D.SetItemVisible(this, true);

        // Cleared before the request so a stale flag cannot trigger a redraw; Update redraws when
        // valid is next true.
        this.data.valid = false;
        NetMgr.Instance().GetPlayerData(this.data.id, 0, data.name);

        m_IsVisible = true;
        showInIng = true;
    }

    public virtual void HideOut(float duration)
    {
        // Only endPot.y is changed; startPot keeps the values ShowIn set, and the panel is snapped
        // to the origin before sliding out.
        this.endPot.y = 500f;
        if (this.m_HideOutSequence == null)
        {
            this.m_HideOutSequence = DOTween.Sequence().SetAutoKill(false).Append(MoveOut(duration)).OnComplete(HideOver);
        }
        else
        {
            this.m_HideOutSequence.Restart(true);
        }
        Vector3 localPositon = new Vector3(0f, 0f, 0);
        this.transform.localPosition = localPositon;
    }

    public override void ShowOver()
    {
        base.ShowOver();
        showInIng = false;
    }

    /// <summary>
    /// Clears both visibility flags itself instead of calling base.HideOver, then hides the panel.
    /// </summary>
    public override void HideOver()
    {
        m_IsVisible = false;
        M_Showing = false;
        Util3D.SetItemVisible(this, false);
        // 更新主界面的数据显示
        UIMgr2D.Instance().menuPanelCtr.bottomGroupCtr.UpdateUI_Tip();
    }

    public virtual void OnClose()
    {
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
        AudioManager.PlaySound_Btn();
    }

    public override bool CanNextPanelShow()
    {
        return (!showInIng);
    }

    /// <summary>
    /// Redraws the statistics before swapping the highlight sprites; On9Ball is the mirror image.
    /// </summary>
    public void On8Ball()
    {
        isShow8BallStatistic = true;
        UpdateUI_Statics();
        simpleBtn_8Ball.bg_UISprite.spriteName = "Yellow_BTN_bg";
        simpleBtn_9Ball.bg_UISprite.spriteName = "Gray_BTN_bg";
    }
    public void On9Ball()
    {
        isShow8BallStatistic = false;
        UpdateUI_Statics();
        simpleBtn_8Ball.bg_UISprite.spriteName = "Gray_BTN_bg";
        simpleBtn_9Ball.bg_UISprite.spriteName = "Yellow_BTN_bg";
    }

    public void updaetUI_Add()
    {
        // The cue record is looked up by the player's equipped cue id; its level indexes
        // CUE_LV_SPRITE_NAMES directly, so the level must lie within that array.
        OtherStatisData otherStatisData = data.GetOtherStatisData();
        int cue_id = data.cue_id;

        avatarNum_UILabel.text = otherStatisData.avatarNum;
        cueNum_UILabel.text = otherStatisData.cueNum;
        cueUseTimes_UILabel.text = otherStatisData.curCueUserTimes;
        cueWinPrect_UILabel.text = otherStatisData.curCueWinPercentage;
        cueName_UILabel.text = CueData.GetCueDataById(cue_id).m_name;

        int cueLevel = CueData.GetCueDataById(cue_id).m_Level;
        cueSgin_UISprite.spriteName = SpriteName.CUE_LV_SPRITE_NAMES[cueLevel];
    }

    public void UpdateUI()
    {
        // Adding string.Empty turns each value into text; a null name becomes an empty label.
        name_UILabel.text = data.name + string.Empty;
        lv_UILabel.text = data.lv + string.Empty;
        // NGUI sliders take 0 to 1, so lv_progress is expected as a fraction.
        lv_Progress_UISlider.value = (float)data.lv_progress;
        SpriteName.SetSprite(cue_UISprite, "Cue" + GetCueIconId());
        totalChips_UILabel.text = data.coin + string.Empty;
        totalWinnings_UILabel.text = data.totalWinCoins + string.Empty;
        // The id label is optional on some layouts, so it is only filled when assigned.
        if (id_UILabel != null)
        {
            id_UILabel.text = "ID:" + StrUtil.FormatInsertRight(data.id, "-", 4);
        }
        int region = data.region;
        flag_UISprite.spriteName = CountryData.GetIconNameById(region);
        SpriteName.UpdateUISpriteName(14, data.icon_id, icon_UISprite);
        UpdateUI_Statics();
    }

    /// <summary>
    /// Returns the cue id unchanged, so cue 3 gives the sprite "Cue3".
    /// </summary>
    private int GetCueIconId()
    {
        int cueId = data.cue_id;
        return cueId;
    }

    private void UpdateUI_Statics()
    {
        Statis statis = (isShow8BallStatistic) ? data.statis_8ball : data.statis_9ball;
        // Draws count toward the total, so 7 wins, 1 loss and 1 draw give "7 / 9" and 7/9*100 =
        // 77.7, truncated to 77%; the zero-game case shows 0% instead of dividing by zero.
        int total = statis.win + statis.lose + statis.draw;
        win_total_UILabel.text = statis.win + " / " + total;
        winPrecentage_UILabel.text = ((total == 0) ? 0 : (int)(statis.win / (float)total * 100f)) + "%";
        winStreak_UILabel.text = statis.winstreak + string.Empty;
        ballsPot_UILabel.text = statis.ballsPot + string.Empty;
        tournamentWon_UILabel.text = statis.tournamentWin + string.Empty;

        // Runs after every statistics switch, so cue and avatar details refresh with the tab as
        // well.
        updaetUI_Add();
    }

    void Update()
    {
        // Polls the valid flag each frame; nothing happens before ShowIn has supplied data.
        if (data == null)
        {
            return;
        }
        if (data.valid)
        {
            UpdateUI();
            data.valid = false;
        }
    }

    public void OnChangeName()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowChangeNameDlg();
    }

    public void OnChangeIcon()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowAvatarIconItemDlg();
    }
    /// <summary>
    /// Re-derives statistics before redrawing, as ShowIn does.
    /// </summary>
    public void UpdateUI_Role()
    {
        data.other_statisData.UpdateSelf();
        UpdateUI();
    }
    public void UpdateUI_Out()
    {
        // Skips the refresh while the panel is hidden; ShowIn redraws anyway when it opens.
        if (m_IsVisible)
        {
            UpdateUI_Role();
        }
    }
}
