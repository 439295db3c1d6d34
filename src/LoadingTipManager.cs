/// <summary>
/// 获取加载提示文字管理器
/// </summary>
public class LoadingTipManager:TipMgr
{
	/// <summary>
	/// A lazily created singleton that hands out loading tips in rotation, using a counter kept in
	/// settingData. TIP_NUM also sizes the tip table.
	/// </summary>
	public const int TIP_NUM = 24;
    private static LoadingTipManager g_Instance;

    public static LoadingTipManager Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new LoadingTipManager();
        }

        return g_Instance;
    }

    public override string GetTip()
    {
        SettingData sd = GameData.Instance().settingData;

        // The counter is incremented after use and then taken modulo 24, so a counter of 25 shows
        // tip 1 and leaves 26 stored.
        int tmpTipId = sd.loadingTipId++ % TIP_NUM;
		
		return "Tips: "+LoadingTipData.GetLoadingTipData(tmpTipId).m_Dsp;
    }
}
