/*
 * Runs the same controller replay-shot handlers as ReplayShootState on entry and each frame, and
 * exposes a public Callback_ReplaySuccess; exit does nothing.
 */
using MStateMachine;

/// <summary>
/// 解决杆法增加的一个回合重放的状态
/// </summary>
public class ShootReplayingState : State<PoolCtr>
{
    /// <summary>
    /// 结束回调函数
    /// </summary>
    public StateDelegate.Callback Callback_ReplaySuccess;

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
