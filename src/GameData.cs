/*
 * Lazily created global holder of the player's data. Construction loads the persisted records by
 * their prefsKey, builds runtime-only objects and static tables, then counts the launch. Save
 * writes the persisted records back and flushes PlayerPrefs.
 */
using UnityEngine;

public class GameData
{
    private static GameData g_Instance = null;

    public AssetData assetData;
    public SettingData settingData;
    public PlayerData playerData;
    public RunningData runningData;
    public PoolData poolData;
    public NetData netData;
    public AchData achData;
    public TaskData taskData;
	public PurchaseData purchaseData;
    private GameData()
    {
        LoadData();
        InitData();
    }

    /// <summary>
    /// First call builds and loads everything; later calls return the same instance.
    /// </summary>
    public static GameData Instance()
    {
        if(g_Instance == null)
            g_Instance = new GameData();
        return g_Instance;
    }
    public static void Load()
    {
        Instance();
    }

    public void Save()
    {
        // runningData, poolData and netData are not written; they last only for the session.
        assetData.Save(AssetData.prefsKey);
        settingData.Save(SettingData.prefsKey);
        playerData.Save(PlayerData.prefsKey);
        achData.Save(AchData.prefsKey);
        taskData.Save(TaskData.prefsKey);
		purchaseData.Save(PurchaseData.prefsKey);
        SaveFlush();
        Debug.Log("********* save data finished **********");
    }

    private void InitData()
    {
        // Asset defaults are applied only when the stored launch counter is still 0; the increment
        // is kept only after Save.
        if(settingData.startGameTimes == 0)
        {
            assetData.InitData();
        }
        settingData.startGameTimes++;
    }

    private void LoadData()
    {
        assetData = RWData.Load<AssetData>(AssetData.prefsKey);
        settingData = RWData.Load<SettingData>(SettingData.prefsKey);

        runningData = new RunningData();


        


        playerData = RWData.Load<PlayerData>(PlayerData.prefsKey);
        // PoolData is built from playerData, so playerData must be loaded first.
        poolData = new PoolData(playerData);

        netData = new NetData();
        achData = RWData.Load<AchData>(AchData.prefsKey);

        taskData = RWData.Load<TaskData>(TaskData.prefsKey);
		purchaseData = RWData.Load<PurchaseData>(PurchaseData.prefsKey);
		
        ExpData.LoadData();//角色经验数据
        LoadingTipData.LoadData();//加载图片数据
        VsModeData.LoadData();//比赛数据
        CountryData.LoadData();//国家数据
        CueData.LoadData();//球杆数据
        AchievementData.LoadData();//成就数据
        DailyTaskData.LoadData();//每日数据
        SlotData.LoadData();//转盘
        BoxData.LoadData();
        FragmentData.LoadData();//碎片
        TableData.LoadData();//球桌
        PackData.LoadData();//卡包
        PurchaseItemData.LoadData();//价格
		WeekRankRewardData.LoadData();

		DailyBounsData.LoadData();//每日奖励

        ChatData.LoadData();
        AvatarIconData.LoadData();

        ShareData.LoadData();

        
    }

    private void SaveFlush()
    {
        PlayerPrefs.Save();
    }




    public string GetUUID()
    {
        string uid = playerData.id;
        // A null or empty id both map to Var.INVALID_UID.
        if(uid == string.Empty || uid == null)
        {
            uid = Var.INVALID_UID;
        }
        return uid;
    }

    public bool IsCreateUUID()
    {
        string uid = playerData.id;
        // Returns false only for a null id or INVALID_UID.
        return (uid != Var.INVALID_UID && uid != null);
    }

    public bool IsAdFree()
    {
        return playerData.other_data.adFree;
    }


}
