/// <summary>
/// Loads the country table from Datas/Country into a static array of 240 rows. Rows are found by
/// m_Id with a binary search, so the resource rows must be sorted in ascending id order.
/// GetIconNameById adds a range filter on top of that search and returns only the icon name.
/// </summary>
public class CountryData
{
    private static CountryData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// CountryEn
    /// </summary>
    public string m_CountryEN;
    /// <summary>
    /// CountryCN
    /// </summary>
    public string m_CountryCN;
    /// <summary>
    /// Icon
    /// </summary>
    public string m_IconName;

    private static int NUM = 240;
    public static void LoadData()
    {
        int num = NUM;
        datas = new CountryData[num];
       string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Country", TxtReadUtil.SPS);
        CountryData data = new CountryData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (CountryData)os[i];
        }
    }

    //二分法取一个对象
    public static CountryData GetDataById(int id)
    {
        int left = 0;
        int right = datas.Length - 1;

        while(left <= right)
        {
            // Takes the midpoint as left plus half the gap; for left 4 and right 9 this gives 4 +
            // 2 = 6.
            int mid = left + ((right - left)>>1);
            if(datas[mid].m_Id == id)
            {
                return datas[mid];
            }
            else if(datas[mid].m_Id > id)
            {
                right = mid - 1;
            }
            else
            {
                left = mid + 1;
            }
        }
        // Reached when no row has the requested id.
        return null;
    }

    public static string GetIconNameById(int id)
    {
        // An id below -1 or above 238 returns an empty string without searching.
        if(id<-1 || id >238)
            return string.Empty;
        return GetDataById(id).m_IconName;
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
