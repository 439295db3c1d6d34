/*
 * Runs one login for NetMgr. Enter connects or logs in and, unless playing offline, shows a
 * connecting panel. Each frame it reconnects if needed and, after a one-second grace, reads the
 * shared connect and login states. Failures are retried up to Var.MAX_TRYTIMES_LOGIN times within
 * Var.TIMEOUT_LOGIN, and an offline button is offered once after Var.OFFLINE_TIME_LOGIN. Success,
 * or running out of tries or time, clears NetMgr's state.
 */
using UnityEngine;
using MStateMachine;

public class NetState_Login : State<NetMgr>
{
    float m_Time = 0.0f;
    float m_TryTimes = 0.0f;
    float m_Least_Time = 1;
    /// <summary>
    /// Keeps the offline button from being offered more than once per entry; it is reset in Enter.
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
        // This also means no failure, success or timeout is acted on during the first second.
        if (m_Time < m_Least_Time)//这两行保证界面显示正确的
            return;
        if (m_Time < Var.TIMEOUT_LOGIN)
        {
            if (m_Time > Var.OFFLINE_TIME_LOGIN && !m_ShowOfflineBtn && !NData.playOnOffline)
            {
                UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ShowOffLineBtn();
                m_ShowOfflineBtn = true;
            }
            // Each frame that sees a FAILED state counts one try. The failure check runs before
            // the success check, so a failed connect state wins over a successful login in the
            // same frame.
            if (NData.connectState == ConnectState.FAILED || NData.loginState == LoginState.FAILED)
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



    private void Failed(NetMgr t)
    {
        // NetMgr's state is cleared before any UI work. In offline play the menu controller
        // handles the failure instead of a dialog.
        t.SetNetState(null);
        if (!NData.playOnOffline)
        {
            UIMgr2D.Instance().infPanelCtr.HideConnectLoading(true);
            ConnectFailedDlgCtr tmpDlg = UIMgr2D.Instance().dlgPanelCtr.connectFailedDlgCtr;
            tmpDlg.Show(NetMgr.Instance().GetDisConnectReason(), false);
            // The dialog's retry button restarts login through the menu controller, and its
            // offline button enters offline play.
            tmpDlg.Delegate_OnTry = GameMgr.Instance().M_MenuSceneCtr.ReStartLogin;
            tmpDlg.Delegate_OnOffline = GameMgr.Instance().M_MenuSceneCtr.OnOffLine_Login;
        }
        else
        {
            GameMgr.Instance().M_MenuSceneCtr.OffLineConnectFailed();
        }
        Debug.Log(" *** login failed ***");
    }

    /// <summary>
    /// UI events are re-enabled in both modes. Only online play calls the login callback, calls
    /// Sync and checks the tutorial.
    /// </summary>
    private void Success(NetMgr t)
    {
        t.SetNetState(null);
        UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ForceHide();
        GameMgr.Instance().M_UIEventEnable = true;

        if (!NData.playOnOffline)
        {
            UIMgr2D.Instance().infPanelCtr.ShowGameTip("Connect successfully!");
            if (t.Callback_LoginSuccess != null)
                t.Callback_LoginSuccess();

            NetMgr.Instance().Sync(null, -1, -1, -1);

            Debug.Log(" *** login success ***");
            GameMgr.Instance().M_MenuSceneCtr.CheckTutorial();
        }
        else
        {
            UIMgr2D.Instance().infPanelCtr.ShowGameTip("Connect successfully!");
        }
    }

    private void Try(NetMgr t)
    {
        if (!t.IsConnected())
            t.Connect();
        else
            t.Login();
        m_TryTimes++;
        Debug.Log(" *** login try times=" + m_TryTimes);
    }

    /// <summary>
    /// A timeout goes straight to Failed, whatever tries remain.
    /// </summary>
    private void TimeOut(NetMgr t)
    {
        Debug.Log(" ***  logining time out  ****");
        Failed(t);
    }
}
