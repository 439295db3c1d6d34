/// <summary>
/// Computer opponent for nine-ball. When think finds no pot, it uses the choices the push-out
/// panel offers: it pushes out when that is allowed, and gives the shot back when the opponent has
/// just pushed out.
/// </summary>
public class PoolAI9Ball : PoolAIBase
{
    public PoolAI9Ball(PoolCtr poolCtr) : base(poolCtr)
    {
    }

    /// <summary>
    /// HandleThink reads the flags after think: a push-out still aims and shoots, a give-up ends
    /// the turn.
    /// </summary>
    public override void CheckPushOut(RoundState roundstate, PoolBall[] balls, bool isTargetPocketPicked)
    {
        if (m_PoolCtr.IsCanPushOut())
        {
            pushout = true;
        }
        else if (m_PoolCtr.IsCanGiveUp())
        {
            giveUp = true;
        }
    }
}
