using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Games started as the menu starts them (GameMgr.EnterScene_Play → PlaySceneCtr.Enter →
/// PoolCtr.StartGame), on a play scene and HUD built from their fields as the scene wires them.
/// </summary>
public class PlaySceneTests
{
    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// A component as a scene holds it: each empty public object field points at the parent that
    /// holds its type (of the game's own), else gets a child of its own, wired the same way down to the given depth
    /// (arrays stay empty); the tree wakes once it is whole.
    /// </summary>
    static T Scene<T>(GameObject parent, string name, int depth) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T c = (T) Wire(go, typeof(T), depth);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.SetActive(true);
        return c;
    }

    /// <summary>A panel whose parts are hidden until it shows them.</summary>
    static T Hidden<T>(T panel) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Component part = f.GetValue(panel) as Component;
            if (part != null)
            {
                part.gameObject.SetActive(false);
            }
        }
        return panel;
    }

    static Component Wire(GameObject go, Type type, int depth)
    {
        Component c = (Component) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        // A panel fades the widget on its own object.
        if (c is AnimationPanel)
        {
            go.AddComponent<UIWidget>();
        }
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (depth == 0 || f.GetValue(c) != null || f.FieldType.IsAbstract)
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                continue;
            }
            Component up = null;
            for (Transform t = go.transform.parent; t != null && up == null && f.FieldType.Assembly == typeof(PoolCtr).Assembly; t = t.parent)
            {
                up = (Component) typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(f.FieldType).Invoke(t.gameObject, null);
            }
            GameObject child = up != null ? null : new GameObject(f.Name);
            if (child != null)
            {
                child.transform.parent = go.transform;
            }
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, child);
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                f.SetValue(c, up ?? (f.FieldType == typeof(Transform) ? child.transform : Wire(child, f.FieldType, depth - 1)));
            }
        }
        return c;
    }

    /// <summary>
    /// The play scene with the ball prefabs, the HUD with the menu panel whose buttons start the
    /// games, the tips it shows and the 2D camera looking down on the table.
    /// </summary>
    static PlaySceneCtr Build()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        // Woken once a run, as in the game: each wake registers NetMgr's message callback again.
        if (ReferenceEquals(GameMgr.Instance(), null))
        {
            new GameObject("GameMgr").AddComponent<GameMgr>();
            Step(1);
        }
        ObjResourceMgr res = ResourceMgr.Instance().M_ObjResourceMgr;
        res.m_Ball_Prefab = Scene<BallCtr>(null, "Ball", 1).gameObject;
        res.m_BallShadow_Prefab = new GameObject("BallShadow");
        res.m_BallLight_Prefab = Scene<BallLightCtr>(null, "BallLight", 1).gameObject;
        res.m_BallSlot_Prefab = Scene<BallSlot>(null, "BallSlot", 2).gameObject;
        UIMgr2D hub = Scene<UIMgr2D>(null, "UIMgr2D", 0);
        // The UI root's panel, which every widget sits in.
        hub.gameObject.AddComponent<UIPanel>();
        hub.menuPanelCtr = Scene<MenuPanelCtr>(hub.gameObject, "MenuPanel", 0);
        hub.playPanelCtr = Scene<PlayPanelCtr>(hub.gameObject, "PlayPanel", 3);
        hub.infPanelCtr = Scene<InfPanelCtr>(hub.gameObject, "InfPanel", 0);
        hub.infPanelCtr.netStateCtr = Scene<NetStateCtr>(hub.infPanelCtr.gameObject, "NetState", 1);
        hub.infPanelCtr.playStrenghtenTip = Scene<DynamicTipWidget>(hub.infPanelCtr.gameObject, "PlayTip", 2);
        hub.infPanelCtr.gameTip = Scene<DynamicTipWidget>(hub.infPanelCtr.gameObject, "GameTip", 2);
        // NGUI leaves the camera of the last touch here: the UI camera.
        UICamera.currentCamera = Scene<Camera>(hub.gameObject, "UICamera", 0);
        UICamera.currentTouch = new UICamera.MouseOrTouch();
        // The force bar's atlas, with a sprite of each cue.
        UIAtlas atlas = hub.gameObject.AddComponent<UIAtlas>();
        foreach (CueData cue in CueData.datas)
        {
            ((List<UISpriteData>) typeof(UIAtlas).GetField("mSprites", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(atlas)).Add(new UISpriteData { name = "Cue" + cue.m_Id, height = 40 });
        }
        hub.playPanelCtr.forceCtr.cue_UISprite.atlas = atlas;

        PlaySceneCtr scene = Scene<PlaySceneCtr>(null, "PlaySceneCtr", 3);
        scene.gameObject.tag = "PlaySceneCtr";
        Wire(scene.camera3D.gameObject, typeof(CameraSF), 1);
        scene.camera2D.orthographic = true;
        scene.camera2D.transform.position = new Vector3(0f, 100f, 0f);
        scene.camera2D.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
        // The cue ball's selection box, on its layer, a little wider than the ball.
        scene.poolCtr.ballMoveBox.AddComponent<BoxCollider>();
        scene.poolCtr.ballMoveBox.layer = LayerMask.NameToLayer(MLayer.MoveSelectBox);
        scene.poolCtr.ballMoveBox.transform.localScale = new Vector3(8f, 8f, 8f);
        // A new scene: its PoolCtr has built no balls yet.
        GameData.Instance().poolData.lastPoolType = -1;
        return scene;
    }

    /// <summary>A game started from the menu, with what the frames log kept in the log.</summary>
    static void Play(Action start, StringWriter log)
    {
        Console.SetError(log);
        start();
        Step(10);
    }

    static void EndLog()
    {
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
    }

    [Fact]
    public void OfflineGameShowsTheCueAndReachesItsFirstAim()
    {
        StringWriter log = new StringWriter();
        PlaySceneCtr scene = Build();
        Play(UIMgr2D.Instance().menuPanelCtr.OfflineVs_8Ball_WithAI, log);
        Step(50);
        EndLog();

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(scene.poolCtr.IsCanResponseUIState);
        // The player breaks: of the two cues only the player's shows.
        Transform[] shown = scene.poolCtr.cueCtr.gameObject.GetComponentsInChildren<Transform>();
        Assert.Equal(2, shown.Length);
        Assert.Equal("Cue" + GameData.Instance().poolData.GetCueId(true), shown[1].name);
    }

    /// <summary>A touch of the play screen's drag panel at a point of the table, in its camera.</summary>
    static void Touch(PlaySceneCtr scene, bool down, float x, float y)
    {
        MoveTouch(scene, x, y);
        scene.poolCtr.GetComponentInChildren<PlayDragPanelCtr>().OnPress(down);
    }

    static void MoveTouch(PlaySceneCtr scene, float x, float y)
    {
        Vector3 p = scene.camera2D.WorldToScreenPoint(PoolEngineMiddleware.Engine2Real_Pot(new Vector3(x, y, 0f)));
        UICamera.currentTouch.pos = new Vector2(p.x, p.y);
    }

    /// <summary>
    /// In a two-player game a shot that hits no ball, taken while the break area flashes, gives the
    /// other player the ball in hand: a touch away from the cue ball picks nothing, a touch on it
    /// picks it, a drag puts it on a free spot and the player shoots from there.
    /// </summary>
    [Fact]
    public void BallInHandIsPickedDraggedToAFreeSpotAndShot()
    {
        StringWriter log = new StringWriter();
        PlaySceneCtr scene = Build();
        Play(UIMgr2D.Instance().menuPanelCtr.Offline_8Ball_WithPlayer, log);
        scene.poolCtr.gameObject.AddComponent<PlayDragPanelCtr>();
        PoolTable table = scene.poolCtr.M_PoolTable;
        VSRule.GameRoundState rs = (VSRule.GameRoundState) table.getRoundState();
        for (int i = 2; i < table.balls.Length; i++)
        {
            table.balls[i].isAvailable = i == 8;
            table.balls[i].SetVisible(i == 8);
        }
        table.balls[0].SetPosition(-400f, 0f);
        table.balls[1].SetPosition(400f, 300f);
        table.balls[8].SetPosition(400f, -300f);
        // At the break a touch on the cue ball flashes the break area; a shot before the flash ends
        // hides the area, and the flash's end turns its light off.
        Renderer area = scene.poolCtr.breakOffArea.AddComponent<Renderer>();
        Step(1);
        Touch(scene, true, -400f, 0f);
        Touch(scene, false, -400f, 0f);
        rs.campstate = PoolRule.CAMP_STATE_OPEN;
        // The cue still points along the table, between the two balls.
        scene.Strick(0.3f);
        for (int i = 0; i < 3600 && !scene.poolCtr.IsCanResponseUIState; i++)
        {
            Step(1);
        }
        Assert.False(area.enabled);
        Assert.Equal(1, rs.currentPlayer);
        Assert.True(rs.isFreeBall);
        float x = table.balls[0].x, y = table.balls[0].y;

        Touch(scene, true, x + 200f, y);
        scene.OnPlayDragPanel_Drag(new Vector2(10f, 0f));
        Touch(scene, false, x + 200f, y);
        Assert.Equal(x, table.balls[0].x);
        Assert.False(scene.poolCtr.CueVisible);

        Touch(scene, true, x, y);
        MoveTouch(scene, -600f, 200f);
        scene.OnPlayDragPanel_Drag(new Vector2(10f, 0f));
        Touch(scene, false, -600f, 200f);
        Step(1);
        EndLog();

        Assert.Equal(-600f, table.balls[0].x, 1);
        Assert.Equal(200f, table.balls[0].y, 1);
        Assert.True(scene.PullCue(0.5f));
        scene.Strick(0.5f);
        Assert.True(scene.poolCtr.IsRunningState);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>NGUI's delivery of an event to a widget's handler.</summary>
    static void Send(Component c, string handler, object arg)
    {
        c.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new[] { arg });
    }

    /// <summary>
    /// The cue turned toward a point of the table, then the power bar pulled and released; the
    /// frames run until the balls stop.
    /// </summary>
    static void ShootAt(PlaySceneCtr scene, float x, float y, float pull)
    {
        PoolCtr ctr = scene.poolCtr;
        Vector3 ball = ctr.CueBallCtr.transform.position;
        Vector3 dir = ctr.ballsNode.TransformPoint(PoolEngineMiddleware.Engine2Real_Pot(new Vector3(x, y, 0f))) - ball;
        dir.y = 0f;
        ctr.cueCtr.transform.position = ball - dir.normalized * 10f;
        Step(1);
        ForceCtr force = UIMgr2D.Instance().playPanelCtr.forceCtr;
        Send(force, "OnPress", true);
        Send(force, "OnDrag", new Vector2(0f, -pull));
        Send(force, "OnPress", false);
        for (int i = 0; i < 3600 && !ctr.IsCanResponseUIState; i++)
        {
            Step(1);
        }
    }

    /// <summary>
    /// The first start's tutorial: in 3D a miss keeps its step; potting ball 1 moves on to the 2D
    /// step with ball 1 at a pocket, and potting it there ends the tutorial at the menu.
    /// </summary>
    [Fact]
    public void TutorialGoesOnFrom3DTo2DAndEndsAtTheMenu()
    {
        StringWriter log = new StringWriter();
        PlaySceneCtr scene = Build();
        InfPanelCtr inf = UIMgr2D.Instance().infPanelCtr;
        TutorialGroupCtr tutorial = inf.tutorialGroupCtr = Scene<TutorialGroupCtr>(inf.gameObject, "Tutorial", 1);
        tutorial.steps = new TutorialStep[] { Scene<TutorialStep>(tutorial.gameObject, "Step0", 0), Scene<TutorialStep>(tutorial.gameObject, "Step1", 0) };
        tutorial.steps[1].stepId = 1;
        // The menu the tutorial was started from, and goes back to.
        UIMgr2D.Instance().menuPanelCtr = Hidden(Scene<MenuPanelCtr>(UIMgr2D.Instance().gameObject, "Menu", 3));
        UIMgr2D.Instance().eventShieldPanel = Scene<UIPanel>(UIMgr2D.Instance().gameObject, "EventShield", 0);
        UIMgr2D.Instance().dlgPanelCtr = Hidden(Scene<DlgPanelCtr>(UIMgr2D.Instance().gameObject, "Dlg", 2));
        MenuSceneCtr menu = Scene<MenuSceneCtr>(null, "MenuSceneCtr", 1);
        menu.gameObject.tag = "MenuSceneCtr";
        AnimationSceneCtr animation = Scene<AnimationSceneCtr>(null, "AnimationSceneCtr", 0);
        animation.gameObject.tag = "AnimationSceneCtr";
        animation.cameraWatchCtr = Scene<CameraWatchCtr>(animation.gameObject, "CameraWatch", 1);
        animation.cameraWatchCtr.playCamera.gameObject.AddComponent<Animation>();
        typeof(MenuSceneCtr).GetField("m_IsFirstShow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, false);
        GameData.Instance().settingData.isTutorialOver = false;
        GameData.Instance().netData.playOnOffline = true;
        Play(UIMgr2D.Instance().menuPanelCtr.OnTutorialStart, log);
        ForceCtr force = UIMgr2D.Instance().playPanelCtr.forceCtr;
        PoolTable table = scene.poolCtr.M_PoolTable;
        Assert.True(force.gameObject.activeSelf);

        ShootAt(scene, 0f, 400f, 40f);
        Assert.Same(tutorial.steps[0], tutorial.curStep);
        Assert.True(table.balls[1].isAvailable);

        ShootAt(scene, table.balls[1].x, table.balls[1].y, 120f);
        Assert.Same(tutorial.steps[1], tutorial.curStep);
        Assert.True(scene.IsView2D());
        Assert.True(force.gameObject.activeSelf);
        Assert.Equal(495.3f, table.balls[1].y);

        ShootAt(scene, table.balls[1].x, table.balls[1].y, 120f);
        EndLog();
        Assert.True(GameData.Instance().settingData.isTutorialOver);
        Assert.True(GameMgr.Instance().IsInMenu());
    }
}
