/// <summary>
/// 同步自由球: while the local player drags the cue ball in hand in a net match, sends the balls
/// each interval and once more when the drag ends.
/// </summary>
public class PvpEvent_MoveFreeBall : PvpEvent
{
	public PvpEvent_MoveFreeBall(PoolCtr poolCtr, float interval) : base(poolCtr, interval){
	}

	public override void _Exit(){
		m_PoolCtr.Pvp_MoveFreeBall();
	}

	public override void OnTime(){
		m_PoolCtr.Pvp_MoveFreeBall();
	}
}
