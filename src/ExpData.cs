/// <summary>
/// 等级和经验数据
/// </summary>
public class ExpData
{
    private static ExpData[] datas;
    public int m_Id;
    /// <summary>
    /// value
    /// </summary>
    public int m_Value;


    private static int NUM = 200;
    public static void LoadData()
    {
        int num = NUM;
        datas = new ExpData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Exp", TxtReadUtil.SPS);
        ExpData data = new ExpData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (ExpData)os[i];
        }
    }

    /// <summary>
    /// 根据经验获取对应的等级与进度
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public static LvData GetLvByExp(long exp)
    {
        // Walks the levels in order and subtracts each level's requirement; the first level that
        // drives exp below zero is the current one. With requirements of 100 and 200 and exp 250,
        // 150 remains after level 0 and -50 at level 1, so lv is 1 and progress is (-50 + 200) /
        // 200 = 0.75.
        LvData lvData = new LvData();
        for (int i = 0; i < NUM; i++)
        {
            exp -= datas[i].m_Value;
            if (exp < 0)
            {
                lvData.lv = i;
                //进度为该等级还需多少经验除以该等级升级所需要的经验
                lvData.progress = (float)(exp + datas[i].m_Value) / (float)datas[i].m_Value;
                return lvData;
            }
        }
        // Experience beyond the sum of all NUM requirements caps at the last level with full
        // progress.
        lvData.lv = NUM - 1;
        lvData.progress = 1.0f;
        return lvData;
    }

    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
/// <summary>
/// Result pair for GetLvByExp. lv is zero-based, and PlayerData adds one to it.
/// </summary>
public class LvData
{
    public int lv;
    /// <summary>
    /// 当前在等级的经验  当前等级升级所需要的经验
    /// </summary>
    public float progress;

    public LvData()
    {
        lv = 0;
        progress = 0f;
    }
}
