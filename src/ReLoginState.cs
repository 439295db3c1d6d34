/*
 * Logs back in for the pool controller through the NetMgr singleton. It connects or logs in on
 * entry, reconnects each frame if needed, and after a one-second grace retries failures up to
 * Var.MAX_TRYTIMES_LOGIN times within Var.TIMEOUT_LOGIN. Success hides the panel and fires
 * Callback_LoginSuccess. Running out of tries or time moves the controller to the empty state and
 * shows a failure dialog.
 */
using MStateMachine;
using UnityEngine;

public class ReLoginState : State<PoolCtr>
{
    float m_Time = 0.0f;
    float m_TryTimes = 0.0f;
    /// <summary>
    /// Cleared right after it fires, so it must be set again before each relogin for it to be
    /// called.
    /// </summary>
    public StateDelegate.Callback Callback_LoginSuccess = null;
    public StateDelegate.Callback Callback_Failed = null;
    float least_Time = 1;

    public NetData NData
    {
        get { return GameData.Instance().netData; }
    }

    public override void Enter(PoolCtr t)
    {
        m_Time = 0.0f;
        m_TryTimes = 0.0f;
        if (!NetMgr.Instance().IsConnected())
            NetMgr.Instance().Connect();
        else
            NetMgr.Instance().Login();
        UIMgr2D.Instance().infPanelCtr.ShowConnectLoading("Connecting...", true);
        Debug.Log(" **** Start login **** ");
    }

    public override void Execute(PoolCtr t)
    {
        if (!NetMgr.Instance().IsConnected())
            NetMgr.Instance().Connect();


        m_Time += Time.deltaTime;
        if (m_Time < least_Time)//这两行保证界面显示正确的
            return;
        if (m_Time < Var.TIMEOUT_LOGIN)
        {
            // Each frame that sees a FAILED state counts one try, and failure is checked before
            // success.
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

    /// <summary>
    /// Public, so other code can force the failure path. Switching to the empty state first leaves
    /// this state before the dialog opens, and the dialog's buttons go to the controller's retry
    /// and cancel handlers.
    /// </summary>
    public void Failed(PoolCtr t)
    {
        t.ChangeState(PoolCtr.g_EmptyState);
        UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ForceHide();

        ConnectFailedDlgCtr tmpDlg = UIMgr2D.Instance().dlgPanelCtr.connectFailedDlgCtr;
        tmpDlg.Show("Connect failed!", true);

        tmpDlg.Delegate_OnTry = t.OnTryRelogin;
        tmpDlg.Delegate_OnCancle = t.OnCancleRelogin;
    }

    private void Success(PoolCtr t)
    {
        UIMgr2D.Instance().infPanelCtr.HideConnectLoading(true);

        if (Callback_LoginSuccess != null)
            Callback_LoginSuccess();

        Callback_LoginSuccess = null;

        Debug.Log(" *** login success ***");
    }

    private void Try(PoolCtr t)
    {
        if (!NetMgr.Instance().IsConnected())
            NetMgr.Instance().Connect();
        else
            NetMgr.Instance().Login();
        m_TryTimes++;
        Debug.Log(" *** login try times=" + m_TryTimes);
    }

    /// <summary>
    /// A timeout fails at once, whatever tries remain.
    /// </summary>
    private void TimeOut(PoolCtr t)
    {
        Debug.Log(" ***  logining time out  ****");
        Failed(t);
    }
}
