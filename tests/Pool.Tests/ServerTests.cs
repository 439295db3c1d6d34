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
        NetData nd = GameData.Instance().netData;
        GameData.Instance().poolData.SetVsModeData(VsModeData.GetVsModeDataById(contestType));
        net.Match();
        Assert.True(NetTests.Fixture.StepUntil(() => nd.matchState == MatchState.SUCCESS));
        net.SetNetMsgCallback_PlayScene();
        nd.winData.Init();
        net.Win(win ? 0 : 1);
        Assert.True(NetTests.Fixture.StepUntil(() => nd.winData.isValid));
    }

    /// <summary>
    /// The operation dialog with the widgets its handlers touch.
    /// </summary>
    internal static OperationResponseDlgCtr Dialog()
    {
        GameState.Init();
        UIMgr2D hub = new GameObject("ui").AddComponent<UIMgr2D>();
        hub.dlgPanelCtr = new GameObject("dlg").AddComponent<DlgPanelCtr>();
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
        hub.dlgPanelCtr.operationResponseDlgCtr = dlg;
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
}
