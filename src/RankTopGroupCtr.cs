/*
 * Draws the leaderboard header: the local player's level, name, flag, avatar, weekly winnings,
 * rank, three prize slots and a countdown. RankGroupCtr calls UpdateUI with the tab type and
 * whether rank data has arrived. Without data, winnings, rank and countdown show hash placeholders
 * and the timer is paused. With data, an absolute end time is fixed from server time plus
 * rankData.leftTime, and a SimpleTimer ticked from Update rewrites the countdown through
 * OnUpdateUILeftTime.
 */
using UnityEngine;

public class RankTopGroupCtr : MonoBehaviour {

    public UILabel lv_UILabel;
    public UILabel name_UILabel;
    public UISprite flag_UISprite;

    public UILabel win_UILabel;
    public UILabel rank_UILabel;

    public UILabel[] prizes_UILabel;
    public UISprite[] prizes_UISprite;

    public UILabel leftTime_UILabel;

    public UISprite icon_UISprite;

    private int m_TypeId;
    private bool m_Valid;

    /// <summary>
    /// Created lazily by the first UpdateUI_LeftTime and left paused until valid data restarts it.
    /// </summary>
    private SimpleTimer timer;
    /// <summary>
    /// An absolute mark on the CurrentTimeMills_Server scale, so the countdown keeps falling
    /// between UpdateUI calls.
    /// </summary>
    private long endTime;

    // Update is called once per frame
    void Update () {
		if (timer != null)
        {
            timer.Update();
        }
	}
    private void Init_Timer()
    {
        timer = new SimpleTimer(1);
        timer.Delegate_OnTime = OnUpdateUILeftTime;
        timer.Pause();
    }

    public void UpdateUI(int typeId, bool valid)
    {
        m_TypeId = typeId;
        m_Valid = valid;
        PlayerData data = GameData.Instance().playerData;
        lv_UILabel.text = data.str_lv;
        name_UILabel.text = data.name;

        UpdateUI_WinAndRank();
        UpdateUI_Prized();
        UpdateUI_LeftTime();
        UpdateUI_Flag();

        SpriteName.UpdateUISpriteName(14, data.icon_id, icon_UISprite);
    }

    public void UpdateUI_Flag()
    {
        int region = GameData.Instance().playerData.region;
        flag_UISprite.spriteName = CountryData.GetIconNameById(region);
    }
    private void UpdateUI_LeftTime()
    {
        if (timer == null)
        {
            Init_Timer();
        }
        if (!m_Valid)
        {
            leftTime_UILabel.text = "End In: ######";
            timer.Pause();
        }
        else
        {
            // With leftTime 90000, the first tick gives tl of about 90000, and 90 is passed to
            // GetTimeString_hms.
            endTime = TimeUtil.CurrentTimeMills_Server() + GameData.Instance().netData.rankData.leftTime;
            timer.Restart(true);
        }
    }
    private void OnUpdateUILeftTime()
    {
        long tl = endTime - TimeUtil.CurrentTimeMills_Server();

        leftTime_UILabel.text = "End In: " + TimeUtil.GetTimeString_hms(tl / 1000);
    }

    private void UpdateUI_WinAndRank()
    {
        if (!m_Valid)
        {
            win_UILabel.text = "####";
            rank_UILabel.text = "# ####";
        }
        else
        {
            win_UILabel.text = GameData.Instance().playerData.other_data.weekly_winnings + string.Empty;

            WeekScoreStatis wss = GameData.Instance().netData.rankData.GetWeekSocreStatis(m_TypeId, false);
            // selfRank is zero-based, so 0 shows "# 1".
            rank_UILabel.text = "# " + (wss.selfRank + 1);
        }
    }
    private void UpdateUI_Prized()
    {
        int lv = GameData.Instance().playerData.league_lv;
        // GetId gives a base id for the player's league level and tab; the three prize slots read
        // it and the next two ids, so both prize arrays need at least three entries.
        int id = WeekRankRewardData.GetId(lv, m_TypeId);
        for (int i = 0; i < 3; i++)
        {
            WeekRankRewardData data = WeekRankRewardData.GetDataById(id + i);
            int type = data.m_RewardType;
            int number = data.m_Reward;
            SpriteName.UpdateUISpriteName(type, 0, prizes_UISprite[i]);
            prizes_UILabel[i].text = string.Empty + number;
        }

    }

    public void OnInfo()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowRankRuleDlg(m_TypeId);
    }

    public void OnLastWeekResult()
    {
        // Ignored until rank data has arrived; a negative weeklyWinnings in last week's own entry
        // means no play, which gets a tip in place of the result dialog.
        if (!m_Valid)
        {
            return;
        }
        WeekScoreStatis wss = GameData.Instance().netData.rankData.GetWeekSocreStatis(m_TypeId, true);
        if (wss.selfItem.weeklyWinnings < 0)
        {
            UIMgr2D.Instance().dlgPanelCtr.ShowSpecialTipDlg("LAST WEEK RESULT", "There are no results available since you didn't play last week.");
        }
        else
        {
            UIMgr2D.Instance().dlgPanelCtr.ShowRankResultDlg(m_TypeId);
        }
    }
}
