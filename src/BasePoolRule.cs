/*
 * Base class for table rules. It holds shared table and ball dimensions and virtual hooks that
 * subclasses override to place balls. The defaults do nothing or return zero, null or
 * Vector3.zero.
 */
using UnityEngine;

public class BasePoolRule : IPoolRule {

	public static bool isPractice = false;

	/// <summary>
	/// EightPoolRule multiplies its layout coordinates by this factor.
	/// </summary>
	public const float SIZESCALE = 0.017497811f;
	public const float TABLE_WIDTH = 2810f;
	public const float TABLE_HEIGHT = 1530f;

	public const float BALL_RADIUS = 57.15f;

	public const float MAX_STRENGTH = 4000f;

	#region NewPoolRule implementation

	public int difficulty = 0;
	public virtual void InitPos (){

	}

	public virtual void SwapPos (){
		
	}
	
	public virtual int GetBallCount() {
		return 0;
	}

	public virtual float[] GetBallPos() {
		return null;
	}

	public virtual Vector3 GetBallPot(int i) {
		return Vector3.zero;
	}
	#endregion
	


}
