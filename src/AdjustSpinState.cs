/*
 * An AI state with no behavior of its own beyond its base class.
 */
using MStateMachine;

public class AdjustSpinState : State<PoolAIBase>
{
}
