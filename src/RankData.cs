/*
 * Holds weekly leaderboard data from the ranking response, plus room population data. RankData
 * keeps current- and last-week statistics for the world, region and league-level boards. Update
 * refills all six boards from a CCRankResponse, using the local player's weekly winnings from
 * GameData as the self score. Each WeekScoreStatis rebuilds its item list and works out the local
 * player's rank. It then either places the local player's item into the list or estimates a rank
 * beyond the shown entries. RoomMgrData keeps one RoomMgrState per room id, adding entries as the
 * server reports new ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Assertions;
using UnityEngine;
using System;
using com.zenradex.proto;

public class RankData
{
    public bool valid;
    public long leftTime;
    public int prized_state;
    public bool league_lv_change;
    public WeekScoreStatis cur_world_Statis;
    public WeekScoreStatis cur_region_Statis;
    public WeekScoreStatis cur_leagueLv_Statis;
    public WeekScoreStatis last_world_Statis;
    public WeekScoreStatis last_region_Statis;
    public WeekScoreStatis last_leagueLv_Statis;
    public long cur_weekly_winnings;
    public long last_weekly_winnigs;
    public RankData()
    {
        cur_world_Statis = new WeekScoreStatis();
        cur_region_Statis = new WeekScoreStatis();
        cur_leagueLv_Statis = new WeekScoreStatis();
        last_world_Statis = new WeekScoreStatis();
        last_region_Statis = new WeekScoreStatis();
        last_leagueLv_Statis = new WeekScoreStatis();
    }
    public void Update(CCRankResponse data)
    {
        valid = true;
        leftTime = data.LeftTime;
        prized_state = data.PrizedState;
        league_lv_change = data.LeagueLvChange;

        // The self winnings are read before the boards are refreshed, because each
        // WeekScoreStatis.Update needs them as its score.
        cur_weekly_winnings = GameData.Instance().poolData.selfData.other_data.weekly_winnings;
        last_weekly_winnigs = GameData.Instance().poolData.selfData.other_data.last_weekly_winnings;

        cur_world_Statis.Update(data.CurWeekResult.WorldItem, data.CurWeekRank.WorldItemsList, cur_weekly_winnings);
        cur_region_Statis.Update(data.CurWeekResult.RegionItem, data.CurWeekRank.RegionItemsList, cur_weekly_winnings);
        cur_leagueLv_Statis.Update(data.CurWeekResult.LeaguelvItem, data.CurWeekRank.LeaguelvItemsList, cur_weekly_winnings);

        last_world_Statis.Update(data.LastWeekResult.WorldItem, data.LastWeekRank.WorldItemsList, last_weekly_winnigs);
        last_region_Statis.Update(data.LastWeekResult.RegionItem, data.LastWeekRank.RegionItemsList, last_weekly_winnigs);
        last_leagueLv_Statis.Update(data.LastWeekResult.LeaguelvItem, data.LastWeekRank.LeaguelvItemsList, last_weekly_winnigs);

        Debug.Log(" world items count=" + cur_world_Statis.items.Count + " leftTime=" + data.LeftTime);
        Debug.LogError(" cur weekl winnings=" + cur_weekly_winnings + " last weekly winnings=" + last_weekly_winnigs);
    }

    /// <summary>
    /// Board type codes are bit values: 1 is world, 2 is region and 4 is league level. Any other
    /// value returns null.
    /// </summary>
    public WeekScoreStatis GetWeekSocreStatis(int type, bool last)
    {
        WeekScoreStatis result = null;
        switch (type)
        {
            case 1:
                result = last ? last_world_Statis : cur_world_Statis;
                break;
            case 2:
                result = last ? last_region_Statis : cur_region_Statis;
                break;
            case 4:
                result = last ? last_leagueLv_Statis : cur_leagueLv_Statis;
                break;
        }
        return result;
    }
    /// <summary>
    /// A reward is open when last week's self rank is 0, 1 or 2, the self entry has winnings above
    /// 0, and the board's bit is not set in the player's prized_state mask. For example, type 2
    /// with state 3 is already claimed, while type 2 with state 5 is not.
    /// </summary>
    public bool CanGetReward(int typeId)
    {
        WeekScoreStatis statis = GetWeekSocreStatis(typeId, true);
        int state = GameData.Instance().playerData.other_data.prized_state;

        int rank = statis.selfRank;
        bool valid = rank < 3 && statis.selfItem.weeklyWinnings > 0;
        return valid && ((typeId & state) == 0);
    }

}
/// <summary>
/// One leaderboard row. lv is kept as a display string one higher than the level it was given, so 4
/// shows as "5".
/// </summary>
public class WeekScoreItem
{
    public string id;
    public string name;
    public string lv;
    public long weeklyWinnings;
    public int region;
    public string str_weeklyWinnings;
    public int iconId;
    public WeekScoreItem(CCWeekScoreItem item)
    {
        Update(item);

    }
    /// <summary>
    /// Takes the level before the +1 display shift. A caller holding the shown level passes lv - 1,
    /// as WeekScoreStatis does.
    /// </summary>
    public WeekScoreItem(string id, string name, int lv, long weeklyWinnings, int region)
    {
        Update(id, name, lv, weeklyWinnings, region);
    }

    public void Update(CCWeekScoreItem item)
    {
        id = item.UserId;
        name = item.Name;
        this.lv = (item.Lv + 1) + string.Empty;
        this.weeklyWinnings = item.WeeklyWinnings;

        region = item.Region;
        str_weeklyWinnings = item.WeeklyWinnings + string.Empty;
    }
    public void Update(string id, string name, int lv, long weeklyWinnings, int region)
    {
        this.id = id;
        this.name = name;
        this.lv = (lv + 1) + string.Empty;
        this.weeklyWinnings = weeklyWinnings;
        this.region = region;
        str_weeklyWinnings = weeklyWinnings + string.Empty;
    }
    /// <summary>
    /// Keeps the numeric and string winnings in step.
    /// </summary>
    public void SetWeeklyWinnings(long weeklyWinnings)
    {
        this.weeklyWinnings = weeklyWinnings;
        str_weeklyWinnings = weeklyWinnings + string.Empty;
    }
}
/// <summary>
/// Statistics for one board. items is the shown list, and the local player is placed in it when
/// ranked within the top 50.
/// </summary>
public class WeekScoreStatis
{
    public long playerNum;
    public long minScore;
    public int minRank;
    public List<WeekScoreItem> items;

    public int selfRank;
    public WeekScoreItem selfItem;


    public WeekScoreStatis()
    {
        items = new List<WeekScoreItem>();
    }
    private void UpdateItems(IList<CCWeekScoreItem> items)
    {
        this.items.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            this.items.Add(new WeekScoreItem(items[i]));
        }
    }
    /// <summary>
    /// score is the local player's winnings for this board's week.
    /// </summary>
    public void Update(CCWeekResultItem resultItem, IList<CCWeekScoreItem> items, long score)
    {
        playerNum = resultItem.PlayerNum;
        UpdateItems(items);
        int listcount =  items.Count;
        // The last entry sets minScore, the lowest winnings shown. An empty list gives 0.
        if (listcount > 0)
        {
            minScore = items[listcount - 1].WeeklyWinnings;
        }
        else
        {
            minScore = 0;
        }
        // minRank is the last index, held within 0..500.
        minRank = Mathf.Clamp(listcount - 1, 0, 500);
        // selfRank counts entries with strictly higher winnings, so ties share the better rank.
        // For example, winnings 900, 500, 500 with a score of 500 gives rank 1.
        selfRank = 0;
        for (int i = 0; i < this.items.Count; i++)
        {
            if (this.items[i].weeklyWinnings > score)
            {
                selfRank++;
            }
        }
        PlayerData data = GameData.Instance().poolData.selfData;
        string uid = data.id;
        selfItem = null;
        // Looks up the local player's server entry by id.
        for (int i = 0; i < this.items.Count; i++)
        {
            if (this.items[i].id.Equals(uid))
            {
                selfItem = this.items[i];
                break;
            }
        }
        // An existing entry is taken out of the list and given the local score and name, so it can
        // be reinserted at the computed rank. Otherwise a new entry is built from the local player
        // data.
        if (selfItem != null)
        {
            this.items.Remove(selfItem);
            selfItem.SetWeeklyWinnings(score);
            selfItem.name = data.name;
        }
        else
        {
            selfItem = new WeekScoreItem(uid, data.name, data.lv - 1, score, data.region);
        }
        Debug.Log(" count=" + this.items.Count + "  selfRank="+ selfRank + " score="+score + " playNum="+playerNum);

        // From rank 50 on, the player is outside the shown list, and the rank is estimated
        // linearly between the 50th slot and the player count.
        int maxRankNum = 50;
        if (selfRank > maxRankNum-1)
        {
            // playerNum is raised to at least 51 and minScore to at least 1, so the span and the
            // divisor are positive. minScore is also lifted to score when score is higher.
            if (playerNum <= maxRankNum)
            {
                playerNum = maxRankNum + 1;
            }
            if (minScore == 0)
            {
                minScore = 1;
            }
            if (score > minScore)
            {
                minScore = score;
            }
            // relRank scales the remaining players by how far score falls below minScore. For
            // example, playerNum 1050, minScore 200 and score 50 give (1 - 0.25) * 1000 = 750, so
            // selfRank is 800.
            int relRank = (int)((1.0 - (double)score / minScore) * (playerNum - maxRankNum));
            selfRank = maxRankNum + relRank;
        }
        else
        {
            // Within the top 50, the self entry is inserted at its rank, clamped to the list
            // length.
            int insertIndex = Mathf.Clamp(selfRank, 0, this.items.Count);
            this.items.Insert(insertIndex, selfItem);
        }
    }

}
public class RoomMgrData
{

    public bool invalid;
    public List<RoomMgrState> states;
    public RoomMgrData()
    {
        invalid = false;
        states = new List<RoomMgrState>();
    }
    /// <summary>
    /// Merges each reported state into the entry with the same room id and adds entries for new
    /// ids. Rooms missing from the response keep their old values. invalid is set true on every
    /// call.
    /// </summary>
    public void Update(CCRoomMgrStateResponse response)
    {
        invalid = true;
        for (int i = 0; i < response.RoomMgrStatesCount; i++)
        {
            RoomMgrState roomState = GetRoomMgrState(response.RoomMgrStatesList[i].Id);
            roomState.update(response.RoomMgrStatesList[i]);
        }
    }

    private RoomMgrState GetRoomMgrState(int id)
    {
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].roomId == id)
            {
                return states[i];
            }
        }
        RoomMgrState state = new RoomMgrState(id);
        states.Add(state);
        return state;
    }

    /// <summary>
    /// Lookup only: returns null for an unknown id instead of creating an entry.
    /// </summary>
    public RoomMgrState GetRoomMgrState2(int typeId)
    {
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].roomId == typeId)
            {
                return states[i];
            }
        }
        return null;
    }
}
public class RoomMgrState
{
    public int roomId;
    public long playerNum;
    public RoomMgrState()
    {
        roomId = 0;
        playerNum = 0;
    }
    /// <summary>
    /// playerNum starts at 0 until update copies the server value.
    /// </summary>
    public RoomMgrState(int id)
    {
        roomId = id;
    }
    public void update(CCRoomMgrState state)
    {
        roomId = state.Id;
        playerNum = state.PlayerNum;
    }
}
