/*
 * Starts the AI's cue-ball placement on entry and advances it each frame through the pool
 * controller; this state never changes state itself.
 */
using MStateMachine;
using UnityEngine;


public class PutBallState : State<PoolAIBase>
{
    public override void Enter(PoolAIBase ai)
    {
        Debug.Log(" _____________ enter putball ");
        ai.m_PoolCtr.AI_StartMoveBall();
    }

    public override void Execute(PoolAIBase ai)
    {
        ai.m_PoolCtr.AI_MoveBall();
    }

    public override void Exit(PoolAIBase ai)
    {
    }
}
