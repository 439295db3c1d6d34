/*
 * Stores a cushion as a line segment from (x0,y0) to (x1,y1) in table coordinates, read through
 * getters by the table's collision and aiming code.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine; 
public class PoolBlocker : PoolObject
{
	public float force;
	
	protected float x0,y0,x1,y1;
    public PoolBlocker()
	{

	}

	public void setLinePosition(float x0,float y0,float x1,float y1)
	{
		this.x0 = x0;
		this.y0 = y0;
		this.x1 = x1;
		this.y1 = y1;
	}

	public float getX0()
	{
		return x0;
	}

	public float getY0()
	{
		return y0;
	}

	public float getX1()
	{
		return x1;
	}
	
	public float getY1()
	{
		return y1;
	}
	
	/// <summary>
	/// Like MapPot2Real, table y goes to scene x and table x to scene z, both scaled; height is 0.
	/// </summary>
	public Vector3 MapPot2Real_Start()
	{
		Vector3 v = new Vector3();
		v.x = y0*PoolCtr.REAL_SIMULATOR_SCALE;
		v.y = 0;
		v.z = x0*PoolCtr.REAL_SIMULATOR_SCALE;	
		return v;
	}
	
	public Vector3 MapPot2Real_End()
	{
		Vector3 v = new Vector3();
		v.x = y1*PoolCtr.REAL_SIMULATOR_SCALE;
		v.y = 0;
		v.z = x1*PoolCtr.REAL_SIMULATOR_SCALE;	
		return v;
	}
}
