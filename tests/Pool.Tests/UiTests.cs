using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Screens driven through their handlers, with the few widgets each one touches made here.
/// </summary>
public class UiTests
{
    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static T Widget<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// The settings dialog with what its show, hide and UpdateUI touch; its fades run on the
    /// widget on its own object.
    /// </summary>
    static SettingDlgCtr MakeSettingDlg()
    {
        GameData.Load();
        GameObject go = new GameObject("SettingDlg");
        go.AddComponent<UIWidget>();
        SettingDlgCtr dlg = go.AddComponent<SettingDlgCtr>();
        dlg.content = Child(go, "content");
        dlg.creditsContent = Child(go, "credits");
        dlg.commonContent = Child(go, "common");
        dlg.music_UISprite = Widget<UISprite>(go, "music");
        dlg.sound_UISprite = Widget<UISprite>(go, "sound");
        dlg.notif_UISprite = Widget<UISprite>(go, "notif");
        dlg.facebook_UISprite = Widget<UISprite>(go, "facebook");
        dlg.facebook_Btn = Widget<UIButton>(go, "facebookBtn");
        dlg.fb_Dsp_Title_UILabel = Widget<UILabel>(go, "fbTitle");
        dlg.fb_Dsp_Content_UILabel = Widget<UILabel>(go, "fbContent");
        return dlg;
    }

    /// <summary>
    /// A dialog opened on the play scene goes on its panel stack; back pops it and plays its hide
    /// (pop to 1.1, shrink to 0.4 with the fade, 0.7 s), after which it is hidden.
    /// </summary>
    [Fact]
    public void BackOnThePlaySceneHidesTheDialogOnTopOfItsPanelStack()
    {
        Engine.Reset();
        SettingDlgCtr dlg = MakeSettingDlg();
        GameObject sceneGo = new GameObject("PlaySceneCtr");
        // Left inactive: its Awake would set up the pool table and cameras.
        sceneGo.SetActive(false);
        PlaySceneCtr scene = sceneGo.AddComponent<PlaySceneCtr>();

        scene.AddPanel(dlg);
        dlg.ShowIn(0.5f);
        Step(60);
        Assert.True(dlg.M_IsVisible);
        Assert.Equal(1f, dlg.GetComponent<UIWidget>().alpha, 3);

        scene.OnBack();
        Assert.Null(scene.CurPanel());
        Step(30);
        Assert.True(dlg.gameObject.activeSelf);
        Step(30);
        Assert.False(dlg.gameObject.activeSelf);
        Assert.False(dlg.M_IsVisible);
        Assert.Equal(0.4f, dlg.content.transform.localScale.x, 3);
    }

    /// <summary>
    /// Cards stand 400 apart; a drag of 650 to the left rests nearest the third card (800), so on
    /// release the carousel springs there and selects it. A drag past the first card comes back
    /// to it.
    /// </summary>
    [Fact]
    public void MainCarouselSnapsToTheNearestCardAfterADrag()
    {
        Engine.Reset();
        MainGroupDragCtr drag = new GameObject("mainGroupDrag").AddComponent<MainGroupDragCtr>();
        drag.containerTf = Child(drag.gameObject, "container").transform;
        for (int id = 3; id >= 0; id--)
        {
            Widget<ScrollItem>(drag.containerTf.gameObject, "card" + id).id = id;
        }
        drag.Show(0);
        Step(5);

        drag.OnPress(true);
        drag.OnDrag(new Vector2(-300f, 0f));
        Step(1);
        drag.OnDrag(new Vector2(-350f, 0f));
        Step(1);
        drag.OnPress(false);
        Step(60);

        Assert.Equal(2, drag.M_CurSelectedId);
        Assert.Equal(800f, drag.GetOffset().x, 2);
        Assert.Equal(800f, drag.GetScrollItem(2).transform.localPosition.x, 2);

        drag.OnPress(true);
        drag.OnDrag(new Vector2(1500f, 0f));
        drag.OnPress(false);
        Step(60);
        Assert.Equal(0, drag.M_CurSelectedId);
        Assert.Equal(0f, drag.GetOffset().x, 2);
    }

