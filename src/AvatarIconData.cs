/// <summary>
/// Loads the avatar icon table from the Datas/AvatarIcon resource into a static array of eight rows
/// and returns rows by position. LoadData must run before GetAvatarIconDataById, which uses the id
/// directly as an array index, so an id outside 0 to 7 throws instead of returning null.
/// </summary>
public class AvatarIconData
{
    private static AvatarIconData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Name
    /// </summary>
    public string m_name;
    /// <summary>
    /// PriceType
    /// </summary>
    public int m_PriceType;
    /// <summary>
    /// Price
    /// </summary>
    public int m_Price;


    private static int NUM = 8;

    public static void LoadData()
    {
        int num = NUM;
        datas = new AvatarIconData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/AvatarIcon", TxtReadUtil.SPS);
        AvatarIconData data = new AvatarIconData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (AvatarIconData)os[i];
        }
    }
    public static AvatarIconData GetAvatarIconDataById(int id)
    {
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
