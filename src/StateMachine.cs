namespace MStateMachine
{
    /// <summary>
    /// Runs an owner's current state and an optional global state on each Update. ChangeState
    /// exits the old state and enters the new one; SetState only replaces the current state.
    /// </summary>
    public class StateMachine<T>
    {
        private T m_Owner;
        private State<T> m_CurState;
        private State<T> m_GlobalState;

        public State<T> CurState
        {
            get { return m_CurState; }
        }

        public void Init(T owner, State<T> current, State<T> previous, State<T> global)
        {
            m_Owner = owner;
            m_CurState = current;
            m_GlobalState = global;
        }

        public void Update()
        {
            if (m_GlobalState != null)
            {
                m_GlobalState.Execute(m_Owner);
            }
            if (m_CurState != null)
            {
                m_CurState.Execute(m_Owner);
            }
        }

        public void ChangeState(State<T> state)
        {
            if (m_CurState != null)
            {
                m_CurState.Exit(m_Owner);
            }
            m_CurState = state;
            if (m_CurState != null)
            {
                m_CurState.Enter(m_Owner);
            }
        }

        public void SetState(State<T> state)
        {
            m_CurState = state;
        }
    }
}
