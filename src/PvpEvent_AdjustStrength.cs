/// <summary>
/// 同步力量: while the local player pulls the cue in a net match, sends the pull each interval and
/// once more on release.
/// </summary>
public class PvpEvent_AdjustStrength : PvpEvent
{
	public PvpEvent_AdjustStrength(PoolCtr poolCtr, float interval) : base(poolCtr, interval){
	}

	public override void _Exit(){
		m_PoolCtr.Pvp_AdjustStrength();
	}

	public override void OnTime(){
		m_PoolCtr.Pvp_AdjustStrength();
	}
}
