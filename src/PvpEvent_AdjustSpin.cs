/// <summary>
/// 同步杆法: while the spin panel is open in a net match, sends the spin each interval. Closing the
/// panel sends its own message with the final spin, so nothing is sent on exit.
/// </summary>
public class PvpEvent_AdjustSpin : PvpEvent
{
	public PvpEvent_AdjustSpin(PoolCtr poolCtr, float interval) : base(poolCtr, interval){
	}

	public override void OnTime(){
		m_PoolCtr.Pvp_AdjustSpin();
	}
}
