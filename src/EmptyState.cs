/*
 * A PoolCtr state whose Enter, Execute and Exit all do nothing, so the controller idles while in
 * it.
 */
using MStateMachine;

public class EmptyState : State<PoolCtr>
{

    public override void Enter(PoolCtr t)
    {
    }

    public override void Execute(PoolCtr t)
    {
    }

    public override void Exit(PoolCtr t)
    {
    }
}
