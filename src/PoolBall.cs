using System.Collections;using System.Collections.Generic;using UnityEngine; 
/// <summary>
/// Ball state in logic units. vx,vy is the travel velocity, rvx,rvy the rolling velocity, and w the
/// side spin; scale holds the radius.
/// </summary>
public class PoolBall : PoolObject
{
	public float vx;
	public float vy;
	public float vz;

	public float rvx;
	public float rvy;
	public float w;

	public PoolHole inHole;

	public delegate void delegate_InHole();
	public delegate_InHole dg_StartInHole;
	public delegate_InHole dg_EndInHole;

    public bool isAvailable = true;

    public Quaternion quat = new Quaternion();

	/// <summary>
	/// Applied only while falling into a pocket. At the fixed step of 0.0032 s, vz drops by 3.136
	/// per step.
	/// </summary>
	private float gravity = -980.0f;

	private bool isPot = false;
	private bool isStartFallInHole = false;
	private bool isEndFallInHole = false;

	public bool isFalling = false;

	public PoolBall()
	{
	}

	/// <summary>
	/// Copies only id, position and availability. Velocities, spin, quat and pocket state keep
	/// their current values.
	/// </summary>
	public void Update(PoolBall other)
	{
		
		id = other.id;
		x = other.x;
		y = other.y;
		z = other.z;
        isAvailable = other.isAvailable;
	}

    //  Function :Reset
    //	Time :2014.12
    //	Description :clear，重置
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void Reset()
	{
		vx = vy = rvx = rvy = w = 0;
		inHole = null;
        quat.Set(0.0f, 0.0f, 0.0f, 1.0f);
        z = 0f;
		vz = 0f;
		
		isFalling = false;
		isPot = false;
		isStartFallInHole = false;
		isEndFallInHole = false;
	}
	public void tick(long timeSpan)
	{
		
	}

	public bool IsMoving()
	{
		if(Mathf.Abs(vx)>5||Mathf.Abs(vy)>5)
		   return true;
		return false;
	}

    //  Function :OnPot
    //	Time :2014.12
    //	Description :进洞
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :bool
    public bool OnPot()
	{
		Debug.Log(" onpot= "+isPot);
        if (isPot)
            return false;
		isPot = true;
		if(isEndFallInHole)
		{
			OnPotted();
			return true;
		}
		return false;

	}

    //  Function :OnPotted
    //	Time :2014.12
    //	Description :快入洞了，触发委托
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void OnPotted()
	{
		if(dg_EndInHole!=null)
		{
			dg_EndInHole();
		}
	}

    //  Function :OnPottedOver
    //	Time :2014.12
    //	Description :完全入洞了
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void OnPottedOver()
	{
		// Reset clears inHole, so callers must read the pocket before calling this.
		SetVisible(false);
        isAvailable = false;
        Reset();
	}

    //  Function :CheckFallOver
    //	Time :2014.12
    //	Description :检查是否掉进洞里面了
    //  Parameter :
    //          [in]  :t float型，入洞动作的剩余时间
    //          [out] :
    //  Return :bool
    public bool CheckFallOver(float t)
	{

		// The fall has two phases. It first waits until the centre is inside the pocket radius
		// (width/2, compared squared), then falls under gravity. It returns true only on the step
		// that ends the fall.
		if(!isStartFallInHole)
			return false;
		if(inHole==null)
			return false;

		if(!isFalling)
		{
			float dx = inHole.x-x;
			float dy = inHole.y-y;
			float len = dx*dx+dy*dy;
			if(len<inHole.width*inHole.width*0.25f)
			{
				isFalling = true;
				vz = 0;
				z=0;
			}

		}
		else
		{
			vz +=gravity*t;
			z +=vz*t;
			// The fall counts as over once the ball is three radii below the table surface.
			if(z<-PoolRule.BALL_RADIUS*3)
			{
				return EndFallInHole();
				
			}
		}
		return false;
	}

    //  Function :EndFallInHole
    //	Time :2014.12
    //	Description :入洞结束后的逻辑处理
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :bool
    private bool EndFallInHole()
	{
        Debug.Log(" end fall inhole id=" + id);
        // With this cleared, later calls return false at once, so the end is reported once per
        // StartFallInHole.
        isStartFallInHole = false;
		isEndFallInHole = true;

		OnPotted();
		
		return true;
	}

    //  Function :StartFallInHole
    //	Time :2014.12
    //	Description :开始入洞动画
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void StartFallInHole()
	{
        Debug.Log(" start fall inhole id=" + id);
        isStartFallInHole = true;
		isEndFallInHole = false;
	}
	
}
