/*
 * Each frame, in priority order: reconnect if disconnected; otherwise handle the opponent's shot
 * once it is reported and the force bar has finished easing. A false return from
 * HandleOppoShootResponse falls through to the turn-exchange check. Unlike the waiting-round
 * state, a shot reply is checked here before a turn exchange.
 */
using MStateMachine;
using UnityEngine;

/// <summary>
/// 等待换边
/// </summary>
public class WaitExchangeTurnState : State<PoolCtr>
{

    public override void Enter(PoolCtr t)
    {
        DebuggerUtil.Log("[ *** WaitExchangeTurnState ***]: start");


    }

    public override void Execute(PoolCtr t)
    {
        if (NetMgr.Instance().M_IsDisConnected)
        {
            t.OnReConnect();
        }
        else if (GameData.Instance().poolData.OppoShootOK && 
            t.playSceneCtr.PPanelCtr.forceCtr.IsSmoothToTargetForceOver() && 
            t.HandleOppoShootResponse())
        {
            Debug.Log("[ *** WaitExchangeTurnState ***]:   hand shoot response");
        }
        else if (GameData.Instance().netData.ExchangeTurnOk)
        {
            t.HandleExchangeTurnResponse();
            Debug.Log("[ *** WaitExchangeTurnState ***]:   hand exchangeturn response");
        }
    }

    public override void Exit(PoolCtr t)
    {
    }
}
