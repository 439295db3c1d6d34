/*
 * Loads the seven-row daily bonus table from Datas/DailyBonus into a static array; GetDataById
 * returns a row by position.
 */
using System;

public class DailyBounsData
{
    private static DailyBounsData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Type
    /// </summary>
    public int m_Type;
    /// <summary>
    /// ItemId
    /// </summary>
    public int m_ItemId;
    /// <summary>
    /// Num
    /// </summary>
    public int m_Num;


    private static int NUM = 7;
    public static void LoadData()
    {
        int num = NUM;
        datas = new DailyBounsData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/DailyBonus", TxtReadUtil.SPS);
        DailyBounsData data = new DailyBounsData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (DailyBounsData)os[i];
        }
    }
    public static DailyBounsData GetDataById(int id)
    {
        // A position lookup with no bounds check, so the id must be 0 to 6 and LoadData must have
        // run first.
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
