/*
 * Holds the box price table. LoadData reads the Datas/FragmentBox resource, parses it into BoxData
 * rows and stores them in a static array of three slots; GetBoxDataById then returns a row by
 * array position.
 */
using System;

public class BoxData
{
    private static BoxData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Name
    /// </summary>
    public string m_Name;
    /// <summary>
    /// Type
    /// </summary>
    public int m_Type;
    /// <summary>
    /// PriceType
    /// </summary>
    public int m_PriceType;
    /// <summary>
    /// Price
    /// </summary>
    public int m_Price;


    private static int NUM = 3;
    public static void LoadData()
    {
        int num = NUM;
        datas = new BoxData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/FragmentBox", TxtReadUtil.SPS);
        BoxData data = new BoxData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (BoxData)os[i];
        }
    }
    public static BoxData GetBoxDataById(int id)
    {
        // The id is an array index with no range check, so it must lie in 0 to 2, and LoadData
        // must have run first.
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
