/*
 * Handles the menu scene's button events and routes them to panels, network calls and shared game
 * state. Mode buttons share a pattern: return if GameMgr's M_UIEventEnable is false, clear it,
 * start the main group's hide, and set Delegate_OnHideOver to a scene-controller method. The
 * matching Show...ModePanel method shows the next panel and sets the flag back to true. Play
 * buttons first require a connected, logged-in network, retrying through StartReconnect with the
 * same handler. They then pass version, coin and cue-durability checks before matching. Offline
 * play writes the mode into the shared PoolData and enters the play scene, and most overlays are
 * registered with the scene controller through AddPanel before showing.
 */
using UnityEngine;

public class MenuPanelCtr : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// Closes both the test and the real network managers when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        DebuggerUtil.LogInfo(" *** application quit ***");
        
        NetMgrTest.Instance().Colse();
        NetMgr.Instance().Close();
    }

    #region 8 ball 1v1

    /// <summary>
    /// 8 BALL 1v1按钮点击
    /// </summary>
    public void On8Ball_1v1Mode()
    {
        // Ignores taps while a transition is running. The flag is cleared below and set back in
        // Show8Ball_1V1ModePanel, so a second tap during the hide starts nothing.
        if(!GameMgr.Instance().M_UIEventEnable)
        {
            return;
        }

        mainGroupCtr.HideOut(1f);
        // The next panel is passed as the hide-over delegate rather than shown here, so it follows
        // the main group's hide instead of overlapping it.
        mainGroupCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.ShowEightBall1V1ModePanel;

        GameMgr.Instance().M_UIEventEnable = false;
    }

    public void Show8Ball_1V1ModePanel()
    {
        eightBall1V1ModesCtr.ShowIn(1f);
        GameMgr.Instance().M_UIEventEnable = true;
    }

    /// <summary>
    /// 点击开始匹配8 ball 1v1
    /// </summary>
    public void OnPlay8Ball_1v1()
    {
        // If the connection is down or login has not succeeded, this reconnects with
        // _OnPlay8Ball_1v1 as the continuation and returns. The button sound plays only on the
        // direct path.
        if (!NetMgr.Instance().IsConnected() || !NetMgr.Instance().IsLoginSuccessed())
        {
            NetMgr.Instance().StartReconnect(false,_OnPlay8Ball_1v1);
            return;
        }

        _OnPlay8Ball_1v1();

        AudioManager.PlaySound_Btn();
    }


    void _OnPlay8Ball_1v1()
    {
        // On failure, CheckVsCondition has already opened the matching dialog. Here the current
        // charge source is set to this mode and a SHOW event is logged.
        if(!CheckVsCondition())
        {
            Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_8BALL1V1;
            Flurry.Statis_ChargeSource(Flurry.SHOW);
            return;
        }

        // Shared PoolData keeps whatever the previous mode wrote, so the tour flag is cleared
        // explicitly. Enter8BallTourRoom sets it to true.
        GameData.Instance().poolData.isTour = false;

        // The match request is sent at once, and the VS match panel is queued to appear when the
        // mode panel finishes hiding.
        NetMgr.Instance().Match();
        eightBall1V1ModesCtr.HideOut(1f);
        eightBall1V1ModesCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.ShowVSMatchPanel;
    }

    #endregion

    #region more game

    /// <summary>
    /// 点击 more game 按钮
    /// </summary>
    public void OnMoreGame()
    {
        // Opening the page marks more-games as seen. The tip is hidden now, and
        // MenuMainGroupCtr.UpdateUI keeps it hidden later because it checks this flag.
        Platform.ShowMoreGames();

        GameData.Instance().settingData.isShowedMoreGame = true;

        mainGroupCtr.HideMoreGameTip();
        Flurry.FlurryLogEvent(Flurry.VIEW_MOREGAME, 1);
    }

    #endregion

    #region 8 ball tour
    /// <summary>
    /// 8 BALL Tour按钮点击
    /// </summary>
    public void On8Ball_TourMode()
    {
        if(!GameMgr.Instance().M_UIEventEnable)
        {
            return;
        }

        mainGroupCtr.HideOut(1f);
        mainGroupCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.ShowEightBallTourModePanel;

        GameMgr.Instance().M_UIEventEnable = false;
    }

    public void Show8Ball_TourModePanel()
    {
        eightBallTourModdsCtr.ShowIn(1f);
        GameMgr.Instance().M_UIEventEnable = true;
    }

    /// <summary>
    /// 点击开始匹配8 ball tour
    /// </summary>
    public void OnPlay8Ball_Tour()
    {
        if (!NetMgr.Instance().IsConnected() || !NetMgr.Instance().IsLoginSuccessed())
        {
            NetMgr.Instance().StartReconnect(false,_OnPlay8Ball_Tour);
            return;
        }

        _OnPlay8Ball_Tour();

        AudioManager.PlaySound_Btn();
    }


    void _OnPlay8Ball_Tour()
    {
        if (!CheckVsCondition())
        {
            Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_TOUR;
            Flurry.Statis_ChargeSource(Flurry.SHOW);
            return;
        }

        Enter8BallTourRoom();
    }

    void Enter8BallTourRoom()
    {
        GameData.Instance().poolData.isTour = true;
        eightBallTourModdsCtr.HideOut(1f);
        eightBallTourModdsCtr.Delegate_OnHideOver = Start8BallTourPrepare;
    }

    /// <summary>
    /// Hide-over callback of the tour modes panel. It switches to the preparation panel through the
    /// scene controller and only then starts the preparation.
    /// </summary>
    void Start8BallTourPrepare()
    {
        GameMgr.Instance().M_MenuSceneCtr.ShowTourPreparePanel();
        tourPrepareGroupCtr.StartTourPrepare();
    }

    public void StartEnter8BallTourRoom()
    {
        GameMgr.Instance().M_MenuSceneCtr.ShowTourVSMatchPanel();
        tourVsMatchGroupCtr.FirstEnter();
    }
    #endregion

    #region 9 ball 1v1

    /// <summary>
    /// 9 BALL 1v1按钮点击
    /// </summary>
    public void On9Ball_1v1Mode()
    {
        if(!GameMgr.Instance().M_UIEventEnable)
        {
            return;
        }

        mainGroupCtr.HideOut(1f);
        mainGroupCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.ShowNineBall1v1ModePanel;

        GameMgr.Instance().M_UIEventEnable = false;
    }

    public void Show9Ball_1V1ModePanel()
    {
        nineBall1v1ModesCtr.ShowIn(1f);
        GameMgr.Instance().M_UIEventEnable = true;
    }

    /// <summary>
    /// 点击开始匹配9 ball 1v1
    /// </summary>
    public void OnPlay9Ball_1v1()
    {
        if (!NetMgr.Instance().IsConnected() || !NetMgr.Instance().IsLoginSuccessed())
        {
            NetMgr.Instance().StartReconnect(false, _OnPlay9Ball_1v1);
            return;
        }

        _OnPlay9Ball_1v1();

        AudioManager.PlaySound_Btn();
    }


    void _OnPlay9Ball_1v1()
    {
        if(!CheckVsCondition())
        {
            Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_9BALL1V1;
            Flurry.Statis_ChargeSource(Flurry.SHOW);
            return;
        }

        GameData.Instance().poolData.isTour = false;

        NetMgr.Instance().Match();
        nineBall1v1ModesCtr.HideOut(1f);
        nineBall1v1ModesCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.ShowVSMatchPanel;
    }

    #endregion

    #region other
    /// <summary>
    /// 检测进入vs的条件
    /// </summary>
    bool CheckVsCondition()
    {
        // Checks run in a fixed order and stop at the first failure, so at most one dialog opens:
        // version update, then coin shortage, then durability of the equipped cue.
        if (!VersionMgr.CheckVersionCompatibilty())
        {
            UIMgr2D.Instance().dlgPanelCtr.versionUpdateDlgCtr.ShowIn(0.5f);
            return false;
        }

        if (!PData.IsVsCoinEnough())
        {
            UIMgr2D.Instance().dlgPanelCtr.ShowCoinDlg();
            return false;
        }

        // The cue data is looked up only to pass to the durability dialog.
        int cueId = PData.selfData.cue_id;
        CueData cueData = CueData.GetCueDataById(cueId);

        if (!PData.IsCueDurabilityEnough(cueId))
        {
            UIMgr2D.Instance().dlgPanelCtr.cueDurabilityDlgCtr.ShowIn(0.5f, cueData);
            return false;
        }

        return true;
    }
    #endregion

    #region play offline
    /// <summary>
    /// 点击离线玩一场按钮
    /// </summary>
    void _ShowOfflineMode()
    {
        // Hide-over target of ShowOfflineMode, reached through the scene controller's MPanelCtr.
        // It registers the offline panel with the scene controller, shows it, and re-enables
        // input.
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(offlineModesCtr);

        offlineModesCtr.ShowIn(1f);
        GameMgr.Instance().M_UIEventEnable = true;
    }

    void ShowOfflineMode()
    {
        mainGroupCtr.HideOut(1f);
        mainGroupCtr.Delegate_OnHideOver = GameMgr.Instance().M_MenuSceneCtr.MPanelCtr._ShowOfflineMode;

        GameMgr.Instance().M_UIEventEnable = false;
    }

    /// <summary>
    /// offline 8 Ball Start
    /// </summary>
    public void OnPlayeMode_Offline_8Ball()
    {
        if(!GameMgr.Instance().M_UIEventEnable)
        {
            return;
        }

        // poolType 0 selects the 8-ball offline handlers and 1 the 9-ball ones. The value is
        // stored now and read when a with-player or AI card is tapped later.
        PData.poolType = 0;

        ShowOfflineMode();
    }

    /// <summary>
    /// offline 9 Ball Start
    /// </summary>
    public void OnPlayMode_Offline_9Ball()
    {
        if(!GameMgr.Instance().M_UIEventEnable)
        {
            return;
        }

        PData.poolType = 1;

        ShowOfflineMode();
    }

    public void OnPlayMode_Offline_WithPlayer()
    {
        // Dispatches on the type stored by the offline mode buttons. Any other value, such as the
        // tutorial's 100, matches neither branch and only plays the sound.
        if (PData.poolType == 0)
        {
            Offline_8Ball_WithPlayer();
        }
        else if (PData.poolType == 1)
        {
            Offline_9Ball_WithPlayer();
        }

        AudioManager.PlaySound_Btn();
    }

    public void OnPlayMode_Offline_WithAI()
    {
        if(PData.poolType == 0)
        {
            OfflineVs_8Ball_WithAI();
        }
        else if(PData.poolType == 1)
        {
            OfflineVs_9Ball_WithAI();
        }

        AudioManager.PlaySound_Btn();
    }

    #region 各种offline 模式

    /// <summary>
    /// 8 Ball Offline 玩一场1v1模式
    /// </summary>
    public void Offline_8Ball_WithPlayer()
    {
        PData.isOpponentAI = false;
        PData.poolType = 0;

        PlayOffline();
    }

    /// <summary>
    /// 8 Ball Offline 玩一场AI模式
    /// </summary>
    public void OfflineVs_8Ball_WithAI()
    {
        PData.isOpponentAI = true;
        PData.poolType = 0;

        PlayOffline();
    }

    /// <summary>
    /// 9 Ball Offline 玩一场1v1模式
    /// </summary>
    public void Offline_9Ball_WithPlayer()
    {
        PData.isOpponentAI = false;
        PData.poolType = 1;

        PlayOffline();
    }

    /// <summary>
    /// 9 Ball Offline 玩一场AI模式
    /// </summary>
    public void OfflineVs_9Ball_WithAI()
    {
        PData.isOpponentAI = true;
        PData.poolType = 1;

        PlayOffline();
    }

    #endregion

    /// <summary>
    /// 开始tutorial
    /// </summary>
    public void OnTutorialStart()
    {
        // The tutorial uses poolType 100, outside the 0 and 1 of regular offline games. The
        // tutorial group is started after the play scene has been requested.
        PData.isOpponentAI = false;
        PData.poolType = 100;

        PlayOffline();

        UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.StartPlayTutorail();
    }

    void PlayOffline()
    {
        // Every offline game uses VS mode data id 1 and refreshes local opponent data before
        // entering the play scene. The offline-start analytics call comes after the scene switch
        // is requested.
        PData.isNetVs = false;
        PData.vsModeData = VsModeData.GetVsModeDataById(1);
        PData.UpdateLocalOppoData();

        GameMgr.Instance().EnterScene_Play();

        Flurry.Statis_Mode_Start_OffLine(PData);
    }

    #endregion

    #region show panel
    public void ShowMainPanel()
    {
        mainGroupCtr.ShowIn(1f);
       
        UIMgr2D.Instance().infPanelCtr.SetNetStateVisible(true);

        // The limited-time offer opens only when all of these hold: the scene controller allows
        // it, play is not offline, the tutorial is over, and backMenuTimes is 0.
        bool show = GameMgr.Instance().M_MenuSceneCtr.CheckShowLimtedTime();
        show = show && !GameData.Instance().netData.playOnOffline;

        if(GameData.Instance().settingData.isTutorialOver)
        { 
            if(GameData.Instance().settingData.backMenuTimes == 0 && show)
            {        
                LimitedTimeShow();
                Flurry.FlurryLogEvent(Flurry.LTO_SHOW, 0);
            }

            // The counter advances on every return after the tutorial, shown or not, and wraps at
            // 5. Starting from 0 it goes 0→1→2→3→4→0, so the offer can open on visits 1, 6, 11 and
            // so on.
            GameData.Instance().settingData.backMenuTimes++;
            GameData.Instance().settingData.backMenuTimes %= 5;
        }
    }

    public void FirstShowMainPanel()
    {
        mainGroupCtr.FirstShowIn(1f);
    }

    public void ShowVsMatchPanel()
    {
       vsMatchGroupCtr.ShowIn(1f);
    }

    public void ShowTourVsMatchPanel()
    {
        tourVsMatchGroupCtr.ShowIn(1f);
    }

    public void ShowTourPerparePanel()
    {
        tourPrepareGroupCtr.ShowIn(1f);
    }
    #endregion

    #region back btn
    public void OnBack()
    {
        Back();

        AudioManager.PlaySound_Btn();
    }

    public void Back()
    {
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
    }
    #endregion

    #region vs result
    public void OnVsResultGroup1v1CtrShow()
    {
        GameMgr.Instance().M_MenuSceneCtr.ShowVsReulst1v1Panel();
    }

    public void ShowVsResultGroup1v1Panel()
    {
        vsResultGroup1v1Ctr.ShowIn(1f);
    }

    #endregion

    #region player inf
    public void PlayerInfShow(PlayerData data)
    {
        // Returns without showing when the scene controller refuses another panel. The rank, shop,
        // achievement, daily task and slot handlers run the same check.
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }
        
        PlayerInfGroupCtr playerInfCtr = UIMgr2D.Instance().infPanelCtr.playerInfGroupCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(playerInfCtr);
        playerInfCtr.ShowIn(0.5f, data);
    }

    #endregion

    #region playerdlg inf
    public void PlayerInfDlgShow(float duration, PlayerData data, int type)
    {
        PlayerInfDlgCtr playerInfDlgCtr = UIMgr2D.Instance().dlgPanelCtr.playerInfDlgCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(playerInfDlgCtr);
        playerInfDlgCtr.ShowIn(0.5f, data, type);
    }

    #endregion

    #region rank
    public void OnRankShow()
    {
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }

        RankGroupCtr rancGroupCrt = UIMgr2D.Instance().infPanelCtr.rankGroupCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(rancGroupCrt);
        rancGroupCrt.ShowIn(0.5f);

        AudioManager.PlaySound_Btn();
    }

    #endregion

    #region shop
    public void OnShopShow()
    {
        ShopShow();
        AudioManager.PlaySound_Btn();
    }

    public MenuSceneCtr MSceneCtr
    {
        get
        {
            return GameMgr.Instance().M_MenuSceneCtr;
        }
    }

    public void ShopShow()
    {
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }

        ShopPanelCtr spCtr = UIMgr2D.Instance().shopPanelCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(spCtr);
        spCtr.ShowShop(0.5f);
    }

    public void OnPackShow()
    {
        ShopPanelCtr spCtr = UIMgr2D.Instance().shopPanelCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(spCtr);
        spCtr.ShowPack(0.5f);

        AudioManager.PlaySound_Btn();
    }

    #endregion

    #region ach
    public void OnAchShow()
    {
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }

        AchGroupCtr achCtr = UIMgr2D.Instance().infPanelCtr.achGroupCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(achCtr);
        achCtr.ShowIn(0.5f);

        AudioManager.PlaySound_Btn();
    }

    #endregion

    #region daily task
    public void OnDailyTaskShow()
    {
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }

        DailyTaskGroupCtr dailyTaskGroupCtr = UIMgr2D.Instance().infPanelCtr.dailyTaskGroupCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(dailyTaskGroupCtr);
        dailyTaskGroupCtr.ShowIn(0.5f);

        AudioManager.PlaySound_Btn();
    }
    #endregion

    #region Slot
    public void OnSlotShow()
    {
        if (!MSceneCtr.CanNextPanelShow())
        {
            return;
        }

        SlotGroupCtr slotGroupCtr = UIMgr2D.Instance().infPanelCtr.slotGroupCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(slotGroupCtr);
        slotGroupCtr.ShowIn(0.5f);

        AudioManager.PlaySound_Btn();
    }
    #endregion

    #region setting
    /// <summary>
    /// 显示设置对话框
    /// </summary>
    public void OnSettingShow()
    {
        AudioManager.PlaySound_Btn();

        SettingDlgCtr settingDlgCtr = UIMgr2D.Instance().dlgPanelCtr.settingDlgCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(settingDlgCtr);
        settingDlgCtr.ShowIn(0.5f);
    }

    /// <summary>
    /// true keeps the background white but drops its alpha to 160/255, about 0.63. false restores
    /// opaque white.
    /// </summary>
    public void ChangeBGColor(bool a)
    {
        if (a == true)
        {
            bg_UISprite.color = new Color(1f, 1f, 1f, 160f / 255);
        }
        else
        {
            bg_UISprite.color = Color.white;
        }
    }
    #endregion

    #region LimtedAndBonus
    public void OnLimiteTimeShow()
    {
        LimitedTimeShow();

        AudioManager.PlaySound_Btn();
        Flurry.FlurryLogEvent(Flurry.LTO_SHOW, 1);

    }
    void LimitedTimeShow()
    {
        LimitedTimeDlgCtr limitedTimeDlgCtr = UIMgr2D.Instance().dlgPanelCtr.limitedTimeDlgCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(limitedTimeDlgCtr);
        limitedTimeDlgCtr.ShowIn(0.5f);
    }

    /// <summary>
    /// 显示DailyBouns对话框
    /// </summary>
    public void OnDailyBounsShow()
    {
        DailyBounsDlgCtr dailyBounsDlgCtr = UIMgr2D.Instance().dlgPanelCtr.dailyBounsDlgCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(dailyBounsDlgCtr);
        dailyBounsDlgCtr.ShowIn(0.5f);

        AudioManager.PlaySound_Btn();
    }
    #endregion

    #region free coin
    public void OnFreeCoin()
    {
        DealMgr.Instance().GetFreeCoin();

        AudioManager.PlaySound_Btn();

        Flurry.FlurryLogEvent(Flurry.FREE_COINS_GET, 1);
    }
    #endregion

    #region facebook
    public void OnFacebook()
    {
        AudioManager.PlaySound_Btn();

        if(!GameMgr.Instance().CheckFacebookVersion())
        {
            return;
        }

        FacebookDlgCtr facebookDlgCtr = UIMgr2D.Instance().dlgPanelCtr.facebookDlgCtr;
        GameMgr.Instance().M_MenuSceneCtr.AddPanel(facebookDlgCtr);
        facebookDlgCtr.ShowIn(0.5f);
    }
    #endregion

    #region cue box
    public void OnCueBox()
    {
        AudioManager.PlaySound_Btn();

        UIMgr2D.Instance().dlgPanelCtr.ShowBuyCueBoxDlg();
    }
    #endregion

    #region share
    public void OnFacebookShare()
    {
        AudioManager.PlaySound_Btn();
    }

    public void OnTwitterShare()
    {
        Platform.TwitterShare();
        AudioManager.PlaySound_Btn();
    }
    #endregion

    public MenuMainGroupCtr mainGroupCtr;
    public TopGroupCtr topGroupCtr;
    public BottomGroupCtr bottomGroupCtr;

    public EightBall1V1ModesCtr eightBall1V1ModesCtr;
    public EightBallTourModesCtr eightBallTourModdsCtr;
    public VSMatchGroupCtr vsMatchGroupCtr;
    public VSResultGroup1v1Ctr vsResultGroup1v1Ctr;
    public TourVsMatchGroupCtr tourVsMatchGroupCtr;
    public NineBall1v1ModesGtr nineBall1v1ModesCtr;
    public OfflineModesCtr offlineModesCtr;
    public TourPrepareGroupCtr tourPrepareGroupCtr;

    public UISprite bg_UISprite;

    #region init

    public void Init()
    {
        eightBall1V1ModesCtr.Init();
        eightBallTourModdsCtr.Init();
        nineBall1v1ModesCtr.Init();
    }
    #endregion

    #region show

    /// <summary>
    /// Instant menu entry: all sub-panels are hidden, only the main panel is registered, and the
    /// main group is shown without animation on card id 4.
    /// </summary>
    public void ShowMainNoAnimation()
    {
        SetVisible();
        GameMgr.Instance().M_MenuSceneCtr.AddMainPanelOnly();
        mainGroupCtr.Show(false, 1f, 4);
        UIMgr2D.Instance().infPanelCtr.netStateCtr.Show();
    }
    public void Show(bool showMainPanel)
    {
        SetVisible();

        if (showMainPanel)
        {
            GameMgr.Instance().M_MenuSceneCtr.ShowMainPanel();
        }
        else
        {
            GameMgr.Instance().M_MenuSceneCtr.AddMainPanelOnly();
        }
    }

    public void FirstShow()
    {
        SetVisible();

        GameMgr.Instance().M_MenuSceneCtr.FirstShowMainPanel();
    }


    /// <summary>
    /// Activates this panel and deactivates every mode, match, result, offline and preparation
    /// sub-panel, so each Show entry point starts from a clean state.
    /// </summary>
    void SetVisible()
    {
        Util3D.SetItemVisible(this, true,true);
        Util3D.SetItemVisible(eightBall1V1ModesCtr, false);
        Util3D.SetItemVisible(vsMatchGroupCtr, false);
        Util3D.SetItemVisible(vsResultGroup1v1Ctr, false);

        Util3D.SetItemVisible(eightBallTourModdsCtr, false);
        Util3D.SetItemVisible(tourVsMatchGroupCtr, false);

        Util3D.SetItemVisible(nineBall1v1ModesCtr, false);

        Util3D.SetItemVisible(offlineModesCtr, false);
        Util3D.SetItemVisible(tourPrepareGroupCtr, false);
    }

    #endregion

    #region net work
    /// <summary>
    /// Creates the test server before connecting the real network manager.
    /// </summary>
    public void OnStartNet()
    {
        NetMgrTest.Instance().CreateTestServer();
        NetMgr.Instance().Connect();
    }

    public void OnSendMsg()
    {
        NetMgr.Instance().Login();
    }

    public void OnReadMsg()
    {
        NetMgr.Instance().Connect();
    }



    public void OnCloseNet()
    {
        NetMgrTest.Instance().Colse();
    }
    #endregion

    #region inner getter

    /// <summary>
    /// Both getters read GameData.Instance() on every access, so writes through PData reach the
    /// same shared pool data that other code reads.
    /// </summary>
    public PoolData PData
    {
        get
        {
            return GameData.Instance().poolData;
        }
    }

    public NetData NData
    {
        get
        {
            return GameData.Instance().netData;
        }
    }

    #endregion

    #region UI
    /// <summary>
    /// The bottom group's tip refresh runs only while the main group is active. The main group's
    /// own refresh also returns early when it is not visible.
    /// </summary>
    public void UpdateUI_Out()
    {
        topGroupCtr.UpdateUI_Out();
        bottomGroupCtr.UpdateUI_Out();

        if (Util3D.IsActive(mainGroupCtr))
        {
            bottomGroupCtr.UpdateUI_Tip();    
        }        

        mainGroupCtr.UpdateUI_Out();
    }

    /// <summary>
    /// Moving 10000 units along x takes the panel off screen without deactivating it. Move2ScreenIn
    /// puts it back at the origin.
    /// </summary>
    readonly Vector3 outScreenPos = new Vector3(10000, 0, 0);

    public void Move2ScreenOut()
    {
        this.transform.localPosition = outScreenPos;
    }

    public void Move2ScreenIn()
    {
        this.transform.localPosition = Vector3.zero;
    }
    #endregion
}
