/*
 * Waits through a round, handing entry, frames and exit to the controller's waiting-round
 * handlers. In a networked match it checks each frame, in order, for a disconnect, then a
 * turn-exchange reply, then an opponent shot reply once the force bar has finished easing. A
 * disconnect or a turn exchange returns before the controller's per-frame handler runs; a shot
 * reply does not.
 */
using MStateMachine;
using UnityEngine;

public class Round_WaittingState : State<PoolCtr>
{
    public override void Enter(PoolCtr t)
    {
        Debug.Log(" ***** enter *******");
        t.Round_WaittingState_Enter();       
        Debug.Log(" ***** enter over *******");
    }

    public override void Execute(PoolCtr t)
    {
        //处理网络情况
        if (GameData.Instance().poolData.isNetVs)
        {

            if (NetMgr.Instance().M_IsDisConnected)
            {
                t.OnReConnect();
                return;
            }
            else if (GameData.Instance().netData.ExchangeTurnOk)
            {
                t.HandleExchangeTurnResponse();
                Debug.Log("[ *** Round_WaittingState ***]:   hand exchangeturn response");
                return;
            }
            else if (GameData.Instance().poolData.OppoShootOK && 
                        t.playSceneCtr.PPanelCtr.forceCtr.IsSmoothToTargetForceOver())
            {
                t.HandleOppoShootResponse();
            }
        }
        t.Round_WaittingState_Execute();
    }

    public override void Exit(PoolCtr t)
    {
		Debug.Log(" ***** exit *******");
        
        t.Round_WaittingState_Eixt();

        base.Exit(t);
    }
}
