/*
 * On entry it hands round-end handling to the controller's Round_EndState_Enter; the per-frame and
 * exit steps do nothing.
 */
using MStateMachine;
using UnityEngine;


public class Game_EndState : State<PoolCtr>
{
    public override void Enter(PoolCtr t)
    {
        t.Round_EndState_Enter();
    }

    public override void Execute(PoolCtr t)
    {
        //进入其他流程, 不该在这里进行
    }

    public override void Exit(PoolCtr t)
    {

    }
}
