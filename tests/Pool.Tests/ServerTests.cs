using UnityEngine;
using Xunit;

/// <summary>
/// The game's client against the stand-in for its server (NetMgrTest.CreateTestServer), over
/// loopback, with NetMgr.Update run by the frames.
/// </summary>
public class ServerTests
{
    static PlayerData Player
    {
        get { return GameData.Instance().playerData; }
    }

    internal static NetMgr Login(bool newDevice)
    {
        // GameMgr, which the hub's panels ask, wakes once a run, as the first scene wakes it.
        if (ReferenceEquals(GameMgr.Instance(), null))
            new GameObject("GameMgr").AddComponent<GameMgr>();
        NetMgr net = NetTests.Fixture.Net();
        NetMgrTest.Instance().Colse();
        NetMgrTest.Instance().CreateTestServer();
        if (newDevice)
        {
            Player.id = Var.INVALID_UID;
            GameData.Instance().assetData = new AssetData();
        }
        net.Connect();
        Assert.True(NetTests.Fixture.StepUntil(net.IsLoginSuccessed));
        return net;
    }

    /// <summary>
    /// A game of the given mode: matched, then reported won or lost as PoolCtr reports it.
    /// </summary>
    static void Play(NetMgr net, int contestType, bool win)
    {
        Match(net, contestType);
        End(net, win);
    }

    static void Match(NetMgr net, int contestType)
    {
        GameData.Instance().poolData.SetVsModeData(VsModeData.GetVsModeDataById(contestType));
        net.Match();
        Assert.True(NetTests.Fixture.StepUntil(() => GameData.Instance().netData.matchState == MatchState.SUCCESS));
        net.SetNetMsgCallback_PlayScene();
    }

    static void End(NetMgr net, bool win)
    {
        NetData nd = GameData.Instance().netData;
        nd.winData.Init();
        net.Win(win ? 0 : 1);
        Assert.True(NetTests.Fixture.StepUntil(() => nd.winData.isValid));
    }

    /// <summary>
    /// The hub with its dialog panel, where the handlers find their dialogs.
    /// </summary>
    static UIMgr2D Hub()
    {
        GameState.Init();
        UIMgr2D hub = new GameObject("ui").AddComponent<UIMgr2D>();
        hub.dlgPanelCtr = new GameObject("dlg").AddComponent<DlgPanelCtr>();
        return hub;
    }

    /// <summary>
    /// The operation dialog with the widgets its handlers touch.
    /// </summary>
    internal static OperationResponseDlgCtr Dialog()
    {
        DlgPanelCtr panel = Hub().dlgPanelCtr;
        GameObject go = new GameObject("operation");
        go.AddComponent<UIWidget>();
        OperationResponseDlgCtr dlg = go.AddComponent<OperationResponseDlgCtr>();
        GameObject content = new GameObject("content");
        content.AddComponent<UIWidget>();
        dlg.contentCtr = content.AddComponent<OperaitonDlgContentCtr>();
        dlg.title_UILabel = new GameObject("title").AddComponent<UILabel>();
        dlg.operation_UILabel = new GameObject("operation").AddComponent<UILabel>();
        dlg.result_UILabel = new GameObject("result").AddComponent<UILabel>();
        dlg.itemNum_UILabel = new GameObject("num").AddComponent<UILabel>();
        dlg.itemIcon_UISprite = new GameObject("icon").AddComponent<UISprite>();
        dlg.loadingIcon = new GameObject("loading");
        dlg.resultContent = new GameObject("resultContent");
        dlg.okBtn = new GameObject("ok");
        panel.operationResponseDlgCtr = dlg;
        return dlg;
    }

    /// <summary>
    /// The first cue the shop sells for coins, by unlock level; the player wins Beginner games
    /// until the level is reached.
    /// </summary>
    static CueData CueOnSale(NetMgr net)
    {
        CueData cue = null;
        foreach (CueData c in CueData.datas)
            if (c.m_Type != CueData.TYPE_BOX && c.m_PriceType == Var.ITEM_TYPE_COIN && c.m_Price > 0 && (cue == null || c.m_UnlockLv < cue.m_UnlockLv))
                cue = c;
        while (Player.lv < cue.m_UnlockLv)
            Play(net, 1, true);
        return cue;
    }

