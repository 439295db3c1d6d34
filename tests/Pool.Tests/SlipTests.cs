using System;
using System.IO;
using System.Reflection;
using com.zenradex.proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Plain slips that gave a player a wrong result (a loop stopping short, a signed speed read as a
/// magnitude, a value overwritten, a missing AI, reversed medals, a price or flag read from the
/// wrong field, a tip advanced twice, a reason left hidden), each through the code that had it:
/// rules, AI and camera, then the UI handlers with the few widgets each one touches.
/// </summary>
public class SlipTests
{
    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    static T Widget<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static void Fresh()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        GameData.Load();
        GameState.Init();
    }

    /// <summary>A rack with every ball off the table except the given ones, at (0,0).</summary>
    static PoolBall[] Rack(params int[] left)
    {
        PoolBall[] balls = new PoolBall[16];
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i] = new PoolBall { id = i, scale = PoolRule.BALL_RADIUS, isAvailable = Array.IndexOf(left, i) >= 0 };
        }
        return balls;
    }

    // ---- rules and AI ----

    [Fact]
    public void OnAnOpenTableTheEightIsNoTargetWhileBallFifteenIsLeft()
    {
        EightBallVsRule rule = new EightBallVsRule();
        VSRule.GameRoundState rs = (VSRule.GameRoundState) rule.createRoundState();
        rs.campstate = PoolRule.CAMP_STATE_OPEN;

        Assert.False(rule.isAvailableTarget(rs, Rack(0, 8, 15), 8));
        Assert.True(rule.isAvailableTarget(rs, Rack(0, 8), 8));
    }

    [Fact]
    public void ABallRollingTowardMinusXOrMinusYIsMoving()
    {
        Assert.True(new PoolBall { vx = -300f }.IsMoving());
        Assert.True(new PoolBall { vy = -300f }.IsMoving());
        Assert.False(new PoolBall { vx = -4f, vy = 4f }.IsMoving());
    }

    class BankProbe : PoolAIBase
    {
        public BankProbe() : base(null) { }
        public float Bank(PoolBall[] balls, int ind, int hole) { return checkPotByBlocker(balls, ind, hole); }
        public float BankHit(PoolBall[] balls, int ind) { return checkShotByBlocker(balls, ind); }
    }

    [Fact]
    public void TheAIBanksOffACushionButNotWhereTheContactIsInAPocket()
    {
        PoolBall[] balls = Rack(0, 1);
        balls[1].y = 200f;
        // Ball 1 at (0,200) to the top side pocket (point 3): the only bank sends the cue ball from (0,0) straight down to the bottom cushion at (0,-466.7), 28.6 from point 12 (0,-495.3), the bottom side pocket, which j < 6 never tested.
        Assert.Equal(-1f, new BankProbe().Bank(balls, 1, 3));

        // Off a long cushion, away from the pockets: a bank hit from (-700,0) on ball 1 at
        // (600,300), and a bank pot from (-120,-130) of ball 1 at (800,-350) into the bottom
        // right pocket (point 9). The path from the mirrored cue ball crosses that cushion.
        balls[0].x = -700f;
        balls[1].x = 600f;
        balls[1].y = 300f;
        Assert.True(new BankProbe().BankHit(balls, 1) > 0);
        balls[0].x = -120f;
        balls[0].y = -130f;
        balls[1].x = 800f;
        balls[1].y = -350f;
        Assert.True(new BankProbe().Bank(balls, 1, 9) > 0);
    }

    /// <summary>
    /// A fresh PoolCtr with what StartGame reaches before the play HUD: GameMgr (asked whether a
    /// game is on), ball prefabs, the nodes, the 3D camera, the aim ball and the pocket marks.
    /// </summary>
    static PoolCtr MakePoolCtr(int poolType)
    {
        Fresh();
        // Woken once a run, as in the game: each wake registers NetMgr's message callback again.
        if (ReferenceEquals(GameMgr.Instance(), null))
        {
            new GameObject("GameMgr").AddComponent<GameMgr>();
        }
        ObjResourceMgr res = ResourceMgr.Instance().M_ObjResourceMgr;
        BallCtr ball = new GameObject("Ball").AddComponent<BallCtr>();
        ball.ballRenderer = ball.gameObject.AddComponent<Renderer>();
        res.m_Ball_Prefab = ball.gameObject;
        res.m_BallShadow_Prefab = new GameObject("BallShadow");
        res.m_BallLight_Prefab = new GameObject("BallLight");

        GameObject sceneGo = new GameObject("PlaySceneCtr");
        sceneGo.SetActive(false);
        PlaySceneCtr scene = sceneGo.AddComponent<PlaySceneCtr>();
        scene.camera3D = new GameObject("Camera3D").AddComponent<Camera>();
        scene.camera3D.gameObject.AddComponent<CameraSF>();

        GameObject go = new GameObject("PoolCtr");
        PoolCtr ctr = go.AddComponent<PoolCtr>();
        ctr.playSceneCtr = scene;
        ctr.ballsNode = new GameObject("Balls").transform;
        ctr.ballMoveBox = new GameObject("BallMoveBox");
        ctr.aimBallCtr = Widget<AimBallCtr>(go, "AimBall");
        ctr.pocketPickCtr = Widget<PocketPickCtr>(go, "PocketPick");
        ctr.pocketPickCtr.pickRenderers = new Renderer[0];

        PoolData data = GameData.Instance().poolData;
        data.poolType = poolType;
        data.lastPoolType = -1;
        data.isNetVs = false;
        ctr.Init();
        return ctr;
    }

    [Fact]
    public void TheTutorialOnAFreshTableReachesItsFirstRound()
    {
        PoolCtr ctr = MakePoolCtr(PoolType.TUTORIAL);

        Exception e = Record.Exception(() => ctr.StartGame());

        // The round's Enter goes on into the play HUD, which is not built here; the game got there.
        Assert.Contains("Round_WaittingState_Enter", e.StackTrace);
        Assert.True(ctr.IsCanResponseUIState);
    }

    [Fact]
    public void TheAIsCameraPitchWithNoPocketEasesToTheCurrentPitch()
    {
        PoolCtr ctr = MakePoolCtr(PoolType.EIGHTBALL);
        // As above, the round stops at the play HUD; the table and the AI are up by then.
        Record.Exception(() => ctr.StartGame());
        // The AI has no accessor; AimState eases its pitch toward targetPitch.
        PoolAIBase ai = (PoolAIBase) typeof(PoolCtr).GetField("m_PoolAI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctr);
        ai.targetPitch = 70f;

        ctr.AIAdjustPitch();

        Assert.Equal(ctr.CSf.Pitch, ai.targetPitch);
    }

    // ---- UI handlers ----

    [Fact]
    public void TheTopThreeRowsShowTheirOwnMedals()
    {
        Fresh();
        GameObject go = new GameObject("RankItem");
        RankItem item = go.AddComponent<RankItem>();
        item.rankId_UISprite = Widget<UISprite>(go, "medal");
        item.bg_UISprite = item.flag_UISprite = Widget<UISprite>(go, "sprite");
        item.rankId_UILabel = item.lv_UILabel = item.name_UILabel = item.weeklyWinnings_UILabel = Widget<UILabel>(go, "label");
        WeekScoreItem score = new WeekScoreItem("p1", "Ann", 3, 5000, 0);

        item.UpdateUI(score);
        Assert.Equal("no1_Icon", item.rankId_UISprite.spriteName);
        item.id = 2;
        item.UpdateUI(score);
        Assert.Equal("no3_Icon", item.rankId_UISprite.spriteName);
    }

    /// <summary>The hub with the operation dialog, where a charge request shows its progress.</summary>
    static OperationResponseDlgCtr MakeOperationDlg()
    {
        UIMgr2D hub = new GameObject("UIMgr2D").AddComponent<UIMgr2D>();
        hub.dlgPanelCtr = Widget<DlgPanelCtr>(hub.gameObject, "DlgPanel");
        GameObject go = new GameObject("OperationResponseDlg");
        go.AddComponent<UIWidget>();
        OperationResponseDlgCtr dlg = go.AddComponent<OperationResponseDlgCtr>();
        dlg.contentCtr = Widget<OperaitonDlgContentCtr>(go, "content");
        dlg.contentCtr.gameObject.AddComponent<UIWidget>();
        dlg.title_UILabel = Widget<UILabel>(go, "title");
        dlg.operation_UILabel = Widget<UILabel>(go, "operation");
        dlg.result_UILabel = Widget<UILabel>(go, "result");
        dlg.itemNum_UILabel = Widget<UILabel>(go, "itemNum");
        dlg.resultContent = Widget<UIWidget>(go, "resultContent").gameObject;
        dlg.okBtn = Widget<UIWidget>(go, "ok").gameObject;
        dlg.loadingIcon = Widget<UIWidget>(go, "loading").gameObject;
        hub.dlgPanelCtr.operationResponseDlgCtr = dlg;
        return dlg;
    }

    // Cue 1 sells for 500 coins and recharges for 15: a player with 100 coins can recharge it.

    [Fact]
    public void TheEmptyCueDialogRechargesForTheChargeShown()
    {
        Fresh();
        OperationResponseDlgCtr operation = MakeOperationDlg();
        GameObject go = new GameObject("CueDurabilityDlg");
        go.AddComponent<UIWidget>();
        CueDurabilityDlgCtr dlg = go.AddComponent<CueDurabilityDlgCtr>();
        dlg.content = Widget<UIWidget>(go, "content").gameObject;
        dlg.dsp_UILabel = dlg.durability_UILabel = Widget<UILabel>(go, "label");
        dlg.chargePrice_UILabel = Widget<UILabel>(go, "charge");
        UISprite sprite = Widget<UISprite>(go, "sprite");
        dlg.cueIcon_UISprite = sprite;
        dlg.property_UISprites = dlg.bad_Property_UISprites = new UISprite[] { sprite, sprite, sprite, sprite };
        GameData.Instance().playerData.coin = 100;
        dlg.ShowIn(0.5f, CueData.GetCueDataById(1));
        Step(30);
        Assert.Equal("15", dlg.chargePrice_UILabel.text);

        dlg.OnRecharge();
        Step(60);

        Assert.False(dlg.M_IsVisible);
        Assert.True(operation.M_IsVisible);
        Assert.Equal("Cue Charging...", operation.operation_UILabel.text);
    }

    [Fact]
    public void TheCueBackRechargesForTheChargeShown()
    {
        Fresh();
        OperationResponseDlgCtr operation = MakeOperationDlg();
        CueData cue = CueData.GetCueDataById(1);
        GameData.Instance().assetData.AddCue(cue);
        GameData.Instance().assetData.Get_DDCue(1).durability = 0;
        GameData.Instance().playerData.coin = 100;
        GameObject go = new GameObject("CueItemBack");
        // Filled while its card shows the front, so the buy button is left alone.
        go.SetActive(false);
        CueItemBack back = go.AddComponent<CueItemBack>();
        back.buyBtn = Widget<CueBuyBtn>(go, "buy");
        back.durabilityProgress_UISprite = back.autoCharge_UISprite = Widget<UISprite>(go, "sprite");
        back.rechargePrice_UILabel = Widget<UILabel>(go, "charge");
        back.durability_UILabel = back.coinDown_UILabel = back.expUp_UILabel = back.force_UILabel
            = back.aim_UILabel = back.spin_UILabel = back.time_UILabel = Widget<UILabel>(go, "label");
        back.autoRecharge_UIBtn = back.charge_UIBtn = Widget<UIButton>(go, "btn");
        back.UpdateUI(cue);
        go.SetActive(true);
        Assert.Equal("15", back.rechargePrice_UILabel.text);

        back.OnRecharge();

        Assert.True(operation.M_IsVisible);
        Assert.Equal("Cue Charging...", operation.operation_UILabel.text);
        // GameData lives for the whole run.
        GameData.Instance().assetData.cues.Remove(cue.m_KeyId);
    }

    [Fact]
    public void FinishingATipAdvancesToTheNextTipOnly()
    {
        Fresh();
        GameObject go = new GameObject("HelpInfoGroup");
        HelpInfoGroupCtr help = go.AddComponent<HelpInfoGroupCtr>();
        help.helpBtn = new GameObject("helpBtn");
        help.boxCollider = go.AddComponent<BoxCollider>();
        help.items = new HelpItemCtr[5];
        for (int i = 0; i < help.items.Length; i++)
        {
            help.items[i] = Widget<HelpItemCtr>(go, "tip" + i);
            help.items[i].widget = help.items[i].gameObject.AddComponent<UIWidget>();
        }
        SettingData setting = GameData.Instance().settingData;
        setting.helpItemTipId = Var.HELP_FINEADJUST;
        help.ShowTip();
        help.ShowTip();

        help.HandleCurTip(Var.HELP_FINEADJUST);

        Assert.Equal(Var.HELP_FINEADJUST + 1, setting.helpItemTipId);
    }

    [Fact]
    public void TheOfferHidesItsAdFreeBadgeForAPlayerWhoBoughtAdFree()
    {
        Fresh();
        GameObject go = new GameObject("LimitedTimeDlg");
        LimitedTimeDlgCtr dlg = go.AddComponent<LimitedTimeDlgCtr>();
        dlg.item0 = Widget<LimitedTimeItem0>(go, "item0");
        dlg.item1 = Widget<LimitedTimeItem1>(go, "item1");
        dlg.item2 = Widget<LimitedTimeItem2>(go, "item2");
        dlg.item2.coinNum_UILable = dlg.item2.dsp_UILabel = Widget<UILabel>(dlg.item2.gameObject, "label");
        dlg.adFree_UISprite = Widget<UISprite>(go, "adFree");
        dlg.originalPrice_UISprite = dlg.price_UISprite = dlg.discount_UISprite = Widget<UISprite>(go, "price");
        dlg.leftTime_UILable = dlg.dsp_UILabel = Widget<UILabel>(go, "label");
        GameData.Instance().settingData.limitedTimeProgress = 2;
        GameData.Instance().playerData.other_data.adFree = true;

        dlg.UpdateUI();

        Assert.False(dlg.adFree_UISprite.gameObject.activeSelf);
        GameData.Instance().playerData.other_data.adFree = false;
    }

    [Fact]
    public void ABuyOfAnOwnedItemShowsItsReason()
    {
        Fresh();
        OperationResponseDlgCtr dlg = MakeOperationDlg();
        dlg.ShowIn(0.5f, (int) OperationTypeTag.BuyTag);
        CCBuyItemResponse res = CCBuyItemResponse.CreateBuilder().SetResult((int) CCBuyItemResponse.Types.RESULT.ALREADY_HAVE).Build();

        dlg.OnResponse_BuyItem(res, false);

        Assert.Equal("Item has owned.", dlg.result_UILabel.text);
        Assert.True(dlg.result_UILabel.gameObject.activeSelf);
    }

    [Fact]
    public void ALinkWhoseProfileUpdateFailedSaysItFailed()
    {
        Fresh();
        OperationResponseDlgCtr dlg = MakeOperationDlg();
        dlg.ShowIn(0.5f, (int) OperationTypeTag.FacebookLinkTag);
        CCFacebookLinkResponse res = CCFacebookLinkResponse.CreateBuilder().SetResult((int) CCFacebookLinkResponse.Types.RESULT.UPDATE_PLAYER_FAILIED).Build();

        Exception e = Record.Exception(() => dlg.OnResponse_FacebookLink(res));

        // Its last step refreshes the menu hub (UIMgr2D.UpdateUI_Out), which is not built here.
        Assert.Contains("UIMgr2D.UpdateUI_Out", e.StackTrace);
        Assert.Equal("Link Failed!", dlg.operation_UILabel.text);
        Assert.True(dlg.result_UILabel.gameObject.activeSelf);
    }
}
