/*
 * Waits for resume sync data for the pool controller. Enter starts the sync through the controller
 * and resets a timer. Each frame it either fails after maxTime seconds or, while the resume sync
 * data is valid, calls Callback_SyncSuccess. Failure moves the controller to the empty state and
 * shows a dialog whose buttons sync again or cancel.
 */
using MStateMachine;
using UnityEngine;

/// <summary>
/// 回退同步状态， 同步成功之后转到下一轮预备状态
/// </summary>
public class ResumeSyncState : State<PoolCtr>
{
    public StateDelegate.Callback Callback_SyncSuccess;
    float time = 0;
	float maxTime = 10;
    public override void Enter(PoolCtr t)
    {
		t.SnyncDataState_Enter();

		time = 0;
    }
	
	//设置最大超时时间
	public override void Execute(PoolCtr t){
		
		time += Time.deltaTime;
		
		// The timeout is checked first, so valid data that arrives after 10 seconds is ignored.
		if(time > maxTime){
			DebuggerUtil.Log(" syncState time out ");
			Failed(t);
			return;
		}
		
		if(GameData.Instance().netData.resume_SyncData.isValid && Callback_SyncSuccess != null)
			Callback_SyncSuccess();
	}

    public override void Exit(PoolCtr t)
    {
    }

    /// <summary>
    /// 同步数据失败
    /// </summary>
    /// <param name="t"></param>
    public void Failed(PoolCtr t)
    {
		t.ChangeState(PoolCtr.g_EmptyState);
		
        UIMgr2D.Instance().infPanelCtr.connectLoadingCtr.ForceHide();

        ConnectFailedDlgCtr tmpDlg = UIMgr2D.Instance().dlgPanelCtr.connectFailedDlgCtr;
        tmpDlg.Show("Synchronize data failed!", true);

        tmpDlg.Delegate_OnTry = t.OnReSyncData;
        tmpDlg.Delegate_OnCancle = t.OnCancleSyncData;
		
    }
}
