using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    // The host's start: GameMgr on a GameObject, then frames. Init sets the frame rate last, so
    // 60 shows every step of it ran.
    [Fact]
    public void StartInitialisesDataAndManagers()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

        new GameObject("GameMgr").AddComponent<GameMgr>();
        for (int i = 0; i < 10; i++)
        {
            Engine.Step();
        }

        Assert.NotNull(GameMgr.Instance());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(GameData.Instance().playerData);
        Assert.NotNull(AchievementMgr.Instance().GetAch(0));
        Assert.Equal(DailyTaskMgr.SHOWNUM, DailyTaskMgr.Instance().tasks.Length);
        Assert.False(NetMgr.Instance().IsConnected());
    }
}
