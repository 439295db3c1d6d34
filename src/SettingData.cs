/// <summary>
/// 游戏设置数据
/// </summary>
public class SettingData : RWData
{
    /// <summary>
    /// Settings are saved under this key; changing it loses the settings already stored.
    /// </summary>
    public static readonly string prefsKey = "SettingData";

    /// <summary>
    /// 游戏开启次数
    /// </summary>
    public int startGameTimes;
    /// <summary>
    /// 游戏异常关闭次数
    /// </summary>
    public int gameInterruptTimes;
    public bool isShowedMoreGame;
    public int loadingTipId;
    public int backMenuTimes;

    /// <summary>
    ///  背景音乐开关
    /// </summary>
    public bool musicOn = true;
    /// <summary>
    /// 打球音效开关
    /// </summary>
    public bool soundOn = true;
    public bool notificationOn = true;
    public bool isTutorialOver;
    public bool isRated;
    public bool isRateTipped;
    public int helpItemTipId;
    public bool helpItemTipOver;

    #region [首次游戏]
    /// <summary>
    /// 首次大头针单挑开始
    /// </summary>
    public bool first8BallStart;
    /// <summary>
    /// 首次大头针单挑结束
    /// </summary>
    public bool first8BallFinish;
    /// <summary>
    /// 首次小头针单挑开始
    /// </summary>
    public bool first9BallStart;
    /// <summary>
    /// 首次小头针单挑结束
    /// </summary>
    public bool first9BallFinish;
    /// <summary>
    /// 首次大头针回合开始
    /// </summary>
    public bool first8TourBallStart;
    /// <summary>
    /// 首次大头针回合结束
    /// </summary>
    public bool first8TourBallFinish;

    #endregion

    /// <summary>
    /// -1 marks the limited-time offer as not started; these values are kept only on this device.
    /// </summary>
    public int limitedTimeProgress = -1;
    public long limitedTime_curTime = -1;
    public long limitedTime_EndTime = -1;
}
