/*
 * Tracks tiered achievements by pairing a static table row of targets and rewards
 * (AchievementData) with a progress record (DD_Ach) that holds a cumulative count and a state. The
 * state packs tier and phase as tier*3 + phase. Phase 0 is locked, 1 is unlocked with a reward
 * waiting, and 2 is rewarded. Tiers 0 to 2 select the first, second or third target and reward,
 * and tier 3 means done. CheckUnlock and Reward move the state forward, while the progress getters
 * turn the cumulative count into progress within the current tier. AchievementData.LoadData must
 * fill the static table before any row is looked up.
 */
using UnityEngine;
using System;

public class Achievement
{
    private int id;
    // dd data
    private AchievementData data;
    /// <summary>
    /// Progress record whose num and state are read and written by every progress member;
    /// Update_DD_Ach swaps in another record.
    /// </summary>
    private DD_Ach dd_Data;

    public Achievement(int id, AchievementData data, DD_Ach dd_Data)
    {
        this.id = id;
        this.data = data;
        this.dd_Data = dd_Data;
    }

    public void Update_DD_Ach(DD_Ach dd_Data)
    {
        this.dd_Data = dd_Data;
    }
    public int Id
    {
        get { return id; }
    }
    public string Name
    {
        get { return data.m_Name; }
    }
    public string Des
    {
        get { return data.m_Des; }
    }
    public int TargetNum1
    {
        get { return data.m_TargetNum1; }
    }
    public int TargetNum2
    {
        get { return data.m_TargetNum2; }
    }
    public int TargetNum3
    {
        get { return data.m_TargetNum3; }
    }
    public int RewardType
    {
        get { return data.m_RewardType; }
    }
    public int RewardNum1
    {
        get { return data.m_RewardNum1; }
    }
    public int RewardNum2
    {
        get { return data.m_RewardNum2; }
    }
    public int RewardNum3
    {
        get { return data.m_RewardNum3; }
    }
    public int Lv
    {
        get 
        {
            int state = dd_Data.state;
            // Integer division takes the tier from the packed state, so state 4 gives tier 1 and
            // state 9 gives tier 3.
            int lv = state / 3;
            return lv;
        }
    }
    public int TargetNum
    {
        get 
        {
            int lv = Lv;
            if (lv == 0)
            {
                return this.TargetNum1;
            }
            else if (lv == 1)
            {
                return this.TargetNum2;
            }
            // Tier 2 and the finished tier 3 both fall through to the third target, so the chain
            // needs no separate completed case.
            return this.TargetNum3;
        }
    }
    public int RewardNum
    {
        get 
        {
            int lv = Lv;
            if (lv == 0)
            {
                return this.RewardNum1;
            }
            else if (lv == 1)
            {
                return this.RewardNum2;
            }
            return this.RewardNum3; 
        }
    }
    /// <summary>
    /// Num stays cumulative across tiers, so progress inside a tier subtracts the targets already
    /// passed. With targets 10, 20, 50, num 25 and state 3 (tier 1), CurNum is 15 against a
    /// TargetNum of 20.
    /// </summary>
    public int CurNum
    {
        get 
        {
            int lv = Lv;
            // A win streak is compared raw against each tier's target, without subtracting earlier
            // targets.
            if (id == AchVisitId.WIN_STREAK)
            {
                return dd_Data.num;
            }
            if (lv == 0)
            {
                return dd_Data.num;
            }
            else if (lv == 1)
            {
                return (dd_Data.num - TargetNum1);
            }
            return (dd_Data.num - TargetNum1 - TargetNum2); 
        }
        // For tiers 0 to 2 this setter is the inverse of the getter: it adds the earlier targets
        // back before storing the cumulative num.
        set 
        {
            int lv = Lv;
            if (lv == 0)
            {
                dd_Data.num =value;
            }
            else if (lv == 1)
            {
                dd_Data.num = TargetNum1 + value;
            }
            else
            {
                dd_Data.num = TargetNum1 + TargetNum2 + value;
            }
        }
    }
    public int Num
    {
        get { return dd_Data.num; }
        set { dd_Data.num = value; }
    }
    public int State
    {
        get { return dd_Data.state; }
    }
    public bool IsLocked
    {
        get 
        {
            int state = dd_Data.state;
            // States 0, 3 and 6 are the locked phase of tiers 0 to 2. State 9 is not locked, which
            // is why CheckUnlock tests completion first.
            if (state == 0 || 
                state == 3 || 
                state == 6)
                return true;
            return false;
        }
    }
    public bool IsUnLocked
    {
        get
        {
            int state = dd_Data.state;
            if (state == 1 ||
                state == 4 ||
                state == 7)
                return true;
            return false;
        }
    }
    public bool IsRewarded
    {
        get 
        {
            int state = dd_Data.state;
            if (state == 2 || 
                state == 5 || 
                state == 8)
                return true;
            return false;
        }
    }
    public bool IsCompleted
    {
        get 
        {
            // Only tier 3, reached at state 9, counts as complete.
            int lv = Lv;
            int state = dd_Data.state;
            if (lv == 3)
            {
                return true;
            }
            return false;
        }
    }
    ///<summary>
    ///检测是否解锁成就
    ///</summary>
    public bool CheckUnlock()
    {
        // Returns true only when it moves a locked tier to unlocked, for example state 3 to 4 once
        // CurNum reaches TargetNum. AchievementMgr uses this result to report the unlock.
        if (IsCompleted)
            return false;
        if (CurNum >= TargetNum && IsLocked)
        {
            dd_Data.state++;
            return true;
        }
        return false;
    }
    public void Reward()
    {
        if (IsUnLocked)
        {
            // From an unlocked state, the first step marks the reward as taken (1 to 2, 4 to 5, 7
            // to 8), and the second moves to the next tier's locked state (3, 6 or 9). Starting
            // from 7, the result is 9, which is tier 3.
            dd_Data.state++;
            if (!IsCompleted)
                dd_Data.state++;
            // Progress left over from the previous tier can unlock the new tier straight away.
            // With targets 10 and 20 and num 35, rewarding at state 1 lands on 3, and then this
            // call moves it to 4.
            CheckUnlock();
            Debug.Log(" state=" + dd_Data.state);
        }
    }
    public int GetRewardNextState()
    {
        // Predicts the state Reward would set, without the follow-up CheckUnlock; for example, 4
        // gives 6. Any state that is not unlocked is returned unchanged.
        int state = dd_Data.state;
        if (IsUnLocked)
        {
            state++;
            if (!IsCompleted)
                state++;
        }
        return state;
    }
    //进度
    public float GetPercent()
    {
        if (IsCompleted)
            return 1;
        // This is float division, so a TargetNum of zero gives Infinity or NaN instead of
        // throwing.
        return (float)CurNum / (float)TargetNum;
    }
    public string GetPercentStr()
    {
        if (IsCompleted)
            return "Completed";
        // Shows progress within the current tier, such as 15/20, rather than the cumulative count.
        return "" + CurNum + "/" + TargetNum;
    }
    public void Test_SetNum(int num)
    {
        dd_Data.num = num;
    }
}

