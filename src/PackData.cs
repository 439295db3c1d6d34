/// <summary>
/// Pack table with up to three type, sub-id and count triples per pack; the id is the array index.
/// </summary>
public class PackData
{
    private static PackData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Type1
    /// </summary>
    public int m_Type1;
    /// <summary>
    /// SubId1
    /// </summary>
    public int m_SubId1;
    /// <summary>
    /// Num1
    /// </summary>
    public int m_Num1;
    /// <summary>
    /// Type2
    /// </summary>
    public int m_Type2;
    /// <summary>
    /// SubId2
    /// </summary>
    public int m_SubId2;
    /// <summary>
    /// Num2
    /// </summary>
    public int m_Num2;
    /// <summary>
    /// Type3
    /// </summary>
    public int m_Type3;
    /// <summary>
    /// SubId3
    /// </summary>
    public int m_SubId3;
    /// <summary>
    /// Num3
    /// </summary>
    public int m_Num3;


    private static int NUM = 3;
    public static void LoadData()
    {
        int num = NUM;
        datas = new PackData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Pack", TxtReadUtil.SPS);
        PackData data = new PackData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (PackData)os[i];
        }
    }
    /// <summary>
    /// Ids outside 0 to 2 throw; there is no range check.
    /// </summary>
    public static PackData GetPackDataById(int id)
    {
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
