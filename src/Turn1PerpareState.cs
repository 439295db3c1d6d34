/*
 * A tour match group state with empty Enter, Execute and Exit methods.
 */
using MStateMachine;

public class Turn1PerpareState : State<TourVsMatchGroupCtr>
{
    public override void Enter(TourVsMatchGroupCtr t)
    {
    }

    public override void Execute(TourVsMatchGroupCtr t)
    {
    }

    public override void Exit(TourVsMatchGroupCtr t)
    {
    }
}
