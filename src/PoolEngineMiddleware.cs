/*
 * Converts positions between the engine's coordinate system and the 3D scene. Engine x, y and z
 * map to scene z, x and y at 0.1 scale, and the reverse scales by 10. For example, engine (10, 20,
 * 30) becomes scene (2, 3, 1) and converts back unchanged.
 */
using UnityEngine;

public class PoolEngineMiddleware 
{
	//3D System to Engine System distance 
	public PoolEngineMiddleware()
	{
	}

	public static float REAL_TABLE_WIDTH = 2.81f;
	public static float REAL_TABEL_HEIGHT = 1.53f;
	public static float REAL_BALL_RADUIS = 0.05715f;
	public static float ENGINE_2_REAL_SCALE = 0.1f;
	/// <summary>
	/// Computed once when the class is initialised, so it does not follow later changes to
	/// ENGINE_2_REAL_SCALE.
	/// </summary>
	public static float REAL_2_ENGINE_SCALE = 1.0f / ENGINE_2_REAL_SCALE;

	public static Vector3 Engine2Real_Pot(Vector3 pot)
	{
		Vector3 v;
		v.x = pot.y * ENGINE_2_REAL_SCALE;
		v.y = pot.z * ENGINE_2_REAL_SCALE;
		v.z = pot.x * ENGINE_2_REAL_SCALE;
		return v;
	}

	public static Vector3 Real2Engine_Pot(Vector3 pot)
	{
		Vector3 v;
		v.x = pot.z * REAL_2_ENGINE_SCALE; 
		v.y = pot.x * REAL_2_ENGINE_SCALE;
		v.z = pot.y * REAL_2_ENGINE_SCALE;
		
		return v;
	}
}
