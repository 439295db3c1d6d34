/*
 * On entry it picks the AI's target pocket, using pocket 0 when the AI reports -1. It then moves
 * on at once: to ball placement when IsAIFreeBall is true, otherwise to aiming. Execute and Exit
 * do nothing.
 */
using MStateMachine;
using UnityEngine;


public class PickPocketState : State<PoolAIBase>
{
    public override void Enter(PoolAIBase ai)
    {
        Debug.Log(" ******** pick pocket pocket ***** enter");
        int tmpPocketId = ai.GetTargetPocketId();
        PoolCtr tmpPoolCtr = ai.m_PoolCtr;
        if (tmpPocketId == -1)
        {
            tmpPocketId = 0;
        }
        tmpPoolCtr.PickTargetPocket(tmpPocketId);

        if (tmpPoolCtr.IsAIFreeBall())
        {
            ai.m_AIStateMgr.ChangeState(AIStateMgr.g_PutBallState);
        }
        else
        {
            ai.m_AIStateMgr.ChangeState(AIStateMgr.g_AimState);
        }
    }

    public override void Execute(PoolAIBase ai)
    {

    }

    public override void Exit(PoolAIBase ai)
    {
    }

}
