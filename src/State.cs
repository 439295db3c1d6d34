namespace MStateMachine
{
    /// <summary>
    /// A state of an owner of type T; the machine calls Enter when it becomes current, Execute on
    /// each update while current, and Exit when it is left.
    /// </summary>
    public class State<T>
    {
        public virtual void Enter(T t)
        {
        }

        public virtual void Execute(T t)
        {
        }

        public virtual void Exit(T t)
        {
        }
    }
}
