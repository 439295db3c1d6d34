/*
 * Loads the cue table from Datas/Cue and precomputes display strings for each cue. Cues are found
 * by m_Id with a binary search, so the resource rows must be in ascending id order. LoadData fills
 * the static datas array and calls handle on every row; handle formats price, sprite names,
 * durability, charge, stats, coin-back, experience bonus and unlock level. Durability strings are
 * later refreshed from the player's owned-cue records through Update_Str or UpdateAll_Str.
 * StatisNum counts cues per type band and checks each one against ownership in GameData. A maximum
 * durability of -1 marks a permanent cue.
 */
using UnityEngine;

public class CueData
{
    public static CueData[] datas;
    public int m_Id;
    public string m_name;
    public int m_Type;
    public int m_Price;
    public int m_PriceType;
    public int m_Force;
    public int m_Spin;
    public int m_Time;
    public int m_Aim;
    public int m_Charge;
    public int m_UnlockLv;
    public int m_Durability;
    public int m_ExpAdd;
    public int m_CoinBack;
    public int m_Level;
    public int m_insteadType;
    public int m_insteadMin;
    public int m_insteadMax;

    public string m_KeyId;
    public string Str_Price;
    public string Str_SpriteName;

    /// <summary>
    /// 碎片 用 
    /// </summary>
    public string[] Str_Fragment_SpriteName;

    public string Str_Durability;

    public string Str_Charge;

    public string Str_CoinBack;

    public string Str_ExpAdd;
    public string Str_Force;
    public string Str_Spin;
    public string Str_Time;
    public string Str_Aim;

    public string Str_UnlockLv;

    public CueData()
    {
        // Sized to match the four-pass loop in handle, which writes every slot.
        Str_Fragment_SpriteName = new string[4];//4个碎片
    }

    /// <summary>
    /// 标准类型起始值
    /// </summary>
    public static int TYPE_STANDARD = 1000;
    /// <summary>
    /// 宝石类型起始值
    /// </summary>
    public static int TYPE_GEM = 2000;
    /// <summary>
    /// 宝箱类型起始值
    /// </summary>
    public static int TYPE_BOX = 3000;
    /// <summary>
    /// 碎片类型起始值
    /// </summary>
    public static int TYPE_COUNTRY = 4000;
    /// <summary>
    /// 球杆类型的总数与拥有数统计
    /// </summary>
    public static int[] ALL_NUMS = new int[4];
    /// <summary>
    /// Both counters are indexed by type band: index 0 holds types in the 1000s, 1 the 2000s, 2 the
    /// 3000s and 3 the 4000s.
    /// </summary>
    public static int[] HAS_NUMS = new int[4];

    private static int NUM = 87;

    /// <summary>
    /// Zeroes both counters so that StatisNum and LoadData can run again without counting twice.
    /// </summary>
    private static void InitNums()
    {
        for (int i = 0; i < ALL_NUMS.Length; i++)
        {
            ALL_NUMS[i] = 0;
            HAS_NUMS[i] = 0;
        }
    }
    public static void StatisNum()
    {
        AssetData data = GameData.Instance().assetData;
        InitNums();
        for (int i = 0; i < datas.Length; i++)
        {
            int type = datas[i].m_Type;
            // Maps a type to its band; m_Type 2005 gives 2005 / 1000 - 1 = 1. A type below 1000,
            // or 5000 and above, falls outside the four slots and throws.
            int index = type / 1000 - 1;
            ALL_NUMS[index]++;
            // Ownership is checked by row position i in datas.
            if (data.IsOwnCue(i))
            {
                HAS_NUMS[index]++;
            }
        }
    }

