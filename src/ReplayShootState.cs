/*
 * Forwards entry and each frame to the controller's replay-shot handlers; exit does nothing.
 */
using MStateMachine;

public class ReplayShootState : State<PoolCtr>
{
	public override void Enter(PoolCtr t)
	{
		t.ReplayShootState_Enter();
	}
	
	public override void Execute(PoolCtr t)
	{
        t.ReplayShootState_Execute();
	}
	
	public override void Exit(PoolCtr t)
	{
	}
}
