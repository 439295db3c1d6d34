/*
 * Loads the twelve-row cue fragment table from Datas/CueFragment and keeps two lookups. The array
 * maps a fragment row position to its cue id, and a dictionary built during LoadData maps a cue id
 * to its fragment id. LoadData must run before either lookup.
 */
using System.Collections.Generic;

public class FragmentData
{
    private static FragmentData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Name
    /// </summary>
    public string m_Name;
    /// <summary>
    /// CueId
    /// </summary>
    public int m_CueId;
    /// <summary>
    /// insteadType
    /// </summary>
    public int m_insteadType;
    /// <summary>
    /// insteadMin
    /// </summary>
    public int m_insteadMin;
    /// <summary>
    /// insteadMax
    /// </summary>
    public int m_insteadMax;

    public static Dictionary<int, int> dic_cueId_FragmentId;
    private static int NUM = 12;
    public static void LoadData()
    {
        if (dic_cueId_FragmentId == null)
        {
            dic_cueId_FragmentId = new Dictionary<int, int>();
        }
        // Cleared so that a repeated LoadData rebuilds the map instead of failing on keys that
        // already exist.
        dic_cueId_FragmentId.Clear();

        int num = NUM;
        datas = new FragmentData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/CueFragment", TxtReadUtil.SPS);
        FragmentData data = new FragmentData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (FragmentData)os[i];
            // Dictionary.Add throws if two rows share the same cue id.
            dic_cueId_FragmentId.Add(datas[i].m_CueId, datas[i].m_Id);
        }
    }

    public static int GetCueIdByFragmentId(int id)
    {
        return datas[id].m_CueId;
    }

    public static int GetFragmentIdByCueId(int id)
    {
        // Throws KeyNotFoundException for a cue id that has no fragment row.
        return dic_cueId_FragmentId[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
