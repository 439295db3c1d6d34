/*
 * Holds the local player's profile and refreshes it from server CCPlayer messages. Update marks
 * the data valid, makes sure the statistics objects exist, and then copies the base fields, the
 * 8-ball and 9-ball statistics and the other state. Level and level progress are derived from raw
 * experience through ExpData, so the experience table must be loaded first. Asset, daily task and
 * achievement updates are passed on to the matching GameData objects. Statis, OtherData and
 * OtherStatisData are the nested records; OtherStatisData formats collection counts and the
 * current cue's win rate as display strings.
 */
using System.Collections.Generic;
using UnityEngine;
using com.zenradex.proto;

/// <summary>
/// 角色数据
/// </summary>
public class PlayerData : RWData
{
    public static readonly string prefsKey = "PlayerData";

    /// <summary>
    /// 登陆成功置为true,认为这是一个合法的玩家数据
    /// 主要为了防止有时候数据获取不连通的时候检查特效凭借默认数据判断会导致数据存储错误
    /// </summary>
    public bool valid;
    /// <summary>
    /// 角色id
    /// </summary>
    public string id;
    /// 角色姓名
    public string name;
    /// token
    public string token;
    /// 角色金币数量
    public long coin;
    /// 角色钻石数量
    public long gem;
    /// 角色等级 1开始
    public int lv;
    /// 角色当前经验值
    public long exp;
    /// 角色分区等级
    public int league_lv;
    /// 所属大区域  -1=未设置或不在列表中选择
    public int region;
    /// 当前经验的进度 [0,1]
    public double lv_progress;
    /// FaceBook id
    public string faceBookId;
    public string purToken;
    /// 去除广告
    public bool isAdFree;
    /// 角色头像标识
    public int icon_id;
    /// 角色球杆标识
    public int cue_id;
    /// 角色球台标识
    public int table_id;
    /// 赢取的总金币数
    public long totalWinCoins;
    /// <summary>
    /// One Statis per game mode, filled by UpdateStatisData.
    /// </summary>
    public Statis statis_8ball;
    public Statis statis_9ball;
    public OtherData other_data;
    public OtherStatisData other_statisData;
    /// 增加对局是否是赢得判断
    public bool isLastWin;

    /// <summary>
    /// Text form of lv, kept in step with it in UpdateBaseData.
    /// </summary>
    public string str_lv;

    /// <summary>
    /// 判断从文本信息中读取玩家数据是否成功
    /// </summary>
    public bool isCreated;
    /// 当前的连胜场次数
    public int winStreak;

    /// <summary>
    /// 构造函数
    /// </summary>
    public PlayerData()
    {
        // The nested records start non-null so they can be updated right away. id and token start
        // at the invalid markers from Var until the server supplies real values.
        statis_8ball = new Statis();
        statis_9ball = new Statis();
        other_data = new OtherData();
        other_statisData = new OtherStatisData();
        token = Var.INVALID_TOKEN;
        id = Var.INVALID_UID;
    }

    /// <summary>
    /// 使用服务器数据刷新
    /// </summary>
    public void Update(CCPlayer player, bool checkValid , bool updateName)
    {
        //如果走到这里,data必定有效,因为服务器不会返回无效的角色数据
        valid = true; 

        //检查是否有下面成员为null
        CheckData();

        // Must come after CheckData, because UpdateStatisData writes into statis_8ball and
        // statis_9ball.
        UpdateBaseData(player, updateName);
        UpdateStatisData(player.StatisData);
        UpdateOtherData(player.OtherData);
    }
    public void Update(CCPlayer player, bool checkValid)
    {
        // Short form that always overwrites the name.
        Update(player, checkValid, true);
    }

    public void CheckData()
    {
        // Covers only the two statistics objects; other_data and other_statisData are null-checked
        // in their own updaters.
        if (statis_8ball == null)
        {
            statis_8ball = new Statis();
        }
        if (statis_9ball == null)
        {
            statis_9ball = new Statis();
        }
    }

    public void UpdateToken(string token)
    {
        this.token = token;
    }

    private void UpdateBaseData(CCPlayer player, bool updateName)
    {
        id = player.Id;
        if (updateName)
        {
            name = player.Name;
        }
        coin = player.Coin;
        gem = player.Gem;
        LvData data = ExpData.GetLvByExp(player.Exp);
        // ExpData levels start at zero while lv starts at one, so zero-based level 4 becomes lv 5.
        lv = data.lv + 1;
        str_lv = "" + lv;
        lv_progress = data.progress;
        exp = player.Exp;
        league_lv = player.LeagueLv;
        region = player.Region;
        faceBookId = player.FaceBookId;
        purToken = player.PurToken;
        cue_id = player.AssetData.CueId;
        icon_id = player.AssetData.IconId;
        table_id = player.AssetData.TableId;
    }