    /// 数据初始化
    public static void LoadData()
    {
        InitNums();
        int num = NUM;
        datas = new CueData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Cue", TxtReadUtil.SPS);
        CueData data = new CueData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (CueData)os[i];
            // Stores the id as a string; m_Id 12 gives "12".
            datas[i].m_KeyId = datas[i].m_Id + "";
            // handle reads the fields that were just parsed, so it runs on each row right after
            // the cast.
            datas[i].handle();
        }
    }

    public string toString()
    {
        return " m_id=" + m_Id;
    }

    //二分法取一个对象
    public static CueData GetCueDataById(int id)
    {
        int left = 0;
        int right = datas.Length - 1;

        // Needs datas sorted in ascending m_Id order; returns null when the id is absent.
        while (left <= right)
        {
            int mid = left + ((right - left) >> 1);
            if (datas[mid].m_Id == id)
            {
                return datas[mid];
            }
            else if (datas[mid].m_Id > id)
            {
                right = mid - 1;
            }
            else
            {
                left = mid + 1;
            }
        }
        return null;
    }
    private void handle()
    {
        Str_Price = m_Price + "";
        Str_SpriteName = "Cue" + m_Id;

        int level = m_Level;

        for (int i = 0; i < 4; i++)
        {
            // Sprite names use the level minus one, so a level 3 cue gets fragment2_icon0 through
            // fragment2_icon3.
            Str_Fragment_SpriteName[i] = "fragment" + (level - 1) + "_icon" + i;
        }

        // Starts with the current durability equal to the maximum until owned-cue data refreshes
        // it.
        UpdateDurability_Str(m_Durability);


        UpdateCharge_Str();

        #region [属性]
        UpdatePorperty_Str();
        #endregion

        Str_CoinBack = m_CoinBack + "%";

        Str_ExpAdd = m_ExpAdd + "%";
        //球杆解锁等级
        Str_UnlockLv = "Unlock Level " + m_UnlockLv;
    }
    private void UpdatePorperty_Str()
    {
        Str_Force = (int)Var.GetCueForce(m_Force, 1) + "";
        // The "f3" format keeps three decimal places, so 0.5 is shown as 0.500.
        Str_Spin = Var.GetCueSpin(m_Spin, 1).ToString("f3");
        Str_Time = "+" + m_Time + "s / shot";
        Str_Aim = Var.GetCueAimLength(m_Aim).ToString("f3");
    }

    public void UpdateDurability_Str(int durability)
    {
        // Checks the table maximum, not the value passed in. A permanent cue shows NA/NA whatever
        // durability is given; otherwise 40 out of 100 shows "40/100".
        if (m_Durability == -1)
        {
            Str_Durability = "NA/NA";
        }
        else
        {
            Str_Durability = durability + "/" + m_Durability;
        }
    }
    public void UpdateCharge_Str()
    {
        // A permanent cue shows a charge of 0.
        if (m_Durability == -1)
        {
            Str_Charge = "0";
        }
        else
        {
            Str_Charge = "" + m_Charge;
        }
    }

    public static void Update_Str(DD_Cue cue)
    {
        if (cue == null)
        {
            return;
        }
        // cue.id is used as an array index here, so it must be below datas.Length. A null array or
        // one that is too short leaves the strings unchanged.
        if (datas == null || datas.Length - 1 < cue.id)
        {
            return;
        }

        datas[cue.id].UpdateDurability_Str(cue.durability);
    }
    public static void UpdateAll_Str()
    {
        AssetData data = GameData.Instance().assetData;

        for (int i = 0; i < datas.Length; i++)
        {
            // Looks up the owned record by m_Id; a cue the player does not own keeps its current
            // string.
            DD_Cue cue = data.Get_DDCue(datas[i].m_Id);
            if (cue != null)
            {
                datas[i].UpdateDurability_Str(cue.durability);
            }
        }
    }

    public bool IsPermanent()
    {
        return (m_Durability == -1);
    }
    public bool IsFullDurability()
    {
        if (IsPermanent())
        {
            return true;
        }

        // Takes the current durability from the player's asset data and compares it with the table
        // maximum.
        int durability = GameData.Instance().assetData.GetDurability(this);

        return durability == this.m_Durability;
    }
}