    /// <summary>
    /// The sound switch flips the setting and its sprite; GameData.Save writes the records that
    /// the next launch loads.
    /// </summary>
    [Fact]
    public void SoundSwitchedOffInTheSettingsIsKeptBySave()
    {
        Engine.Reset();
        SettingDlgCtr dlg = MakeSettingDlg();
        SettingData setting = GameData.Instance().settingData;
        setting.soundOn = true;

        dlg.OnSound();
        GameData.Instance().Save();

        Assert.False(setting.soundOn);
        Assert.Equal(SpriteName.OFF_BTN, dlg.sound_UISprite.spriteName);
        Assert.False(RWData.Load<SettingData>(SettingData.prefsKey).soundOn);

        setting.soundOn = true;
        GameData.Instance().Save();
    }

    /// <summary>
    /// The loading screen of each scene change shows the next tip of the Tips table.
    /// </summary>
    [Fact]
    public void EachLoadingScreenShowsTheNextTip()
    {
        Engine.Reset();
        GameData.Load();
        UIMgr2D hub = new GameObject("ui").AddComponent<UIMgr2D>();
        GameObject go = new GameObject("LoadingPanel");
        LoadingPanelCtr panel = hub.loadingPanelCtr = go.AddComponent<LoadingPanelCtr>();
        panel.progress_Slider = Widget<UISlider>(go, "progress");
        panel.tips_UILabel = Widget<UILabel>(go, "tips");
        panel.progress_UISprite = panel.light_UISprite = Widget<UISprite>(go, "sprite");
        LoadingSceneController loading = new GameObject("LoadingSceneCtr").AddComponent<LoadingSceneController>();
        GameData.Instance().settingData.loadingTipId = 22;

        loading.PrepareLoading();
        Assert.Equal("Tips: Call the pocket for the 8 ball in call pocket modes.", panel.tips_UILabel.text);
        loading.PrepareLoading();
        Assert.Equal("Tips: Scratching the cue ball is a foul.", panel.tips_UILabel.text);
    }

    /// <summary>
    /// GameMgr woken once a run (before the login, whose frame loop reset drops its object), and a
    /// new device logged in to the server stand-in.
    /// </summary>
    static NetMgr Login()
    {
        if (ReferenceEquals(GameMgr.Instance(), null))
        {
            new GameObject("GameMgr").AddComponent<GameMgr>();
        }
        NetMgr net = ServerTests.Login(true);
        net.SetNetMsgCallback_MenuScene();
        return net;
    }

