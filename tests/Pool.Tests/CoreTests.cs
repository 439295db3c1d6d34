using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's core pieces as its own code uses them: the state machine, the object pool and the
/// server clock.
/// </summary>
public class CoreTests
{
    static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    /// <summary>
    /// The AI's turn as PoolCtr runs it: ThinkState thinks for its two seconds of frames, then
    /// hands over to AimState, whose Enter takes the camera's pitch for the aim.
    /// </summary>
    [Fact]
    public void ThinkStateHandsOverToAimingAfterItsTime()
    {
        Engine.Reset();
        GameData.Load();
        EightBallVsRule rule = new EightBallVsRule();
        PoolTable table = new PoolTable();
        table.setRule(rule);
        table.reset();
        VSRule.GameRoundState rs = (VSRule.GameRoundState)table.getRoundState();
        rs.campstate = PoolRule.CAMP_STATE_OPEN;
        rs.currentPlayer = 1;

        // The scene's pieces stay inactive: only their fields are read.
        GameObject scene = new GameObject("scene");
        scene.SetActive(false);
        PlaySceneCtr playSceneCtr = scene.AddComponent<PlaySceneCtr>();
        playSceneCtr.camera3D = scene.AddComponent<Camera>();
        CameraSF cameraSF = scene.AddComponent<CameraSF>();
        PoolCtr poolCtr = new GameObject("PoolCtr").AddComponent<PoolCtr>();
        poolCtr.playSceneCtr = playSceneCtr;
        PoolAI8Ball ai = new PoolAI8Ball(poolCtr);
        ai.SetAILv(false, 20, Var.MAX_STRENGTH);
        Set(poolCtr, "m_PoolRule", rule);
        Set(poolCtr, "m_PoolTable", table);
        Set(poolCtr, "m_PoolAI", ai);

        ai.Reset();
        ai.m_AIStateMgr.ChangeState(AIStateMgr.g_ThinkState);
        int frames = 0;
        for (; frames < 600 && ai.pitch == 0f; frames++)
        {
            Engine.Step();
            ai.Update();
        }

        Assert.Equal(cameraSF.Pitch, ai.pitch);
        float thinkTime = AIStateMgr.g_ThinkState.thinkMaxTime;
        Assert.InRange(frames * Time.deltaTime, thinkTime, thinkTime + 0.05f);
    }

    /// <summary>
    /// The coin effect's pool makes its first coins at Init, grows when they are all out, and a
    /// freed coin comes back reset (inactive, under the group) for the next Obtain.
    /// </summary>
    [Fact]
    public void CoinPoolReusesFreedCoins()
    {
        Engine.Reset();
        Transform group = new GameObject("coins").transform;
        GameObject prefab = new GameObject("coin");
        CoinDynamicEffectMgr mgr = new CoinDynamicEffectMgr();
        mgr.Init(group, prefab, 2, 1);

        DynamicObject a = mgr.ObtainDB();
        DynamicObject b = mgr.ObtainDB();
        DynamicObject c = mgr.ObtainDB();
        Assert.NotSame(a, b);
        Assert.NotSame(b, c);
        Assert.Same(group, c.go.transform.parent);

        b.go.transform.parent = null;
        b.go.SetActiveRecursively(true);
        b.isOver = true;
        mgr.FreeDB(b);

        Assert.Same(b, mgr.ObtainDB());
        Assert.False(b.isOver);
        Assert.False(b.go.activeSelf);
        Assert.Same(group, b.go.transform.parent);
    }

    /// <summary>
    /// With the server two hours ahead of the device, the limited-time cue offer that has an hour
    /// left on the device clock is over: the table offer starts with 48 hours from server time.
    /// </summary>
    [Fact]
    public void LimitedOfferRunsOnTheServerClock()
    {
        Engine.Reset();
        GameData.Load();
        SettingData setting = GameData.Instance().settingData;
        long hour = 3600000;
        long local = TimeUtil.CurrentTimeMills();
        setting.limitedTimeProgress = 0;
        setting.limitedTime_EndTime = local + hour;
        TimeUtil.UpdateTimeGapMills(local + 2 * hour);
        MenuSceneCtr menu = new GameObject("menu").AddComponent<MenuSceneCtr>();

        Assert.True(menu.CheckShowLimtedTime());

        Assert.Equal(1, setting.limitedTimeProgress);
        Assert.InRange(setting.limitedTime_EndTime - (local + 50 * hour), 0, 1000);
    }
}
