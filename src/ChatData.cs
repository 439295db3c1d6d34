/// <summary>
/// Keeps the chat phrase table from Datas/ChatPack in a static array of 17 rows; LoadData fills it
/// and GetChatDataById reads it by position.
/// </summary>
public class ChatData
{
    private static ChatData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Talking
    /// </summary>
    public string m_Talking;
    /// <summary>
    /// PackId
    /// </summary>
    public int m_PackId;


    public static int NUM = 17;
    public static void LoadData()
    {
        int num = NUM;
        datas = new ChatData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/ChatPack", TxtReadUtil.SPS);
        ChatData data = new ChatData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (ChatData)os[i];
        }
    }
    public static ChatData GetChatDataById(int id)
    {
        // An id outside 0 to NUM - 1 yields null rather than an index exception; NUM is public, so
        // changing it also moves this bound.
        if (id < 0 || id > NUM - 1)
        {
            return null;
        }
        else
        {
            return datas[id];
        }
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
