/*
 * Turns press and drag events into touch, quick-tap and fling callbacks for subclasses. A press
 * starts the VelocityTracker and arms a quick tap; each drag disarms it and feeds the tracker. On
 * release, a tap fires if there was no drag and the press lasted under 0.2 s. A fling starts if
 * IsConsiderFling is set, the tracker's lastTime is under 0.15 s old, and either speed reaches its
 * start threshold. Update then calls _Fling each frame and decays the velocity.
 */
using UnityEngine;

public class DragPanel : MonoBehaviour {
	
	public float flingStartThresholdVx=500.0f;
	public float flingStartThresholdVy=500.0f;
	
	public float flingEndThresholdVx=1.0f;
	public float flingEndThresholdVy=1.0f;
	
	public float flingAttenuation=0.03f;

	
	
	
	
	private VelocityTracker m_VT=new VelocityTracker();
	
	private float m_MaxTapDelay=0.2f;
	private float m_MaxFlingDelay=0.15f;
	
	private bool m_QuickTap=false;
	private Vector2 m_FlingVec=Vector2.zero;
	private float m_TouchDownTime;
	private bool m_Fling;//是否在fling

	public bool IsConsiderFling=false;

	public  Vector2 M_FlingVec{
		get {
			return m_FlingVec;
		}
	}
	
	public  bool M_Fling{
		get {
			return m_Fling;
		}
	}
	
	void Update()
	{
		if(m_Fling&&IsConsiderFling)
		{
			Fling();
		}
		
	}
	public  void OnDrag(Vector2 delta)
	{
		m_Fling=false;
		m_QuickTap=false;
		m_VT.Update(delta,Time.time);//测定速度时，时间采用这一帧的drag所用的时间
		_Drag(delta);
	}
	
	public void OnPress(bool state)
	{
		if(state)
		{
			OnTouchDown();
		}else
		{
			OnTouchUp();
		}
	}
	
	
	
	void OnFling(float velocityX,float velocityY)
	{

		if(!IsConsiderFling)
		{
			return;
		}

		if(Mathf.Abs(velocityX)<flingStartThresholdVx&&Mathf.Abs(velocityY)<flingStartThresholdVy)
		{
			return;
		}
		
		m_FlingVec.Set(velocityX,velocityY);
		_FlingStart();
		m_Fling=true;
	}
	
	public  void OnTouchUp()
	{
		
		if((Time.time-m_VT.lastTime)<m_MaxFlingDelay)
		{
			OnFling(m_VT.GetVelocityX(),m_VT.GetVelocityY());
		}
		
		if(m_QuickTap&&((Time.time-m_TouchDownTime)<m_MaxTapDelay))
		{
			OnQuickTap();
		}
		
		m_QuickTap=false;
		
		_TouchUp();
	}
	
	public  void OnTouchDown()
	{
		m_VT.Start(Time.time);
		
		m_TouchDownTime=Time.time;
		
		m_QuickTap=true;
		
		m_Fling=false;
		
		
		_TouchDown();
	}
	
	public  void OnQuickTap()
	{
		_QuickTap();
		
	}
	
	private void Fling()
	{
		_Fling();
		// The vector is multiplied each frame, not reduced. With 0.03, a 600 px/s horizontal fling
		// becomes 18, then 0.54, so it ends on the second frame.
		m_FlingVec=m_FlingVec*flingAttenuation;
		
		if(Mathf.Abs(m_FlingVec.x)<flingEndThresholdVx&&Mathf.Abs(m_FlingVec.y)<flingEndThresholdVy)
		{
			m_Fling=false;
			_FlingEnd();
		}
	}
	
	///begin
	
	public virtual void _TouchDown()
	{
	}
	
	public virtual void _TouchUp()
	{
		
	}
	
	public virtual void _QuickTap()
	{
		
	}
	
	public virtual void _FlingStart()
	{
		
	}
	
	public virtual void _Fling()
	{
		
	}
	
	public virtual void  _FlingEnd()
	{
		
	}
	
	public virtual void _Drag(Vector2 delta)
	{
		
	}
	//end
}
