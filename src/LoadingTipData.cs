/*
 * Reads the tip table from Datas/Tips into a static array sized by LoadingTipManager.TIP_NUM. It
 * turns every '#' in a tip into a comma and serves tips by index.
 */
using System;

/// <summary>
/// 加载提示文字数据
/// </summary>
public class LoadingTipData
{
	public int m_Id;

	public string m_Dsp;


    private static LoadingTipData[] datas;

    public static void LoadData()
    {
        int tmpSize = LoadingTipManager.TIP_NUM;

        datas = new LoadingTipData[tmpSize];
        string[] lines = TxtReadUtil.ReadFromFileInResources("Datas/Tips");
        LoadingTipData data = new LoadingTipData();
        // The throwaway instance only supplies the row type for parsing. LoadData must run before
        // GetLoadingTipData, which indexes the array directly.
        System.Object[] objs = ParseData.ParseObjects(data.GetType(), lines, 0, tmpSize);
        for (int i = 0; i < objs.Length; i++)
        {
            datas[i] = (LoadingTipData)objs[i];
            datas[i].m_Dsp = datas[i].m_Dsp.Replace("#", ",");
        }
    }

    public static LoadingTipData GetLoadingTipData(int id)
    {
        return datas[id];
    }
}
