/*
 * Loads the share-message table from Datas/Share and picks which share entries a finished match
 * qualifies for. GetSharedIds checks the win streak, combo, multi-pot, table-clear and break-pot
 * results in the match's PoolData. It writes up to two entry ids into the static sharedIds array.
 * GetDsp and GetIconId then turn an entry into text and an icon number; entries 6 and 7 fill in
 * their count from GameData's versus statistics.
 */
using System;

public class ShareData
{
    private static ShareData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Title
    /// </summary>
    public string m_Title;
    /// <summary>
    /// Description
    /// </summary>
    public string m_Dsp;
    public string m_AddDsp1;
    public string m_AddDsp2;


    private static int NUM = 10;

    /// <summary>
    /// 连胜分享的场次界限
    /// </summary>
    public static int[] winStreakNums = new int[] { 3, 5, 10, 20, 50, 100 };

    /// <summary>
    /// 疯狂连击的分数界限
    /// </summary>
    public static int crazyComboNum = 5;
    /// <summary>
    /// 完美球的分数界限
    /// </summary>
    public static int magicShotNum = 3;

    /// <summary>
    /// 保存两个分享id
    /// </summary>
    public static int[] sharedIds = new int[] { -1, -1 };

    public static void LoadData()
    {
        int num = NUM;
        datas = new ShareData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Share", TxtReadUtil.SPS);
        ShareData data = new ShareData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (ShareData)os[i];
        }
    }

    public static ShareData GetDataById(int id)
    {
        // A position lookup with no range check, valid for ids 0 to 9.
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    /// <returns></returns>
    public string GetDsp()
    {
        // Entries 0 to 5, 8 and 9 use their text as stored. Entries 6 and 7 replace the [num]
        // placeholder, and any other id gives an empty string.
        if (m_Id < 6 || m_Id == 8 || m_Id == 9)
        {
            return m_Dsp;
        }

        VSStatisData data = GameData.Instance().poolData.vsStatisData;

        if (m_Id == 6)
        {
            return m_Dsp.Replace("[num]", data.maxComboInOneRound + "");
        }
        else if (m_Id == 7)
        {
            return m_Dsp.Replace("[num]", data.maxPottedInOneShoot + "");
        }

        return string.Empty;
    }
    public int GetIconId()
    {
        if (m_Id < 6)
        {
            return 0;
        }

        // Entries 6 to 9 map to icons 1 to 4; all win-streak entries share icon 0.
        return m_Id - 5;
    }

    #region [Test]
    public static int[] Test_GetSharedIds()
    {
        sharedIds[0] = 5;
        sharedIds[1] = 7;

        return sharedIds;
    }
    #endregion
    /// <summary>
    /// 获取分享id
    /// </summary>
    public static int[] GetSharedIds(PoolData data)
    {
        // Both slots are reset on each call because the same static array is reused and returned.
        sharedIds[0] = -1;
        sharedIds[1] = -1;

        //分享的连胜数
        int winStreak = data.selfData.winStreak;

        //连胜多少场
        for (int i = 0; i < 6; i++)
        {
            // Only an exact match counts: a streak of 5 sets slot 0 to 1, while a streak of 6 sets
            // nothing.
            if (winStreak == winStreakNums[i])
            {
                sharedIds[0] = i;
            }
        }

        int maxCpntinueHitNum = data.vsStatisData.maxComboInOneRound;
        int maxBallPotNum = data.vsStatisData.maxPottedInOneShoot;

        //疯狂连击
        if (maxCpntinueHitNum >= crazyComboNum)
        {
            // Each later achievement fills slot 0 if it is free and otherwise overwrites slot 1,
            // so slot 1 ends up with the last qualifying one. A streak of 3, a combo of 5 and
            // three pots in one shot give {0, 7}.
            if (sharedIds[0] == -1)
            {
                sharedIds[0] = 6;
            }
            else
            {
                sharedIds[1] = 6;
            }
        }

        //完美球
        if (maxBallPotNum >= magicShotNum)
        {
            if (sharedIds[0] == -1)
            {
                sharedIds[0] = 7;
            }
            else
            {
                sharedIds[1] = 7;
            }
        }
        //清台水平
        int cleanNum = data.poolType == 0 ? 8 : 9;

        if (data.vsStatisData.pottedCountInOneTurn >= cleanNum)
        {
            if (sharedIds[0] == -1)
            {
                sharedIds[0] = 8;
            }
            else
            {
                sharedIds[1] = 8;
            }
        }

        //超级开球
        if (data.vsStatisData.isPot8BallInFirstShoot)
        {
            if (sharedIds[0] == -1)
            {
                sharedIds[0] = 9;
            }
            else
            {
                sharedIds[1] = 9;
            }
        }
        return sharedIds;
    }
}