    [Fact]
    public void LoginGivesANewDeviceItsRecord()
    {
        Login(true);
        Assert.NotEqual(Var.INVALID_UID, Player.id);
        Assert.NotEqual(Var.INVALID_TOKEN, Player.token);
        Assert.True(Player.coin > 0 && Player.gem > 0);
        Assert.True(GameData.Instance().assetData.IsOwnCue(Var.DEFAULT_CUE_ID));
    }

    [Fact]
    public void MatchThenWinPaysTheModesReward()
    {
        NetMgr net = Login(true);
        long coin = Player.coin;
        VsModeData mode = VsModeData.GetVsModeDataById(1);
        Play(net, mode.m_Id, true);
        Assert.True(GameData.Instance().poolData.isOpponentAI);
        Assert.Equal(mode.m_Reward, GameData.Instance().netData.winData.rewardCoin);
        Assert.Equal(mode.m_RewardExp, GameData.Instance().netData.winData.rewardExp);
        Assert.Equal(coin - mode.m_EntryFee + mode.m_Reward, Player.coin);
    }

    [Fact]
    public void BuyingACueTakesItsPriceAndAddsIt()
    {
        NetMgr net = Login(true);
        CueData cue = CueOnSale(net);
        long coin = Player.coin;
        Dialog();
        DealMgr.Instance().BuyCue(cue);
        Assert.True(NetTests.Fixture.StepUntil(() => Player.coin == coin - cue.m_Price));
        Assert.True(GameData.Instance().assetData.IsOwnCue(cue));
    }

    [Fact]
    public void BuyingACueThePlayerCannotAffordShowsNeedMoreChips()
    {
        NetMgr net = Login(true);
        CueData cue = CueOnSale(net);
        // An all-in game lost leaves nothing.
        Play(net, 0, false);
        Assert.Equal(0, Player.coin);
        OperationResponseDlgCtr dlg = Dialog();
        DealMgr.Instance().BuyCue(cue);
        Assert.True(NetTests.Fixture.StepUntil(() => dlg.result_UILabel.text == "Need more chips!"));
        Assert.False(GameData.Instance().assetData.IsOwnCue(cue));
    }

    [Fact]
    public void TaskRewardIsClaimedOnce()
    {
        NetMgr net = Login(true);
        net.SetNetMsgCallback_MenuScene();
        DailyTaskData task = null;
        foreach (int id in GameData.Instance().taskData.GetCurDayIds())
            if (DailyTaskData.GetDataById(id).m_RewardType == Var.ITEM_TYPE_COIN)
                task = DailyTaskData.GetDataById(id);
        long coin = Player.coin;
        OperationResponseDlgCtr dlg = Dialog();

        UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg((int)OperatingResponse.RESP_REQUEST);
        net.GetTaskReward(task.m_Id, task.m_TargetNum, 2, Var.TASK_TYPE_DAILYTASK);
        Assert.True(NetTests.Fixture.StepUntil(() => Player.coin == coin + task.m_RewardNum));

        UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg((int)OperatingResponse.RESP_REQUEST);
        net.GetTaskReward(task.m_Id, task.m_TargetNum, 2, Var.TASK_TYPE_DAILYTASK);
        Assert.True(NetTests.Fixture.StepUntil(() => dlg.result_UILabel.text == "Item has owned."));
        Assert.Equal(coin + task.m_RewardNum, Player.coin);
    }