/// <summary>
/// Ids 0 to 33. AchievementMgr.GetAch reads them as array positions, while CheckUnlock looks them
/// up by m_Id, so the two views agree only when the table rows are in id order.
/// </summary>
public class AchVisitId
{
    //玩家1v1 time时间 参加1v1比赛的次数
    public const int VS_8BALL_1V1_TIMES = 0;
    //参加8底赛的次数
    public const int VS_8BALL_TOUR_TIMES = 1;
    //参加9球1v1比赛的次数
    public const int VS_9BALL_1V1_TIMES = 2;
    //8球1v1胜利的次数
    public const int WIN_8BALL_1V1_TIEMS = 3;
    //8球赛胜利的次数
    public const int WIN_8BALL_TOUR_TIMES = 4;
    //9球胜利的次数
    public const int WIN_9BALL_1V1_TIMES = 5;
    //距离上次失败后赢得总场次
    public const int WIN_STREAK = 6;
    //每局合法进球的总个数
    public const int LEGAL_SHOOT_TIMES = 7;
    //一杆打进的颗数
    public const int ONCE_SHOOT_POTBALL_COUNT = 8;
    //拥有的头像数量
    public const int UNLOCK_AVATAR_ICON_NUM = 9;
    public const int VS_8BALL_1V1_ALLIN_TIMES = 10;
    //8球赛Beginner
    public const int VS_8BALL_1V1_BEGINNER_TIMES = 11;
    //Junior Circuit
    public const int VS_8BALL_1V1_JUNIOR_TIMES = 12;
    //Normal Circuit
    public const int VS_8BALL_1V1_NORMAL_TIMES = 13;
    //Senior Circuit
    public const int VS_8BALL_1V1_SENIOR_TIMES = 14;
    //Expert Circuit
    public const int VS_8BALL_1V1_EXPERT_TIMES = 15;
    //Master Circuit
    public const int VS_8BALL_1V1_MASTER_TIMES = 16;
    //Grandmaster Circuit
    public const int VS_8BALL_1V1_GRANDMASTER_TIMES = 17;
    //Epic Circuit
    public const int VS_8BALL_1V1_EPIC_TIMES = 18;
    //8球赛Legend
    public const int VS_8BALL_1V1_LEGEND_TIMES = 19;
    //9球
    //9球ALLIN
    public const int VS_9BALL_1V1_ALLIN_TIMES = 20;
    //9球赛Beginner
    public const int VS_9BALL_1V1_BEGINNER_TIMES = 21;
    //Junior Circuit
    public const int VS_9BALL_1V1_JUNIOR_TIMES = 22;
    //Normal Circuit
    public const int VS_9BALL_1V1_NORMAL_TIMES = 23;
    //Senior Circuit
    public const int VS_9BALL_1V1_SENIOR_TIMES = 24;
    //Expert Circuit
    public const int VS_9BALL_1V1_EXPERT_TIMES = 25;
    //8球锦标赛Junior Circuit
    public const int VS_8BALL_TOUR_JUNIOR_TIMES = 26;
    //Normal Circuit
    public const int VS_8BALL_TOUR_NORMAL_TIMES = 27;
    //Senior Circuit
    public const int VS_8BALL_TOUR_SENIOR_TIMES = 28;
    //参加AI比赛的次数
    public const int VS_AI_TIMES = 29;
    //进入PRACTISE的次数
    public const int PRACTISE_TIMES = 30;
    //拥有球杆的数量
    public const int OWN_CUES = 31;
    //打开大箱子次数
    public const int OPEN_BOX = 32;
    //转转专次数
    public const int SPIN_TIMES = 33;
}
/// <summary>
/// One row of the achievement table, plus a static array holding every loaded row in file order.
/// </summary>
public class AchievementData
{
    // data
    private static AchievementData[] achDatas;

