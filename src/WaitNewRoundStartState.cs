/*
 * Each frame handles at most one event, in order: a disconnect starts reconnection, else a
 * turn-exchange reply, else a new-round-start reply, each passed to the pool controller. Entry
 * only logs and exit does nothing.
 */
using MStateMachine;
using UnityEngine;

/// <summary>
/// 等待换边， 只用于对方已经击球前提的状态
/// </summary>
public class WaitNewRoundStartState : State<PoolCtr>
{

    public override void Enter(PoolCtr t)
    {
        DebuggerUtil.Log("[ *** WaitNewRoundStartState ***]: start");
    }

    public override void Execute(PoolCtr t)
    {
        if (NetMgr.Instance().M_IsDisConnected)
        {
            t.OnReConnect();
        }
        else if (GameData.Instance().netData.ExchangeTurnOk)
        {
            t.HandleExchangeTurnResponse();
            Debug.Log("[ *** WaitNewRoundStartState ***]:   hand exchangeturn response");
        }
        else if (GameData.Instance().netData.NewRoundStartOk)
        {
            t.HandleNewRoundStartResponse();
        }
    }

    public override void Exit(PoolCtr t)
    {
    }
}
