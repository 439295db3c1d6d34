/*
 * Item with an id and a pixel size whose worldCorners transforms the four corners of a centred
 * width-by-height rectangle into world space.
 */
using UnityEngine;

public class VItem : MonoBehaviour {

	public int id;
	public int width;
	public int height;
	
	protected Transform mTrans;
	
	
	public  Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	
	protected Vector3[] mCorners = new Vector3[4];
	
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 Pivot=new Vector2(0.5f,0.5f);
			float x0 = -Pivot.x *width ;
			float y0 = -Pivot.y  * height;
			float x1 = x0 + width ;
			float y1 = y0 + height;
			
			Transform wt = cachedTransform;
			
			// Corners run bottom-left, top-left, top-right, bottom-right, and the same array is
			// overwritten on each read.
			mCorners[0] = wt.TransformPoint(x0, y0, 0f);
			mCorners[1] = wt.TransformPoint(x0, y1, 0f);
			mCorners[2] = wt.TransformPoint(x1, y1, 0f);
			mCorners[3] = wt.TransformPoint(x1, y0, 0f);
			return mCorners;
		}
	}
}