    public int m_Id;
    public string m_Name;
    public string m_Des;
    //type目前不用
    public int m_Type;
    public int m_TargetNum1;
    public int m_TargetNum2;
    public int m_TargetNum3;
    public int m_RewardType;
    public int m_RewardNum1;
    public int m_RewardNum2;
    public int m_RewardNum3;
    public string m_KeyId;

    public static void LoadData()
    {
        // The table size is fixed at 34 rows, matching AchievementMgr.NUM and the 34 visit ids.
        int num = 34;
        achDatas = new AchievementData[num];
        string[] strs = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Achievement", TxtReadUtil.SPS);
        AchievementData data = new AchievementData();
        object[] Objs = ParseData.ParseObjects(data.GetType(), strs, 1, num);
        for (int i = 0; i < Objs.Length; i++)
        {
            AchievementData dataObj = (AchievementData)Objs[i];
            // Each # in a description is turned into a comma.
            dataObj.m_Des = dataObj.m_Des.Replace("#", ",");
            achDatas[i] = dataObj;
            // m_KeyId is simply the numeric id written as a string.
            achDatas[i].m_KeyId = achDatas[i].m_Id + string.Empty;
        }
    }

    public static AchievementData GetAchivementData(int index)
    {
        // Positional lookup. It throws IndexOutOfRangeException outside 0 to 33, and
        // NullReferenceException if LoadData has not run.
        return achDatas[index];
    }
    public static AchievementData GetAchivementDataById(int id)
    {
        // Linear search by m_Id; returns null when no row matches.
        for (int i = 0; i < achDatas.Length; i++)
        {
            if (achDatas[i].m_Id == id)
                return achDatas[i];
        }
        return null;
    }
}
