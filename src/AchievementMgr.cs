/*
 * Owns the 34 Achievement objects as a lazily created singleton and records progress for game
 * events. Init pairs each loaded table row with its saved progress from GameData, so
 * AchievementData.LoadData must run first. CheckUnlock then updates the count according to the
 * achievement kind, tries an unlock, uploads the new count and state, and logs any unlock to
 * Flurry.
 */
using UnityEngine;

public class AchievementMgr
{
    public const int NUM = 34;

    public Achievement[] achs;

    public static AchievementMgr g_Instance;

    public static AchievementMgr Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new AchievementMgr();
        }
        return g_Instance;
    }

    public void Init()
    {
        achs = new Achievement[AchievementMgr.NUM];
        for (int i = 0; i < AchievementMgr.NUM; i++)
        {
            AchievementData data = AchievementData.GetAchivementData(i);
            DD_Ach dd_Data = GameData.Instance().achData.Get_DD_Ach(data);
            achs[i] = new Achievement(data.m_Id, data, dd_Data);
        }
    }
    public void Test()
    {
        for (int i = 0; i < AchievementMgr.NUM; i++)
        {
            // Pushes 300 into every achievement from id 24 upward.
            if (i >= AchVisitId.VS_9BALL_1V1_SENIOR_TIMES)
        	{
                CheckUnlock(i, 300);
        	}
        }
    }
    public Achievement GetAch(int visitId)
    {
        // Looks up by array position, not by id; GetAchById searches by id instead.
        return achs[visitId];
    }
    public Achievement GetAchById(int id)
    {
        for (int i = 0; i < achs.Length; i++)
        {
            if (achs[i].Id == id)
            {
                return achs[i];
            }
        }
        return null;
    }
    public void CheckAllUnlock()
    {
        for (int i = 0; i < achs.Length; i++)
        {
            achs[i].CheckUnlock();
        }
    }
    /// <summary>
    /// The meaning of addNum depends on the id. For the pot count it is the best single shot kept.
    /// For cues and icons it is the full owned total. For the streak, zero resets it and any other
    /// value adds one win. For every other id it is an increment.
    /// </summary>
    public bool CheckUnlock(int visitId, int addNum)
    {
        Achievement ach = GetAchById(visitId);
        if (ach == null)
        {
            Debug.Log(" ****** ach mgr: get ach by id is null ****** id=" + visitId);
            return false;
        }
        if (visitId == AchVisitId.ONCE_SHOOT_POTBALL_COUNT)
        {
            if (ach.Num < addNum)
                ach.Num = addNum;
        }
        else if (visitId == AchVisitId.OWN_CUES)
        {
            ach.Num = addNum; 
        }
        else if (visitId == AchVisitId.UNLOCK_AVATAR_ICON_NUM)
        {
            ach.Num = addNum; 
        }
        else if (visitId == AchVisitId.WIN_STREAK)
        {
            if (addNum == 0)
                ach.Num = 0;
            else
                ach.Num++;
        }
        else
        {
            ach.Num += addNum;
        }
        bool isU = ach.CheckUnlock();
        // 上传服务器
        NetMgr.Instance().UploadTaskData(ach.Id, ach.Num, ach.State, 0);
        //成就发生变化的时候调用  flurry用来统计玩家完成多少成就
        if (isU)
        {
            // The tier is read after the unlock, so id 3 going from state 3 to 4 logs event 31.
            int eventId =visitId*10+ach.Lv;
            Flurry.FlurryLogEvent(Flurry.ACH_COMPLETE,eventId);
        }

        return isU;
    }
    public void CheckItemUnlock(int itemType)
    {
        if (itemType == 10)
        {
            // Passes one less than the owned count, floored at zero.
            int index = GameData.Instance().assetData.CueCount() - 1;
            if (index < 0)
                index = 0;
            CheckUnlock(AchVisitId.OWN_CUES, index);
        }
        else if (itemType == 14)
        {
            int index = GameData.Instance().assetData.IconCount() - 1;
            if (index < 0)
                index = 0;
            CheckUnlock(AchVisitId.UNLOCK_AVATAR_ICON_NUM, index);
        }
    }
    public void CheckOwnNum()
    {
        CheckItemUnlock(10);
        CheckItemUnlock(14);
    }

    public bool HaveRewardAchItem()
    {
        for (int i = 0; i < achs.Length; i++)
        {
            if (achs[i].IsUnLocked)
                return true;
        }
        return false;
    }
    public int GetFirstRewardAchId()
    {
        for (int i = 0; i < achs.Length; i++)
        {
            // Returns the array index, not the id, of the first achievement with a reward waiting,
            // or -1 if there is none.
            if (achs[i].IsUnLocked)
                return i;
        }
        return -1;
    }
}
