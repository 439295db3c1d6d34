/*
 * Central holder for the info overlay's widgets. Update pumps both tip queues every frame.
 * ShowConnectLoading and HideConnectLoading wrap the loading overlay and, when asked, turn the
 * global UI event flag off or back on. Init initializes the rank, achievement, daily task and slot
 * groups, but not the player info or tutorial groups.
 */
using UnityEngine;

public class InfPanelCtr : MonoBehaviour
{
    //玩法强化Tip
    public DynamicTipWidget playStrenghtenTip;

    //连接加载页
    public ConnectLoadingCtr connectLoadingCtr;

    //游戏 tip
    public DynamicTipWidget gameTip;

    public NetStateCtr netStateCtr;

    //玩家信息栏
    public PlayerInfGroupCtr playerInfGroupCtr;

    //排行榜
    public RankGroupCtr rankGroupCtr;

    //成就页
    public AchGroupCtr achGroupCtr;

    //每日任务
    public DailyTaskGroupCtr dailyTaskGroupCtr;

    //slot界面
    public SlotGroupCtr slotGroupCtr;

    //Tutorial
    public TutorialGroupCtr tutorialGroupCtr;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        playStrenghtenTip.HandleTips();

        gameTip.HandleTips();
	}

    #region showConnectLoading
    /// <summary>
    /// 显示连接加载
    /// </summary>
    /// <param name="tip"></param>
    public void ShowConnectLoading(string tip, bool shieldEvent)
    {
        connectLoadingCtr.Show(tip);

        if (shieldEvent)
        {
            // Blocks UI input while loading; HideConnectLoading(true) or the overlay's offline
            // button turns it back on.
            GameMgr.Instance().M_UIEventEnable = false;
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideConnectLoading(bool closeShieldEvent)
    {
        connectLoadingCtr.Hide();

        if (closeShieldEvent)
        {
            GameMgr.Instance().M_UIEventEnable = true;
        }
    }
    #endregion

    #region GameTip
    public void ShowGameTip(string tip)
    {
        // Game tips carry no icon name and use black text.
        gameTip.AddTip(string.Empty,tip, MColor.BLACK);
    }
    #endregion

    #region NetState
    public void SetNetStateVisible(bool visible)
    {
        Util3D.SetItemVisible(this.netStateCtr, visible);
    }
    #endregion

    public void Init()
    {
        rankGroupCtr.Init();
        achGroupCtr.Init();
        dailyTaskGroupCtr.Init();
        slotGroupCtr.Init();
    }
}
