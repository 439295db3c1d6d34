/*
 * Each test points PlayerPrefs at its own temporary file, clears the GameData singleton and loads
 * it again, so what the game reads at start-up comes only from that file. One test saves records
 * and reloads them from the same file into a second GameData to check that they come back. The
 * others check the starting assets on a first launch, the experience table and achievement
 * unlocking, all on freshly loaded data.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved records and data tables, through GameData.Load as GameMgr.Init starts the game.
/// </summary>
public class DataTests
{
    /// <summary>
    /// Drops the loaded GameData and loads a new one from the PlayerPrefs file given.
    /// </summary>
    static GameData LoadFrom(string prefsFile)
    {
        // The path is set before the instance is cleared and Load runs, so the new GameData reads
        // this file and not the one an earlier test used.
        PlayerPrefs.FilePath = prefsFile;
        typeof(GameData).GetField("g_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameData.Load();
        return GameData.Instance();
    }

    static string FreshFile()
    {
        // A random name on each call keeps each test's saved records apart from the others'.
        return Path.Combine(Path.GetTempPath(), "PoolPrefs_" + Path.GetRandomFileName());
    }

    [Fact]
    public void FirstLaunchGivesTheStartingCueAndTable()
    {
        GameData data = LoadFrom(FreshFile());

        Assert.Equal(1, data.settingData.startGameTimes);
        Assert.Equal(1, data.assetData.CueCount());
        Assert.True(data.assetData.IsOwnCue(Var.DEFAULT_CUE_ID));
        Assert.True(data.assetData.IsCueDurabilityEnough(Var.DEFAULT_CUE_ID));
        Assert.True(CueData.GetCueDataById(Var.DEFAULT_CUE_ID).IsPermanent());
        Assert.True(data.assetData.IsOwnTable(0));
        Assert.Equal(Var.INVALID_UID, data.GetUUID());
    }

    [Fact]
    public void SavedRecordsComeBackInANewGameData()
    {
        string file = FreshFile();
        GameData data = LoadFrom(file);
        data.playerData.name = "Ann";
        data.playerData.coin = 123456789012L;
        data.playerData.lv_progress = 0.25;
        data.playerData.statis_9ball.win = 7;
        data.playerData.other_data.dailyBouns_States.Add(2);
        data.assetData.AddCue(CueData.GetCueDataById(5));
        data.assetData.AddIcon(3);
        data.settingData.musicOn = false;
        data.achData.Get_DD_Ach(AchievementData.GetAchivementDataById(7)).num = 4;
        data.taskData.GetById(2).state = 1;
        data.purchaseData.AddItem(new PurchaseDataItem("p1", "pkg", "tok", "load"));
        data.Save();

        GameData again = LoadFrom(file);

        Assert.NotSame(data, again);
        // startGameTimes counts loads of the same file: it was 1 at the first load and is 2 after
        // the reload.
        Assert.Equal(2, again.settingData.startGameTimes);
        Assert.False(again.settingData.musicOn);
        Assert.Equal("Ann", again.playerData.name);
        Assert.Equal(123456789012L, again.playerData.coin);
        Assert.Equal(0.25, again.playerData.lv_progress);
        Assert.Equal(7, again.playerData.statis_9ball.win);
        Assert.Equal(new[] { 2 }, again.playerData.other_data.dailyBouns_States);
        Assert.True(again.assetData.IsOwnCue(5));
        Assert.Equal(CueData.GetCueDataById(5).m_Durability, again.assetData.Get_DDCue(5).durability);
        Assert.True(again.assetData.IsOwnIcon(3));
        Assert.Equal(4, again.achData.achs["7"].num);
        Assert.Equal(1, again.taskData.GetById(2).state);
        Assert.True(again.purchaseData.IsContain("tok"));
    }

    /// <summary>
    /// Levels take 100, 150, 200 ... experience; past the whole table the level stays at the last.
    /// </summary>
    [Fact]
    public void LevelFollowsTheExperienceTable()
    {
        LoadFrom(FreshFile());

        // For 175 experience, level 0 takes 100 and leaves 75 of the 150 that level 1 needs, so
        // the result is level 1 with progress 0.5.
        LvData lv = ExpData.GetLvByExp(175);
        Assert.Equal(1, lv.lv);
        Assert.Equal(0.5f, lv.progress, 3);

        // An amount far past the whole table stops at the last level, 199, with full progress.
        LvData top = ExpData.GetLvByExp(long.MaxValue / 2);
        Assert.Equal(199, top.lv);
        Assert.Equal(1f, top.progress);
    }

    /// <summary>
    /// Legal pots count toward achievement 7, whose first target is 5: the progress unlocks its
    /// reward once it reaches the target.
    /// </summary>
    [Fact]
    public void AchievementUnlocksWhenItsProgressReachesTheTarget()
    {
        LoadFrom(FreshFile());
        // The manager singleton is cleared so that Init builds a new one over the data just
        // loaded.
        AchievementMgr.g_Instance = null;
        AchievementMgr.Instance().Init();
        Achievement ach = AchievementMgr.Instance().GetAchById(AchVisitId.LEGAL_SHOOT_TIMES);
        Assert.Equal(5, ach.TargetNum);

        // Progress adds up over calls: 3 falls short of the target of 5 and leaves the achievement
        // locked, and 2 more reaches 5 and unlocks it.
        Assert.False(AchievementMgr.Instance().CheckUnlock(AchVisitId.LEGAL_SHOOT_TIMES, 3));
        Assert.True(ach.IsLocked);
        Assert.True(AchievementMgr.Instance().CheckUnlock(AchVisitId.LEGAL_SHOOT_TIMES, 2));
        Assert.True(ach.IsUnLocked);
        Assert.Equal(AchVisitId.LEGAL_SHOOT_TIMES, AchievementMgr.Instance().GetFirstRewardAchId());
    }
}