    public void UpdateAsssetData(CCAssetData data)
    {
        // Passes the data on to the shared asset record in GameData; no field on PlayerData
        // changes.
        GameData.Instance().assetData.UpdateData(data);
    }

    private void UpdateStatisData(CCStatisData data)
    {
        totalWinCoins = data.TotalWincoin;
        // Type 0 copies the 8-ball columns and type 1 copies the 9-ball columns.
        statis_8ball.Update(data, 0);
        statis_9ball.Update(data, 1);
    }

    /// <summary>
    /// Passes only the daily task part of the message to GameData's task record; UpdateAchdata
    /// passes the achievement part of the same message type.
    /// </summary>
    public void UpdateTaskData(CCTaskData data)
    {
        GameData.Instance().taskData.UpdateData(data.DailytaskData);
    }

    public void UpdateAchdata(CCTaskData data)
    {
        GameData.Instance().achData.UpdateData(data.AchData);
    }

    private void UpdateOtherData(CCOtherData data)
    {
        // Recreated if a stored record left it null, so Update is not called on null.
        if (other_data == null)
        {
            other_data = new OtherData();
        }
        other_data.Update(data);
    }
    public void UpdateOtherStatisData(CCPlayer player)
    {
        if (other_statisData == null)
        {
            other_statisData = new OtherStatisData();
        }
        other_statisData.Update(player);
    }
    /// <summary>
    /// Creates the record on first use so callers never receive null.
    /// </summary>
    public OtherStatisData GetOtherStatisData()
    {
        if (other_statisData == null)
        {
            other_statisData = new OtherStatisData();
        }
        return other_statisData;
    }
}

/// <summary>
/// Per-mode win, loss and draw counts, plus streak, pot and tournament figures copied from the
/// server.
/// </summary>
public class Statis
{
    public bool valide;
    public int win;
    public int lose;
    public int draw;
    public int winstreak; //连胜局数坑
    public int ballsPot;  //进球率坑
    public int tournamentWin; //回合赢球的球数坑

    public Statis()
    {
    }
    public int PlayCount
    {
        get
        {
            // Total games played; 5 wins, 3 losses and 1 draw give 9.
            return win + lose + draw;
        }
    }
    public void Update(CCStatisData data, int type)
    {
        // Any type other than 0 or 1 leaves every field unchanged.
        switch(type)
        {
            case 0:
                win = data.Win8;
                lose = data.Lose8;
                draw = data.Draw8;
                winstreak = data.Winstreak8;
                ballsPot = data.Ballspot8;
                tournamentWin = data.Tourwin8;
                break;
            case 1:
                win = data.Win9;
                lose = data.Lose9;
                draw = data.Draw9;
                winstreak = data.Winstreak9;
                ballsPot = data.Ballspot9;
                tournamentWin = data.Tourwin9;
                break;
        }
    }
}

/// <summary>
/// Server-driven state for the weekly league, daily bonus, free coins, Facebook link, ad removal
/// and the limited-time offer.
/// </summary>
public class OtherData
{
    public long weekly_winnings;
    /// <summary>
    /// 设置的当前周的id
    /// </summary>
    public int week_id;
    /// <summary>
    /// 上一次联赛级别
    /// </summary>
    public int last_request_league_lv;

    /// <summary>
    /// 当前这一周是否有奖励  0=没有  1=有  2=已提交
    /// </summary>   
    public int prized_state;

    public long last_weekly_winnings;

    /// <summary>
    /// 天数需求用的
    /// </summary>
    public System.Collections.Generic.List<int> dailyBouns_States;
    /// <summary>
    /// 免费金币结束时间
    /// </summary>
    public long free_coin_end_time;
    public bool adFree;

    public bool linkFacebookState;

    public bool linkFacebookRewarded;

    public long limtedTime_ReStartTime = -1;
    public bool limitedTime_RestartValid = false;

    public bool freeSlot;


    public OtherData()
    {
        weekly_winnings  =  0;
        week_id = 0;
        last_request_league_lv  =  0;
        prized_state  =  0;
        last_weekly_winnings  =  -1;
        dailyBouns_States = new List<int>();
    }
    /// <summary>
    /// 根据协议数据类型构造
    /// </summary>
    public OtherData(CCOtherData data)
    {
        // Only the field initializers run before this call, so the daily list is still null and
        // Update creates it.
        Update(data);
    }

    private string ToString1()
    {
        return "otherdata={ weekly_winnings=" + weekly_winnings +
            " week_id=" + week_id + " last_request_league_lv=" + last_request_league_lv +
            " prized_state=" + prized_state + " last_weekly_winnings=" + last_weekly_winnings 
            + " free_coin_end_time="  +  free_coin_end_time
             + " adFree=" +  adFree
             + "}";
    }



