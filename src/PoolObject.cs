using System.Collections;using System.Collections.Generic;using UnityEngine; 
/// <summary>
/// Base for table items. x,y lie on the table plane and z is height, negative while a ball falls.
/// Balls keep their radius in scale.
/// </summary>
public class PoolObject 
{
	public int id;
	public float x;
	public float y;
    public float z;

    public float width;
    public float height;
    public float scale = 1.0f;

    public bool visible = true;
	public PoolObject()
	{

	}


    //  Function :IsVisible
    //	Time :2014.12
    //	Description : 是否可见
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : bool
    public bool IsVisible()
	{
		return visible;
	}

    //  Function :SetVisible
    //	Time :2014.12
    //	Description : 设置可见性
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void SetVisible(bool visible)
	{
		this.visible = visible;
	}
	public void SetSize(float w,float h)
	{
		width = w;
		height = h;
        
	}

	public void SetPosition(float x,float y)
	{
		this.x = x;
		this.y = y;
        
	}


	public float GetX()
	{
		return x;
	}

	public float GetY()
	{
		return y;
	}



    //  Function :MapPot2Real
    //	Time :2014.12
    //	Description : 将逻辑的坐标系转换成真实场景的坐标系
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : Vector3
    public Vector3 MapPot2Real()
	{
		// Logic y maps to world x and logic x to world z, both scaled by REAL_SIMULATOR_SCALE;
		// logic z becomes world up.
		Vector3 v=new Vector3();
        v.x = y * PoolCtr.REAL_SIMULATOR_SCALE;
        v.y = z * PoolCtr.REAL_SIMULATOR_SCALE;
        v.z = x * PoolCtr.REAL_SIMULATOR_SCALE;
		return v;
	}
}
