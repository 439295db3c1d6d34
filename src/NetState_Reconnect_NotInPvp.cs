/*
 * Reconnects outside a PvP match, following the login state's flow but with Var.TIMEOUT_RECONNECT
 * and Var.OFFLINE_TIME_RECONNECT. It connects or logs in on entry, reconnects whenever the link
 * drops, waits a one-second grace and retries failures up to Var.MAX_TRYTIMES_LOGIN times. A
 * successful login finishes it, with no sync. Both outcomes clear NetMgr's state.
 */
using UnityEngine;
using MStateMachine;

public class NetState_Reconnect_NotInPvp : State<NetMgr>
{
    float m_Time = 0.0f;
    float m_TryTimes = 0.0f;
    float least_Time = 1;
    /// <summary>
    /// Set once the offline button has been offered, so it appears at most once per entry; it is
    /// reset in Enter.
    /// </summary>
    bool m_ShowOfflineBtn;
    public NetData NData
    {
        get { return GameData.Instance().netData; }
    }

    public override void Enter(NetMgr t)
    {
        m_Time = 0.0f;
        m_TryTimes = 0.0f;
        m_ShowOfflineBtn = false;

        if (!t.IsConnected())
            t.Connect();
        else
            t.Login();
        // In offline play the connecting panel is skipped and the reconnect runs without it.
        if (!NData.playOnOffline)
        {
            UIMgr2D.Instance().infPanelCtr.ShowConnectLoading("Connecting...", true);
        }
        Debug.Log(" **** Start login **** ");
    }

    public override void Execute(NetMgr t)
    {
        if (!t.IsConnected())
            t.Connect();

        m_Time += Time.deltaTime;
        if (m_Time < least_Time)//这两行保证界面显示正确的
            return;
        if (m_Time < Var.TIMEOUT_RECONNECT)
        {
            // The button is offered after Var.OFFLINE_TIME_RECONNECT seconds, only while online
            // and still inside the timeout.
            if (m_Time > Var.OFFLINE_TIME_RECONNECT && !m_ShowOfflineBtn && !NData.playOnOffline)
            {
                UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ShowOffLineBtn();
                m_ShowOfflineBtn = true;
            }
            if (NData.connectState == ConnectState.FAILED ||
                NData.loginState == LoginState.FAILED)
            {
                if (m_TryTimes < Var.MAX_TRYTIMES_LOGIN)
                {
                    Try(t);
                }
                else
                {
                    Failed(t);
                }
            }
            else if (NData.loginState == LoginState.SUCCESS)
            {
                Success(t);

            }
        }
        else
        {
            TimeOut(t);
        }
    }

    /// <summary>
    /// NetMgr's state is cleared first. Online play then shows a dialog whose buttons reconnect or
    /// switch to offline play, while offline play hands the failure to the menu controller.
    /// </summary>
    private void Failed(NetMgr t)
    {
        t.SetNetState(null);
        if (!NData.playOnOffline)
        {
            UIMgr2D.Instance().infPanelCtr.HideConnectLoading(true);

            ConnectFailedDlgCtr tmpDlg = UIMgr2D.Instance().dlgPanelCtr.connectFailedDlgCtr;

            tmpDlg.Show(NetMgr.Instance().GetDisConnectReason(), false);

            tmpDlg.Delegate_OnTry = GameMgr.Instance().M_MenuSceneCtr.ReConnect;
            tmpDlg.Delegate_OnOffline = GameMgr.Instance().M_MenuSceneCtr.OnOffLine_Reconnect;
        }
        else
        {
            GameMgr.Instance().M_MenuSceneCtr.OffLineConnectFailed();
        }

        Debug.Log(" *** rennect failed  ***");
    }

    /// <summary>
    /// UI events are re-enabled in both modes. Online play calls Callback_ConnectSucess, while
    /// offline play only shows the success tip.
    /// </summary>
    private void Success(NetMgr t)
    {
        t.SetNetState(null);
        UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ForceHide();
        GameMgr.Instance().M_UIEventEnable = true;

        if (!NData.playOnOffline)
        {
            if (t.Callback_ConnectSucess != null)
                t.Callback_ConnectSucess();
        }
        else
        {
            UIMgr2D.Instance().infPanelCtr.ShowGameTip("Connect successfully!");
        }
        Debug.Log(" *** rennect success ***");
    }

    private void Try(NetMgr t)
    {
        if (!t.IsConnected())
            t.Connect();
        else
            t.Login();
        m_TryTimes++;
        Debug.LogError(" *** rennect try times=" + m_TryTimes);
    }

    /// <summary>
    /// Reaching the timeout fails at once, whatever tries remain.
    /// </summary>
    private void TimeOut(NetMgr t)
    {
        Debug.Log(" ***  rennect time out  ****");
        Failed(t);
    }
}