    /// <summary>
    /// The connection drops in a match: the client reconnects in it (NetState_Reconnect_InPvp), the
    /// play scene's resume (ResumeSyncState) asks for the sync, which gives the match back as it
    /// stands, and the game ends with its reward, the fee taken once.
    /// </summary>
    [Fact]
    public void AMatchWhoseConnectionDropsGoesOnAfterTheReconnect()
    {
        NetMgr net = Login(true);
        NetData nd = GameData.Instance().netData;
        long coin = Player.coin;
        VsModeData mode = VsModeData.GetVsModeDataById(1);
        Match(net, mode.m_Id);
        net.Pvp((int) PT.PICK_POCKET_END, 3);
        // The reconnect's loading panel, as the hub holds it.
        UIMgr2D hub = Hub();
        hub.eventShieldPanel = new GameObject("shield").AddComponent<UIPanel>();
        GameObject inf = new GameObject("inf");
        inf.SetActive(false);
        hub.infPanelCtr = inf.AddComponent<InfPanelCtr>();
        ConnectLoadingCtr loading = hub.infPanelCtr.connectLoadingCtr = new GameObject("loading").AddComponent<ConnectLoadingCtr>();
        loading.dsp_UILabel = loading.gameObject.AddComponent<UILabel>();
        loading.offLineBtn = new GameObject("offline").AddComponent<UIButton>();

        net.Close();
        bool resumed = false;
        net.StartReconnect(true, () => resumed = true);
        Assert.True(NetTests.Fixture.StepUntil(() => nd.syncState == SyncState.RUNNING));
        new GameObject("PoolCtr").AddComponent<PoolCtr>().SnyncDataState_Enter();
        Assert.True(NetTests.Fixture.StepUntil(() => resumed));
        Assert.True(nd.resume_SyncData.playing);
        Assert.Equal(GameData.Instance().poolData.isFirst ? 0 : 1, nd.resume_SyncData.turn);
        Assert.Equal(3, nd.resume_SyncData.slefTargetPocketId);
        Assert.True(nd.resume_SyncData.roundLeftTime > 0);

        End(net, true);
        Assert.Equal(coin - mode.m_EntryFee + mode.m_Reward, Player.coin);
    }

    /// <summary>
    /// Auto-charge recharges a cue for its charge price: opened from the empty-cue dialog, which the
    /// menu's play shows for a spent cue, at once; then at the cue's last use in a won game. Refused
    /// for want of coins, it leaves the player's record as it was.
    /// </summary>
    [Fact]
    public void AutoChargeRechargesASpentCueAndACueAtItsLastUse()
    {
        NetMgr net = Login(true);
        CueData cue = CueOnSale(net);
        AssetData asset = GameData.Instance().assetData;
        OperationResponseDlgCtr dlg = Dialog();
        DealMgr.Instance().BuyCue(cue);
        Assert.True(NetTests.Fixture.StepUntil(() => asset.IsOwnCue(cue)));
        net.ChangeCue(cue.m_Id);
        VsModeData mode = VsModeData.GetVsModeDataById(1);
        for (int i = 0; i < cue.m_Durability; i++)
            Play(net, mode.m_Id, true);
        GameObject go = new GameObject("empty");
        go.AddComponent<UIWidget>();
        CueDurabilityDlgCtr empty = UIMgr2D.Instance().dlgPanelCtr.cueDurabilityDlgCtr = go.AddComponent<CueDurabilityDlgCtr>();
        empty.content = new GameObject("content");
        empty.dsp_UILabel = empty.durability_UILabel = empty.chargePrice_UILabel = go.AddComponent<UILabel>();
        empty.cueIcon_UISprite = new GameObject("icon").AddComponent<UISprite>();
        empty.property_UISprites = empty.bad_Property_UISprites = new[] { empty.cueIcon_UISprite, empty.cueIcon_UISprite, empty.cueIcon_UISprite, empty.cueIcon_UISprite };
        UIMgr2D.Instance().menuPanelCtr = new GameObject("menu").AddComponent<MenuPanelCtr>();
        UIMgr2D.Instance().menuPanelCtr.OnPlay8Ball_1v1();
        Assert.True(empty.M_IsVisible);
        long coin = Player.coin;

        empty.OnAutoRecharge();
        Assert.True(NetTests.Fixture.StepUntil(() => asset.GetDurability(cue) == cue.m_Durability));
        Assert.True(asset.IsCueAutoCharge(cue));
        Assert.Equal(coin - cue.m_Charge, Player.coin);

        for (int i = 1; i < cue.m_Durability; i++)
            Play(net, mode.m_Id, true);
        coin = Player.coin;
        Play(net, mode.m_Id, true);
        Assert.Equal(cue.m_Durability, asset.GetDurability(cue));
        Assert.Equal(coin - mode.m_EntryFee + mode.m_Reward - cue.m_Charge, Player.coin);

        // Refused: auto-charge closed, the cue spent by a lost all-in game that leaves no coins.
        // The menu's coin check comes first, so the dialog is shown as the menu shows it.
        DealMgr.Instance().CueChargeRequest(cue.m_Id, 2);
        Assert.True(NetTests.Fixture.StepUntil(() => !asset.IsCueAutoCharge(cue)));
        for (int i = 1; i < cue.m_Durability; i++)
            Play(net, mode.m_Id, true);
        Play(net, 0, false);
        Assert.Equal(0, Player.coin);
        empty.ShowIn(0.5f, cue);
        empty.OnAutoRecharge();
        Assert.True(NetTests.Fixture.StepUntil(() => dlg.operation_UILabel.text == "Open Cue Auto Charge Failed!"));
        // The player read again; the coins are marked unknown until the record comes.
        Player.coin = -1;
        net.GetPlayerData(Player.id, 0, Player.name);
        Assert.True(NetTests.Fixture.StepUntil(() => Player.coin == 0));
        Assert.Equal(0, asset.GetDurability(cue));
        Assert.False(asset.IsCueAutoCharge(cue));
    }

