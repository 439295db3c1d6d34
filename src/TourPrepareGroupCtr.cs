/*
 * Runs the tournament matchmaking wait screen. StartTourPrepare resets the pool's tour fields and
 * asks the network manager for a match. ShowIn fades the panel in, lays out player slots and
 * starts a per-second elapsed counter. Every frame Update polls netData.matchState, and the first
 * SUCCESS after a ShowIn is handled once: the counter stops, the back button disappears and a
 * one-second delay timer starts. When that timer fires, the panel fades out with a callback set,
 * so HideOver removes the panel and enters the tournament room.
 */
using UnityEngine;
using Google.ProtocolBuffers;
using DG.Tweening;

public class TourPrepareGroupCtr : DoTweenAnimationPanel
{
    #region Inner
    public UISprite[] PlayerObjs_UIsprites;
    public UISprite[] player_UISprites;
    public UISprite dspUISprite;
    public UILabel matchTime_UILabel;

    public UIButton backBtn;

    /// <summary>
    /// Width of the strip the player slots are spread across; cellWidth is recomputed from it in
    /// LayOut.
    /// </summary>
    private float frameWidth = 514;
    private float cellWidth = 44;

    private SimpleTimer delayStartTimer;
    private SimpleTimer updateTimeTimer;
    private bool layouted;
    private float startTime;
    //Control Variables
    private bool perpared;
    /// <summary>
    /// Set once a successful match has been handled, so HandlePerpared runs only once per ShowIn.
    /// </summary>
    private bool handlePerpared;

    private bool init = false;
    #endregion

    private void InitTimer()
    {
        delayStartTimer = new SimpleTimer(1f);
        delayStartTimer.Delegate_OnTime = OnDelayStart;
        delayStartTimer.Init();

        updateTimeTimer = new SimpleTimer(1f);
        updateTimeTimer.Delegate_OnTime = OnUpdateTime;
        updateTimeTimer.Init();
    }

    private void Init()
    {
        if (!init)
        {
            InitTimer();
            init = true;
        }
    }

    void Update()
    {
        perpared = GameData.Instance().netData.matchState == MatchState.SUCCESS;
        //已匹配并未处理
        if (perpared && !handlePerpared)
        {
            HandlePerpared();
        }
        // Update drives both timers, so they must already exist; ShowIn creates them through Init.
        updateTimeTimer.Update();
        delayStartTimer.Update();

        UpdateUI_Perpare();
    }

    private void HandlePerpared()
    {
        handlePerpared = true;
        updateTimeTimer.Pause();
        delayStartTimer.Restart(false);
        Util3D.SetItemVisible(backBtn, false);

        // Paired with matchStartTime_Tour, which is recorded in ShowIn; both are in seconds.
        PData.matchEndTime_Tour = TimeUtil.CurrentTimeSeconds();
    }

    private void OnDelayStart()
    {
        HideOut(1f);
        // The callback is assigned right after the fade starts, and it is only read when the fade
        // completes in HideOver.
        callBack_HideOver = OnCallBack_HideOver;
        delayStartTimer.Pause();
    }
    private void OnCallBack_HideOver()
    {
        GameMgr.Instance().M_MenuSceneCtr.RemovePanel();
        GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.StartEnter8BallTourRoom();
    }

    private void OnUpdateTime()
    {
        // Each one-second tick adds one, so the label shows elapsed wait time; for example, 75
        // ticks shows as 75 seconds formatted as minutes and seconds.
        startTime++;
        this.matchTime_UILabel.text = TimeUtil.GetTimeString_ms(startTime);
    }

    private void LayOut()
    {
        if (!layouted)
        {
            layouted = true;
            // Eight equal cells across the frame: 514 / 8 = 64.25, the first centre is at -257 +
            // 32.125 = -224.875 and slot 7 is at 224.875, so the row is centred on zero.
            cellWidth = frameWidth / 8;
            float x = -frameWidth / 2 + cellWidth / 2;
            for (int i = 0; i < this.PlayerObjs_UIsprites.Length; i++)
            {
                Vector3 p = this.PlayerObjs_UIsprites[i].transform.localPosition;
                p.x = x + i * cellWidth;
                this.PlayerObjs_UIsprites[i].transform.localPosition = p;
                PlayerObjs_UIsprites[i].color = Color.black;
            }
        }
    }

    public void UpdateUI_Perpare()
    {
        int validPlayerCount = GameData.Instance().netData.tourData.GetValidPlayerCount();
        for (int i = 0; i < player_UISprites.Length; i++)
        {
            // Shows the first validPlayerCount sprites; for example, a count of 3 shows indices 0
            // to 2 and hides the rest.
            Util3D.SetItemVisible(player_UISprites[i], (i < validPlayerCount));
        }
    }

    public void UpdateUI_ShowIn()
    {
        LayOut();
        for (int i = 0; i < this.player_UISprites.Length; i++)
        {
            Util3D.SetItemVisible(player_UISprites[i], false);
        }
        startTime = 0;
        matchTime_UILabel.text = TimeUtil.GetTimeString_ms(0);

        PoolData pd = GameData.Instance().poolData;
        SpriteName.SetSprite(dspUISprite, VSRule.Get_RuleDsp(pd.vsModeData.m_Rule));
    }

    #region Manul Ctr
    /// <summary>
    /// 开始比赛
    /// </summary>
    public void StartTourPrepare()
    {
        PData.tourTurn = 0;
        PData.tourState = 1;
        PData.loseConnectInTour = false;
        NData.tourData.InitAll();//重置网络数据
        NetMgr.Instance().Match();
    }
    /// <summary>
    /// 退出准备
    /// </summary>
    public void ExitPrepare()
    {
        //这里的顺序不能换！matchQuit会抛出匹配失败异常
        PData.tourTurn = 0;
        PData.tourState = 0;
        NData.tourData.InitAll();

        NetMgr.Instance().MatchQuit();
        GameData.Instance().netData.matchState = MatchState.NONE;
    }
    #endregion

    #region Callback
    public void OnBack()
    {
        UIMgr2D.Instance().menuPanelCtr.Back();
        AudioManager.PlaySound_Btn();
    }
    #endregion

    #region DataProvider
    public PoolData PData
    {
        get { return GameData.Instance().poolData; }
    }
    public NetData NData
    {
        get { return GameData.Instance().netData; }
    }
    #endregion


    #region Override
    public override bool IOnBackHide()
    {
        // Refuses the back action once a match has been handled, because the back button is hidden
        // then.
        if (!Util3D.IsActive(backBtn))
        {
            return false;
        }
        HideOut(1f);
        // ExitPrepare resets tour state and leaves matchmaking after the fade has started.
        ExitPrepare();

        return true;
    }
    public override void IOnBackShow()
    {
        ShowIn(1f);
    }
    #endregion

    #region Ctr Action
    public void ShowIn(float duration)
    {
        GameMgr.Instance().M_MenuSceneCtr.ChangeState(null);
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration))
                .SetAutoKill(false)
                .OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart();
        }
        Util3D.SetItemVisible(this, true);
        UpdateUI_ShowIn();
        m_IsVisible = true;

        // Clears the handled flag so a new successful match is processed again, restarts the
        // elapsed counter and keeps the delay timer paused.
        handlePerpared = false;
        Init();
        updateTimeTimer.Restart(false);
        delayStartTimer.Pause();

        PData.matchStartTime_Tour = TimeUtil.CurrentTimeSeconds();
    }
    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(FadeOut(duration))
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
        // Invoked once and then cleared, so a later hide, such as one from the back action, does
        // not enter the tournament room.
        if (callBack_HideOver != null)
        {
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }
    #endregion
}
