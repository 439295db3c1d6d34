using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
    // The host's start: GameMgr on a GameObject, then frames, on singletons no other test made.
    // Init sets the frame rate last, so 60 shows every step of it ran.
    [Fact]
    public void StartInitialisesDataAndManagers()
    {
        Engine.Reset();
        NetMgr.Instance().Close();
        foreach (Type type in new[] { typeof(GameMgr), typeof(GameData), typeof(NetMgr), typeof(AchievementMgr), typeof(DailyTaskMgr) })
        {
            type.GetField(type == typeof(NetMgr) ? "_instance" : "g_Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

        new GameObject("GameMgr").AddComponent<GameMgr>();
        for (int i = 0; i < 10; i++)
        {
            Engine.Step();
        }

        Assert.NotNull(GameMgr.Instance());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1, GameData.Instance().settingData.startGameTimes);
        Assert.NotNull(NetMgr.Instance().M_NetQualityMgr);
        Assert.NotNull(AchievementMgr.g_Instance.GetAch(0));
        Assert.Equal(DailyTaskMgr.SHOWNUM, DailyTaskMgr.g_Instance.tasks.Length);
    }
}