    /// <summary>
    /// The rank's last-week button tells a player with no game last week so.
    /// </summary>
    [Fact]
    public void LastWeekResultTellsAPlayerWithNoGamesThatWeekSo()
    {
        NetMgr net = Login(true);
        net.RankRequest();
        Assert.True(NetTests.Fixture.StepUntil(() => GameData.Instance().netData.rankData.valid));
        GameObject go = new GameObject("tip");
        go.AddComponent<UIWidget>();
        SpecialTipDlgCtr tip = Hub().dlgPanelCtr.specialTipDlgCtr = go.AddComponent<SpecialTipDlgCtr>();
        tip.content = go;
        tip.title_UILabel = tip.dsp_UILabel = new GameObject("dsp").AddComponent<UILabel>();
        RankTopGroupCtr top = new GameObject("top").AddComponent<RankTopGroupCtr>();
        top.lv_UILabel = top.name_UILabel = top.win_UILabel = top.rank_UILabel = top.leftTime_UILabel = new GameObject("label").AddComponent<UILabel>();
        top.flag_UISprite = top.icon_UISprite = new GameObject("sprite").AddComponent<UISprite>();
        top.prizes_UILabel = new[] { top.lv_UILabel, top.lv_UILabel, top.lv_UILabel };
        top.prizes_UISprite = new[] { top.icon_UISprite, top.icon_UISprite, top.icon_UISprite };
        top.UpdateUI(Var.TYPE_WORLD, true);

        top.OnLastWeekResult();
        Assert.Equal("There are no results available since you didn't play last week.", tip.dsp_UILabel.text);
    }

    /// <summary>
    /// The login answers from the client's version: today's client is let be, an older one (1.0.1)
    /// is sent to the update dialog.
    /// </summary>
    [Fact]
    public void AnOlderClientIsSentToTheUpdateDialog()
    {
        NetMgr net = Login(true);
        GameObject go = new GameObject("update");
        go.AddComponent<UIWidget>();
        VersionUpdateDlgCtr dlg = Hub().dlgPanelCtr.versionUpdateDlgCtr = go.AddComponent<VersionUpdateDlgCtr>();
        dlg.content = go;
        dlg.dsp_Title_UILabel = dlg.dsp_Content_UILabel = new GameObject("dsp").AddComponent<UILabel>();
        net.Login();
        Assert.True(NetTests.Fixture.StepUntil(net.IsLoginSuccessed));
        Assert.False(dlg.M_IsVisible);

        VersionMgr.CLIENT_VERSION = "1.0.1";
        net.Login();
        NetTests.Fixture.StepUntil(net.IsLoginSuccessed);
        VersionMgr.CLIENT_VERSION = "1.0.2";
        Assert.True(dlg.M_IsVisible);
    }
}
