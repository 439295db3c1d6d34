/// <summary>
/// Computer opponent for eight-ball (and the tutorial, which plays eight-ball). The legal targets
/// come from the rule, so the base search needs nothing more.
/// </summary>
public class PoolAI8Ball : PoolAIBase
{
    public PoolAI8Ball(PoolCtr poolCtr) : base(poolCtr)
    {
    }
}
