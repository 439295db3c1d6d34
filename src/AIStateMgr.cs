/*
 * Wraps a StateMachine for the pool AI and keeps one shared static instance of each AI state.
 * Every state switch passes one of these singletons to ChangeState, and each Update call runs the
 * current state once.
 */
using MStateMachine;

public class AIStateMgr
{
    StateMachine<PoolAIBase> m_StateMachine = new StateMachine<PoolAIBase>();

    public static AdjustSpinState g_AdjustSpinState = new AdjustSpinState();
    public static AimState g_AimState = new AimState();
    public static PickPocketState g_PickPocketState = new PickPocketState();
    public static PutBallState g_PutBallState = new PutBallState();
    public static ShootState g_ShootState = new ShootState();
    public static ThinkState g_ThinkState = new ThinkState();


    public void Init(PoolAIBase owner)
    {
        m_StateMachine.Init(owner, null, null, null);
    }

    /// <summary>
    /// Reset does nothing beyond running Init again with the given owner.
    /// </summary>
    public void Reset(PoolAIBase owner)
    {
        Init(owner);
    }

    public void ChangeState(State<PoolAIBase> state)
    {
        m_StateMachine.ChangeState(state);
    }

    public void Update()
    {
        m_StateMachine.Update();
    }
}
