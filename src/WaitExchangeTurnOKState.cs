/*
 * Only logs on entry. Execute is empty and Exit runs the base behavior, so this state never
 * changes state itself.
 */
using MStateMachine;
using UnityEngine;

/// <summary>
/// 等待 夸换回合回复
/// </summary>
public class WaitExchangeTurnOKState : State<PoolCtr>
{

    public override void Enter(PoolCtr t)
    {
        DebuggerUtil.Log("[ *** WaitExchangeTurnOKState ***]: start");
        
    }

    public override void Execute(PoolCtr t)
    {
        
        

    }

    public override void Exit(PoolCtr t)
    {
        
        
        base.Exit(t);
    }
}
