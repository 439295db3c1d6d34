/*
 * Builds the 16-ball starting layout as a flat array of x, y, z triples: the cue ball comes first,
 * followed by a five-row triangle of 15 balls. InitPos fills the raw coordinates, swaps x and z
 * for every ball, scales by SIZESCALE, logs the result and then exchanges four ball pairs.
 * GetBallPot reads one ball's triple back as a vector.
 */
using UnityEngine;
public class EightPoolRule : BasePoolRule {
	
	#region NewPoolRule implementation

	private int m_BallCount = 16;
	/// <summary>
	/// The array is static, so every instance shares it and each InitPos overwrites it.
	/// </summary>
	public static float[] ballsPos = new float[16*3];

	public override void InitPos (){
		float xpos = 0,ypos = 0,zpos = 0;
		float r = BALL_RADIUS;

		ballsPos[0] = - 705f;
		ballsPos[1] = 0;
		ballsPos[2] = 0;

		xpos = 505f;
		ypos = 0;
		zpos = 0;

		// With r = 57.15, each new row moves x by 2r·cos30 ≈ 98.98 and z by −r = −57.15, which
		// offsets it half a ball. Within a row, addz = 114.3 separates neighbouring balls.
		float newx = r * Mathf.Cos( Mathf.Deg2Rad * 30) * 2;
		float newz = -r * Mathf.Sin( Mathf.Deg2Rad * 30) * 2;
		float newx1 = 0;
		float addz = r * 2;
		int index = 3;
		for(int row = 0; row < 5; row ++) {
			for(int col = 0;col <= row;col ++) {
				float fixx = 0;
				// Even rows are nudged in x by −|col − row/2|. In row 4, for example, column 0
				// moves −2 and column 2 moves 0. newx1 is 0, so this nudge is the only change in x
				// within a row.
				if(row %2 == 0) {
					fixx = Mathf.Abs(col - row/2) * -1;
				}
				float increase = 0f;
				// Row 1, column 1 works out to x = 505 + 98.98 − 0.5 = 603.48 and z = −57.15 +
				// 114.3 − 0.5 = 56.65, before the axis swap and scaling.
				ballsPos[index ++] = xpos + newx*row + newx1 * col + increase * 1.0f - 0.5f + fixx	;
				ballsPos[index ++] = ypos;
				ballsPos[index ++] = zpos + newz*row + addz * col + increase * 1.0f - 0.5f;
			}
		}

		SwapXZ();

		ApplyScale();

		PrintPos();

		SwapPos();
	}

	private void ApplyScale(){
		for(int i = 0; i < ballsPos.Length ; i ++) {
			ballsPos[i] = ballsPos[i] * SIZESCALE;
		}
	}

	private void PrintPos(){
		string str = string.Empty;
		for(int i = 0; i < ballsPos.Length ; i ++) {
			if( i % 3 == 0 ) {
				str+="\n";
			}
			str+= ballsPos[i] + " ";
		}
		Debug.Log(" ball pos="+str);
	}

	/// <summary>
	/// The arguments are ball indices, not array indices, so each swap moves a whole x, y, z
	/// triple.
	/// </summary>
	public override void SwapPos (){
		swapPos(5,8);
		swapPos(2,10);
		swapPos(6,11);
		swapPos(7,14);

	}
	
	public override int GetBallCount() {
		return m_BallCount;
	}
	
	public override float[] GetBallPos() {
		return ballsPos;
	}
	
	public void swapPos(int i,int j) {
		float t = ballsPos[i*3];
		ballsPos[i*3] = ballsPos[j*3];
		ballsPos[j*3] = t;
		t = ballsPos[i*3+1];
		ballsPos[i*3+1] = ballsPos[j*3+1];
		ballsPos[j*3+1] = t;
		
		t = ballsPos[i*3+2];
		ballsPos[i*3+2] = ballsPos[j*3+2];
		ballsPos[j*3+2] = t;
	}

	private void SwapXZ() {
		for(int i = 0; i < ballsPos.Length/3;i ++ ) {
			float z = ballsPos[i*3];
			ballsPos[i*3] = ballsPos[i*3+2];
			ballsPos[i*3+2] = z;
		}
	}

	public override Vector3 GetBallPot(int i) {
		return new Vector3(ballsPos[3*i],ballsPos[3*i+1],ballsPos[3*i+2]);
	}
	#endregion
	
}