    /// <summary>
    /// The menu scene, found by its tag and entered as the current scene (its Enter, which starts
    /// the menu's panels, is left out).
    /// </summary>
    static MenuSceneCtr MenuScene()
    {
        GameObject go = new GameObject("MenuSceneCtr");
        go.tag = "MenuSceneCtr";
        MenuSceneCtr menu = go.AddComponent<MenuSceneCtr>();
        typeof(GameMgr).GetField("m_CurSceneCtr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameMgr.Instance(), menu);
        GameState.Instance().M_SceneState = SceneState.MENU;
        return menu;
    }

    /// <summary>
    /// An achievement and then a daily task claimed from their items on the menu. Each OK closes
    /// the result dialog with its content, shows the reward dialog and claims the item locally.
    /// </summary>
    [Fact]
    public void AnAchievementThenADailyTaskClaimedShowTheirRewardsAndStayClaimed()
    {
        Login();
        // A new user's achievements.
        GameData.Instance().achData = new AchData();
        AchievementMgr.Instance().Init();
        ServerTests.Dialog();
        MenuSceneCtr menu = MenuScene();
        UIMgr2D hub = UIMgr2D.Instance();
        DlgPanelCtr dlgs = hub.dlgPanelCtr;
        // Panels that back and the menu's refresh only ask whether they are shown; on a hidden
        // object, so they are not woken.
        GameObject idle = new GameObject("idle");
        idle.SetActive(false);
        dlgs.leaveDlgCtr = idle.AddComponent<LeaveDlgCtr>();
        dlgs.tipDlgCtr = idle.AddComponent<TipDlgCtr>();
        dlgs.connectFailedDlgCtr = idle.AddComponent<ConnectFailedDlgCtr>();
        dlgs.rateDlgCtr = idle.AddComponent<RateDlgCtr>();
        dlgs.versionUpdateDlgCtr = idle.AddComponent<VersionUpdateDlgCtr>();
        dlgs.shareDlgCtr = idle.AddComponent<ShareDlgCtr>();
        dlgs.offlineResultDlgCtr = idle.AddComponent<OfflineResultDlgCtr>();
        dlgs.cueDurabilityDlgCtr = idle.AddComponent<CueDurabilityDlgCtr>();
        dlgs.exitDlgCtr = idle.AddComponent<ExitDlgCtr>();
        dlgs.dailyBounsDlgCtr = idle.AddComponent<DailyBounsDlgCtr>();
        dlgs.avatarIconItemDlgCtr = idle.AddComponent<AvatarIconItemDlgCtr>();
        hub.infPanelCtr = idle.AddComponent<InfPanelCtr>();
        hub.infPanelCtr.tutorialGroupCtr = idle.AddComponent<TutorialGroupCtr>();
        hub.menuPanelCtr = idle.AddComponent<MenuPanelCtr>();
        hub.menuPanelCtr.topGroupCtr = idle.AddComponent<TopGroupCtr>();
        hub.menuPanelCtr.mainGroupCtr = idle.AddComponent<MenuMainGroupCtr>();
        BottomGroupCtr bottom = hub.menuPanelCtr.bottomGroupCtr = idle.AddComponent<BottomGroupCtr>();
        bottom.dailyBouns_Btn = bottom.slot_Btn = bottom.dailyTask_Btn = bottom.rank_Btn = bottom.ach_Btn = bottom.shop_Btn = idle.AddComponent<UIButton>();

        GameObject go = new GameObject("RewardDlg");
        go.AddComponent<UIWidget>();
        RewardDlgCtr reward = dlgs.rewardDlgCtr = go.AddComponent<RewardDlgCtr>();
        reward.content = Child(go, "content");
        reward.itemIcon_UISprite = Widget<UISprite>(go, "icon");
        reward.itemNum_UILabel = reward.dsp_UILabel = Widget<UILabel>(go, "label");

        // The daily task page, under the dialogs, makes its items from the item prefab.
        go = new GameObject("DailyTaskItem");
        DailyTaskItem prefab = go.AddComponent<DailyTaskItem>();
        prefab.name_UILabel = prefab.des_UILabel = prefab.progressNum_UILabel = prefab.bounsNum_UILabel = Widget<UILabel>(go, "label");
        prefab.progress_Fg_UISprite = prefab.collect_UISprite = prefab.completed_UISprite = prefab.collectBg_UIsprite = prefab.bounsIcon_UISprite = Widget<UISprite>(go, "sprite");
        prefab.progress_UISiler = Widget<UISlider>(go, "progress");
        prefab.collectBtn = Widget<UIButton>(go, "collect");
        ResourceMgr.Instance().M_ObjResourceMgr.m_DailyTaskItem_Prefab = go;
        DailyTaskGroupCtr page = hub.infPanelCtr.dailyTaskGroupCtr = new GameObject("DailyTaskGroup").AddComponent<DailyTaskGroupCtr>();
        page.itemsTf = page.transform;
        page.Init();
        menu.AddPanel(page);

        go = new GameObject("AchItem");
        AchItem achItem = go.AddComponent<AchItem>();
        achItem.name_UILabel = achItem.des_UILabel = achItem.collect_Num = Widget<UILabel>(go, "label");
        UISprite sprite = Widget<UISprite>(go, "sprite");
        achItem.progress_UIWidget = achItem.collect_UISprite = achItem.complete_UISprite = achItem.collect_Icon = sprite;
        achItem.stars_UISprite = new[] { sprite, sprite, sprite };

        // Progress to the first target of an achievement and of a task.
        Achievement ach = AchievementMgr.Instance().achs[0];
        ach.Test_SetNum(ach.TargetNum);
        ach.CheckUnlock();
        DailyTask task = DailyTaskMgr.Instance().tasks[0];
        task.Test_SetNum(task.TargetNum);
        task.CheckUnlock();
        page.UpdateAllItems();

        achItem.UpdateUI(ach);
        achItem.OnCollect();
        Assert.True(NetTests.Fixture.StepUntil(() => reward.M_IsVisible));
        Assert.Equal(3, ach.State);
        reward.OnOK();
        Assert.True(NetTests.Fixture.StepUntil(() => !reward.M_IsVisible));

        page.GetComponentsInChildren<DailyTaskItem>(true)[0].OnCollect();
        Assert.True(NetTests.Fixture.StepUntil(() => reward.M_IsVisible));
        Assert.True(task.IsCompleted);

        // A list with nothing in it closes the dialog at once, and it no longer says it is showing.
        reward.StartShowRewardData(new System.Collections.Generic.List<RewardDlgData>());
        Assert.False(reward.IsShowing);
    }

    /// <summary>
    /// The reveal of a match takes that match's fee from the coins shown: Beginner's (50) first
    /// after login, then Junior's (100).
    /// </summary>
    [Fact]
    public void EachMatchRevealTakesItsOwnModesEntryFee()
    {
        NetMgr net = Login();
        new GameObject("ui").AddComponent<UIMgr2D>();
        MenuScene();
        GameObject go = new GameObject("VSMatchGroup");
        // Hidden until shown.
        go.SetActive(false);
        go.AddComponent<UIWidget>();
        VSMatchGroupCtr vs = go.AddComponent<VSMatchGroupCtr>();
        vs.vsIcon = Child(go, "vsIcon");
        vs.vsContent = Child(go, "vsContent");
        vs.cancleBtn = Child(go, "cancel");
        vs.oppo_SearchIocn_Node = Child(go, "search");
        vs.oppo_Icon_Node = Child(go, "oppoIcon");
        UILabel label = Widget<UILabel>(go, "label");
        vs.self_Name_UILabel = vs.self_Lv_UILabel = vs.oppo_Name_UILabel = vs.oppo_Lv_UILabel = vs.coin_UILabel = vs.matchTime_UILabel = label;
        UISprite sprite = Widget<UISprite>(go, "sprite");
        vs.self_Icon_UISprite = vs.oppo_Icon_UISprite = vs.oppo_Lv_UISprite = vs.ruleDsp_UILabel = sprite;
        vs.entryFee_UISprites = new[] { sprite, sprite };
        vs.entryFee_UILabels = new[] { label, label };
        PlayerData player = GameData.Instance().playerData;

        foreach (int id in new[] { 1, 2 })
        {
            VsModeData mode = VsModeData.GetVsModeDataById(id);
            GameData.Instance().poolData.SetVsModeData(mode);
            net.Match();
            Assert.True(NetTests.Fixture.StepUntil(() => GameData.Instance().netData.matchState == MatchState.SUCCESS));
            long coin = player.coin;
            vs.ShowIn(1f);
            Step(1);
            Assert.Equal(coin - mode.m_EntryFee, player.coin);
            // The VS icon's move (1 s), then the fees' (0.5 s); the coin effect after them is not
            // built here.
            Step(90);
        }
    }
}
