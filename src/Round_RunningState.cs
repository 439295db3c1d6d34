/*
 * Delegates entry and each frame to the controller's running-round handlers; exit only runs the
 * base behavior.
 */
using MStateMachine;
using UnityEngine;

public class Round_RunningState : State<PoolCtr>
{
    public override void Enter(PoolCtr t)
    {
        t.Round_RunningState_Enter();
    }

    public override void Execute(PoolCtr t)
    {
        t.Round_RunningState_Execute();
     
    }

    public override void Exit(PoolCtr t)
    {
        base.Exit(t);
    }
}