    public void Update(CCOtherData data)
    {
        weekly_winnings = data.WeeklyWinnings;
        week_id = data.WeekId;
        last_request_league_lv = data.LastRequestLeagueLv;
        prized_state = data.PrizedState;
        last_weekly_winnings = data.LastWeeklyWinnings;

        free_coin_end_time = data.FreeCoinsEndTime;

        // The list is rebuilt from the message each time, so afterwards its length equals
        // DailyBounsStatesCount.
        if (dailyBouns_States == null)
        {
            dailyBouns_States = new System.Collections.Generic.List<int>();
        }
        else
        {
            dailyBouns_States.Clear();
        }

        int c = data.DailyBounsStatesCount;
        UnityEngine.Debug.Log(" ********* dailystates count=" + c);
        for (int i = 0; i < c; i++)
        {
            dailyBouns_States.Add(data.GetDailyBounsStates(i));
        }
        linkFacebookState = data.LinkFacebookState;
        linkFacebookRewarded = data.LinkFacebookRewarded;
        limitedTime_RestartValid = data.LimitedTimeRestartValid;

        Debug.Log(" _____---------- " + data.LimitedTimeRestartValid);

        freeSlot = data.FreeSlot;

        adFree = data.AdFree;
        Debug.Log(ToString1());
    }

    public void  TestOnDailyBounsGet(int id)
    { 
        // Sets one entry to state 2; the id must be a valid index into the current list.
        dailyBouns_States[id] = 2;
    }

    public bool HasDailyBounsNotGet()
    {
        // Returns true as soon as any entry is 1; an empty list gives false.
        for (int i = 0; i < dailyBouns_States.Count; i++)
        {
            if( dailyBouns_States[i] == 1)
            {
                return true;
            }
        }
        return false;
    }

}

/// <summary>
/// Display strings for collection counts and current-cue usage, filled from local asset data by
/// UpdateSelf or from a server CCPlayer by Update.
/// </summary>
public class OtherStatisData
{
    public string avatarNum;
    public string cueNum;
    public string curCueUserTimes;
    public string curCueWinPercentage;

    public OtherStatisData()
    {
    }

    public void UpdateSelf()
    {
        AssetData data= GameData.Instance().assetData;
        // The totals 8 and 87 match the row counts that AvatarIconData and CueData load.
        avatarNum = data.icons.Count + " / " + 8;
        cueNum = data.cues.Count + " / " + 87;

        int cue_id = GameData.Instance().playerData.cue_id;
        DD_Cue cue = data.Get_DDCue(cue_id);
        if (cue != null)
        {
            curCueUserTimes = "Used: " + cue.use_times;
            // A use count of zero is handled separately to avoid dividing by zero.
            if (cue.use_times == 0)
            {
                curCueWinPercentage = "Win Percentage: 0%";
            }
            else
            {
                // The int cast truncates rather than rounds: 2 wins in 3 uses is 66.66 and shows
                // as 66%.
                curCueWinPercentage = "Win Percentage: " + (int)((float)cue.win_times / (float)cue.use_times * 100.0f) + "%";
            }
        }
        else
        {
            curCueUserTimes = "Used: " + 0;
            curCueWinPercentage = "Win Percentage: 0%";
        }
    }

    public void Update(CCPlayer player)
    {
        avatarNum = player.AssetData.IconIdsCount + " / " + 8;
        cueNum = player.AssetData.CuesCount + " / " + 87;

        int cue_id =  player.AssetData.CueId;
        // Finds the equipped cue in the message's cue list; if it is missing, the zero strings
        // below are used.
        CCCueData cue = GetCCCueData(cue_id, player.AssetData.CuesList);
        if (cue != null)
        {
            curCueUserTimes = "Used: " + cue.UseTimes;
            if (cue.UseTimes == 0)
            {
                curCueWinPercentage = "Win Percentage: 0%";
            }
            else
            {
                curCueWinPercentage = "Win Percentage: " + (int)((float)cue.WinTimes / (float)cue.UseTimes * 100.0f) + "%";
            }
        }
        else
        {
            curCueUserTimes = "Used: " + 0;
            curCueWinPercentage = "Win Percentage: 0%";
        } 
    }

    public CCCueData GetCCCueData(int cueId,IList<CCCueData> cues)
    {
        // Linear scan that returns the first match, or null if there is none.
        for (int i = 0; i < cues.Count; i++)
        {
            if (cues[i].Id == cueId)
            {
                return cues[i];
            }
        }
        return null;
    }

}
