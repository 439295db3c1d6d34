/*
 * Reconnects during a PvP match. It follows the login flow: connect or log in, a one-second grace,
 * retries up to Var.MAX_TRYTIMES_LOGIN, and a limit of Var.TIMEOUT_RECONNECT. Unlike login, it
 * also requires a data sync. Once login succeeds it starts a sync, and only a successful sync
 * clears NetMgr's state and calls Callback_ConnectSucess. There is no offline option: failure
 * shows a tip dialog with the disconnect reason.
 */
using UnityEngine;
using MStateMachine;

public class NetState_Reconnect_InPvp : State<NetMgr>
{
    float m_Time = 0.0f;
    float m_TryTimes = 0.0f;
    float least_Time = 1;
    public NetData NData
    {
        get { return GameData.Instance().netData; }
    }

    public override void Enter(NetMgr t)
    {
        m_Time = 0.0f;
        m_TryTimes = 0.0f;
        if (!t.IsConnected())
            t.Connect();
        else
            t.Login();
        UIMgr2D.Instance().infPanelCtr.ShowConnectLoading("Connecting...", true);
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
            // A failed sync counts as a failed attempt. Try then connects or logs in again rather
            // than only syncing again.
            if (NData.connectState == ConnectState.FAILED ||
                NData.loginState == LoginState.FAILED ||
                NData.syncState == SyncState.FAILED)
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
                if (NData.syncState == SyncState.SUCCESS)
                {
                    Success(t);
                }
                else if (NData.syncState != SyncState.RUNNING)
                {
                    t.StartSyncData();
                }
            }
        }
        else
        {
            TimeOut(t);
        }
    }

    private void Failed(NetMgr t)
    {
        t.SetNetState(null);
        UIMgr2D.Instance().infPanelCtr.HideConnectLoading(true);
        UIMgr2D.Instance().dlgPanelCtr.tipDlgCtr.Show(NetMgr.Instance().GetDisConnectReason());
        Debug.Log(" *** rennect failed  ***");
    }

    private void Success(NetMgr t)
    {
        t.SetNetState(null);
        UIMgr2D.Instance().infPanelCtr.HideConnectLoading(true);
        if (t.Callback_ConnectSucess != null)
            t.Callback_ConnectSucess();
        Debug.Log(" *** rennect success ***");
    }

    private void Try(NetMgr t)
    {
        if (!t.IsConnected())
            t.Connect();
        else
            t.Login();
        m_TryTimes++;
        Debug.Log(" *** rennect try times=" + m_TryTimes);
    }

    private void TimeOut(NetMgr t)
    {
        Debug.Log(" ***  rennect time out  ****");
        Failed(t);
    }
}
