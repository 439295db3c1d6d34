/*
 * Runs periodic pool-controller calls while an adjustment is in progress. PvpEvent holds a valid
 * flag and a SimpleTimer. Start arms the event once, Execute advances the timer and calls _Execute
 * only while armed, and Exit disarms it, pauses the timer and calls _Exit. Subclasses override
 * those hooks and OnTime. PvpEventMgr builds one event per adjustment kind, ticks them all in
 * Update, and disarms them all with Reset, which skips _Exit.
 */
using System.Collections.Generic;

/// <summary>
/// pvp 事件
/// </summary>
public class PvpEvent
{
	public PoolCtr m_PoolCtr;
	private SimpleTimer m_SimpleTimer;
	private bool m_Isvalid = false;

    public PvpEvent(){}
	public PvpEvent(PoolCtr poolCtr, float interval){
		m_PoolCtr = poolCtr;
		m_SimpleTimer = new SimpleTimer(interval);
		m_SimpleTimer.OnTime += OnTime;
		m_SimpleTimer.Init();
	}

	public void Start(){
		// Repeated Start calls while armed neither restart the timer nor rerun _Start.
		if (m_Isvalid) {
			return;
		}
		m_Isvalid = true;
		m_SimpleTimer.Restart(true);
		_Start();
	}

	public void Execute(){
		if (!m_Isvalid) {
			return;
		}
		m_SimpleTimer.Update ();
		_Execute ();
	}

	public void Exit(){
		if (m_Isvalid) {
			// The flag is cleared before _Exit, so an Exit call made from inside _Exit returns at
			// once.
			m_Isvalid = false;
			m_SimpleTimer.Pause();
			_Exit ();
		}
	}

    public virtual void _Start() { }
    public virtual void _Execute() { }
    public virtual void _Exit() { }
	public virtual void OnTime() { }

	public void Reset(){
		// Unlike Exit, this disarms without calling _Exit, so no final call is made.
		m_Isvalid = false;
		m_SimpleTimer.Pause();
	}
}

public class PvpEventMgr
{
	public PvpEvent_AdjustAngle adjustAngle;
	public PvpEvent_AdjustAngle fineAdjustAngle;
	public PvpEvent_AdjustStrength adjustStrength;

    public PvpEvent_AdjustAngle3D adjustAngle3D;
    public PvpEvent_AdjustAngle3D fineAdjustAngle3D;

	public PvpEvent_AdjustSpin adjustSpin;
	
	public PvpEvent_MoveFreeBall moveFreeBall;
	

	List<PvpEvent> pvpEvents = new List<PvpEvent>();

	public PvpEventMgr(PoolCtr poolCtr){
		adjustAngle = new PvpEvent_AdjustAngle (false, poolCtr, 1f);
		pvpEvents.Add (adjustAngle);

		fineAdjustAngle = new PvpEvent_AdjustAngle (true, poolCtr, 1f);
		pvpEvents.Add (fineAdjustAngle);

		adjustStrength = new PvpEvent_AdjustStrength (poolCtr, 1f);
		pvpEvents.Add (adjustStrength);

        adjustAngle3D = new PvpEvent_AdjustAngle3D (false, poolCtr, 1f);
        pvpEvents.Add(adjustAngle3D);

        fineAdjustAngle3D = new PvpEvent_AdjustAngle3D(true, poolCtr, 1f);
        pvpEvents.Add(fineAdjustAngle3D);

		adjustSpin = new PvpEvent_AdjustSpin(poolCtr, 1f);
		pvpEvents.Add (adjustSpin);

		// The free-ball event ticks every 0.5 s, and the others every 1 s.
		moveFreeBall = new PvpEvent_MoveFreeBall (poolCtr, 0.5f);
		pvpEvents.Add (moveFreeBall);
	}

	public void Update(){
		for(int i=0;i<pvpEvents.Count;i++){
			pvpEvents[i].Execute();
		}
	}

	//选球开始
	public void Reset(){
		for (int i = 0; i < pvpEvents.Count; i++) {
			pvpEvents[i].Reset();
		}
	}
}

/// <summary>
/// 校准能调角度
/// </summary>
public class PvpEvent_AdjustAngle: PvpEvent{
	private bool m_IsFine;
	public PvpEvent_AdjustAngle(bool isFine, PoolCtr poolCtr, float interval) : base(poolCtr, interval){
		m_IsFine = isFine;
	}
	
	public override void _Exit(){
		Exit();
		// One final call on exit passes the latest angle even between ticks.
		if (m_IsFine) {
			m_PoolCtr.Pvp_FineAdjustAngle();
		} else {
			m_PoolCtr.Pvp_AdjustAngle();	
		}
	}

	public override void OnTime(){
		if (m_IsFine) {
			m_PoolCtr.Pvp_FineAdjustAngle();
		} else {
			m_PoolCtr.Pvp_AdjustAngle();	
		}
	}

    /// <summary>
    /// Makes the same call as a tick without waiting for the timer or changing the valid flag.
    /// </summary>
    public void Immediately() {
        if (m_IsFine) {
            m_PoolCtr.Pvp_FineAdjustAngle();
        } else {
            m_PoolCtr.Pvp_AdjustAngle();
        }
    }
}

//3d模式下的pvp角度转换
public class PvpEvent_AdjustAngle3D : PvpEvent
{
    private bool m_IsFine;
    public PvpEvent_AdjustAngle3D(bool isFine, PoolCtr poolCtr, float interval)
        : base(poolCtr, interval)
    {
        m_IsFine = isFine;
    }

    public override void _Exit()
    {
        Exit();
        // The 3D variant passes the fine flag to a single method instead of branching.
        m_PoolCtr.Pvp_AdjustAngle3D(m_IsFine);
    }

    public override void OnTime()
    {
        m_PoolCtr.Pvp_AdjustAngle3D(m_IsFine);
    }
    public void Immediately() {
        m_PoolCtr.Pvp_AdjustAngle3D(m_IsFine);
    }
}
