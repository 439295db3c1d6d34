/*
 * Base rule for the pool modes. It holds the table geometry in coordinates centred on the table
 * and provides virtual defaults that subclasses override. resetBlockers and resetHoles turn the
 * geometry tables into PoolBlocker segments and PoolHole circles. canPut tests whether a ball may
 * be placed at a point, and putBall places a ball at or near a point while avoiding other balls.
 */
using System;

using UnityEngine;
public class PoolRule : IIRule
{
	/// <summary>
	/// Values stored in RoundState.state.
	/// </summary>
	public const int STATE_WAITING = 1;
	public const int STATE_RUNNING = 2;
	public const int STATE_FREEBALL = 3;
	public const int STATE_END = 4;
	
	/// <summary>
	/// Values stored in GameRoundState.campstate.
	/// </summary>
	public const int CAMP_STATE_BREAKOFF = 0;
	public const int CAMP_STATE_OPEN = 1;
	public const int CAMP_STATE_SOLIDE_COLOR = 2;
	public const int CAMP_STATE_STRIP_COLOR = 3;
	
	public const int PLAYER_TYPE_PLAYER = 0;
	public const int PLAYER_TYPE_AI = 1;
	public const int PLAYER_TYPE_OPPO = 2;
	
	public const int STANDARD = 0;
	public const int POCKET8BALL = 1;
	public const int ONLY_IN_3D = 2;
	public const int NOGUIDELINE = 4;
	
	protected RuleListener m_Listener;
	
	public int difficulty;

	public static UnityEngine.Random rand = new UnityEngine.Random();
		
	public static bool isPractice = false;
	
	public static float REAL_SCALE = 1000;
	
	public static float TABLE_WIDTH = 2810;
	public static float TABLE_HEIGHT = 1530;
	
	public static float BALL_RADIUS = 28.575f; //台球尺寸
	
	public static float SLIDING_FORCE = 1f*REAL_SCALE;
	public static float ROLLING_FORCE = 0.07f*REAL_SCALE;
	public static float BALL_TABLE_FORCE = 1f*REAL_SCALE;	
	public static float SPIN_DECE_RATE = 10;
	
	public static float BALL_BALL_FORCE = 0.5f*REAL_SCALE;
	
	/// <summary>
	/// Degrees a ball turns per unit rolled: a distance d covers d/R radians, so d = 2*pi*R gives
	/// 360.
	/// </summary>
	public static float V2W = 180.0f/(BALL_RADIUS*3.1415926535897932384626433832795f);
	
	public static float[] outsideTableCorners = {
		-1085f, 1085f,
		595f, -595f };
	/// <summary>
	/// Left, right, top and bottom of the area inside the cushions, read in that order by canPut.
	/// </summary>
	public static float[] insideTableCorners = {
		-990.6f, 990.6f,
		495.3f, -495.3f };
	
	public static float[] freeAreaCorners = {-990.6f,-495.3f, 495.3f,-495.3f};
	
	public static float[] insideBorder = {432.2f, -432.2f,-927.5f,-75.1f,75.1f,927.5f};
	
	/// <summary>
	/// Line segments as x1,y1,x2,y2: four outer edges, six cushions between pockets and twelve
	/// short pocket jaws, 22 in all.
	/// </summary>
	private static float[] blockersPosition = {
		-1085, 595, 1085, 595,
		1085, 595, 1085, -595,
		1085, -595, -1085, -595,
		-1085, -595, -1085, 595,
		
		-927.5f, 495.3f, -75.1f, 495.3f,  //黑八球洞
		75.1f, 495.3f, 927.5f, 495.3f,
		990.6f, 432.2f, 990.6f, -432.2f,
		927.5f, -495.3f, 75.1f, -495.3f, 
		-75.1f, -495.3f, -927.5f, -495.3f,
		-990.6f, -432.2f, -990.6f, 432.2f,
		
		-990.6f, 432.2f, -1041.1f, 472.3f,  
		-927.5f, 495.3f, -967.6f, 545.8f,
		-75.1f, 495.3f, -42.5f, 547.9f, 
		75.1f, 495.3f, 42.5f, 547.9f,  
		927.5f, 495.3f, 967.6f, 545.8f,
		990.6f, 432.2f,  1041.1f, 472.3f,
		990.6f, -432.2f, 1041.1f, -472.3f,  
		927.5f, -495.3f, 967.6f, -545.8f,  
		75.1f, -495.3f, 42.5f, -547.9f,
		-75.1f, -495.3f, -42.5f, -547.9f,  
		-927.5f, -495.3f, -967.6f, -545.8f,
		-990.6f, -432.2f,  -1041.1f, -472.3f,
	};
	
	/// <summary>
	/// Triples of x, y and radius: four corner pockets of radius 60 and two side pockets of radius
	/// 42.5.
	/// </summary>
	private static float[] holePosition = 
	{ 
		-1025.6f,530.3f,60,   // 大洞的位置     
		0,537.8f,42.5f,  // 小孔的位置  	
		1025.6f,530.3f,60,  //大洞的位置
		1025.6f,-530.3f,60,
		0,-537.8f,42.5f,   //小孔的位置 
		-1025.6f,-530.3f,60,
	};

		
	
	private static float[] freeball_Aera = { //黑八球进球后摆放球的区域范围
		-990.6f, -432.2f, -990.6f, 432.2f,
		-927.5f, 495.3f, 927.5f, 495.3f,
		990.6f, 432.2f, 990.6f, -432.2f,
		927.5f, -495.3f, -927.5f, -495.3f,
		-495.3f, 495.3f, -495.3f, -495.3f
	};


	public void SetListener(RuleListener listener)
	{
		m_Listener = listener;
	}


	public virtual void setLose(RoundState rs)
	{
	}

	public virtual void setWin(RoundState rs)
	{
	}
	
	public virtual float getTableWidth()
	{
		return TABLE_WIDTH;
	}

	public virtual float getTableHeight()
	{
		return TABLE_HEIGHT;
	}
	
	public virtual float getBallRadius()
	{
		return BALL_RADIUS;
	}

	public virtual float getForce()
	{
		return 1500;
	}
	
	public virtual float getRollForce() 
	{
		return 100;
	}

	public virtual float getHoleGravity() 
	{
		return 3600;
	}
	
	public virtual void setCurrentPlayer(RoundState rs, int player)
	{
	}
	
	public virtual int getBallCount()
	{
		return 0;
	}

	public virtual Texture getBallTexture(int ballid)
	{
		return null;
	}
	
	public virtual void resetBalls(PoolBall[] balls, PoolHole[] holes)
	{
	}
	
	public virtual Texture getShadowTexture()
	{
		return null;
	}
	
	public virtual Texture getHighlightTexture()
	{
		return null;
	}

	public virtual Texture getTargetTexture()
	{
		return null;
	}
	
	public virtual int getBlockerCount()
	{
		// Four floats per segment, so this returns 22.
		return blockersPosition.Length / 4;
	}
	
	public virtual void resetBlockers(PoolBlocker[] blockers)
	{
		// Walks the blockers array, so it must not be longer than getBlockerCount.
		for (int i = 0; i < blockers.Length; ++i)
		{
			blockers[i].setLinePosition(blockersPosition[i*4], blockersPosition[i*4+1], blockersPosition[i*4+2], blockersPosition[i*4+3]);
			blockers[i].force = 1200;
		}
	}

	public virtual int getHoleCount()
	{
		return holePosition.Length / 3;
	}
	
	public virtual void resetHoles(PoolHole[] holes)
	{
		for (int i = 0; i < holes.Length; ++i)
		{
			holes[i].SetPosition(holePosition[i*3], holePosition[i*3+1]);
			// Size is the diameter. id is the index into holePosition, which NineBallVsRule
			// compares with the called pocket.
			float scale = holePosition[i*3+2]*2;
			holes[i].SetSize(scale, scale);
			holes[i].id = i;
		}
	}
	
	public virtual int getPlayerCount()
	{
		return 0;
	}
	
	public virtual int getPlayerType(int playerid)
	{
		return PLAYER_TYPE_PLAYER;
	}
	
	public virtual int getAimTarget(RoundState state)
	{
		return -1;
	}
	
	public virtual bool isAvailableTarget(RoundState state, PoolBall[] balls, int id)
	{
		return id!=0;
	}
	
	public virtual bool canPut(PoolBall[] balls, int ind, float x,float y)
	{
		float r= BALL_RADIUS;
		// Rejects points where the ball would cross a cushion line.
		if (x - r < insideTableCorners[0] || x + r > insideTableCorners[1]
			|| y + r > insideTableCorners[2] || y - r < insideTableCorners[3])
			return false;
		// Four times r squared is the squared distance at which two balls touch, so anything
		// closer overlaps another available ball.
		float rr = r*r*4;
		for (int i = 0; i < balls.Length; ++i)
		{
			if (i != ind && balls[i].isAvailable)
			{
				float dx = balls[i].x - x;
				float dy = balls[i].y - y;
				if (rr > dx*dx + dy*dy)
					return false;
			}
		}
		for (int i = 0; i < holePosition.Length/3; ++i)
		{
			float dx = x - holePosition[i*3];
			float dy = y - holePosition[i*3+1];
			float r2 = balls[ind].scale + holePosition[i*3+2];
			if (dx*dx+dy*dy<r2)
				return false;
		}
		return true;
	}

	// State Handle	
	public virtual RoundState createRoundState()
	{
		return new RoundState();
	}
	
	public virtual void resetRoundState(RoundState state)
	{
	}
	
	public virtual void resetRoundStateData(RoundState state)
	{
	}
	
	public virtual int getClickTarget(RoundState state)
	{
		return 0;
	}
	
	public virtual float getDefaultAimAngle()
	{
		return 0;
	}
	
	public virtual float getMinStrength()
	{
		return 200;
	}
	
	public virtual float getMaxStrength()
	{
		return 0;
	}
		

	public virtual void onClick(RoundState state, PoolBall[] balls)
	{
	}
	
	public virtual void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes)
	{
	}
	
	public virtual void onTimeOver(RoundState state, PoolBall[] balls)
	{
	}

	public virtual bool onPotBall(RoundState roundstate, int ballid, PoolBall[] balls, PoolHole hole)
	{
		return false;
	}

	public virtual void newMatch(RoundState roundstate, PoolBall[] balls, PoolHole[] holes)
	{
	}
	
	public virtual void onHitBall(RoundState roundstate, int ballid1, int ballid2, PoolBall[] balls)
	{
	}

	public virtual void onHitBlocker(RoundState roundstate, int ballid, int blockerid, PoolBall[] balls, PoolBlocker[] blockers)
	{
	}

	public virtual void onPutFreeball(RoundState roundstate, PoolBall[] balls, int ballid)
	{
	}
	
	public virtual PoolAI getAI() {
		return null;
	}

	public virtual bool checkFreeballArea(RoundState state, PoolBall ball0) {
		return false;
	}
	
	public virtual bool showTargetSign(RoundState state) {
		return false;
	}
	public virtual void checkBallPosition(PoolBall ball) {
	}

	/// <summary>
	/// Brings ball ind back at (basex,basey). If bIgnoreOtherball is false and that spot is taken,
	/// it uses the nearest free spot on the same horizontal line instead.
	/// </summary>
	public void putBall(RoundState roundstate, PoolBall[] balls, int ind, float basex, float basey, bool bIgnoreOtherball)
	{
		PoolBall b = balls[ind];
		b.Reset();
		b.SetVisible(true);
		b.isAvailable = true;
		
		float x = basex;
		float y = basey;
		if (bIgnoreOtherball) {
				b.x = x;
			b.y = y;
			return;
		}
		
		// R is one diameter plus one unit, the smallest centre distance allowed after placing.
		float R = BALL_RADIUS*2+1;
		float R2 = R*R;
		float dx = 1, dy = 1;
		float ddx = 0;
		int i,j;
		for (i = 0; i < balls.Length; ++i)
		{
			if (i == ind || !balls[i].isAvailable)
			continue;
			dx = balls[i].x - x;
			dy = balls[i].y - y;
			ddx = dx*dx + dy*dy;
			if (ddx < R2)
				break;
		}
		
		//可以打球 
		if (i >= balls.Length) {
				b.x = x;
			b.y = y;
			
			return;
		}
		
			float minx = 0;
			bool bFound = false;
			
			for (j=0; j<balls.Length; j++)
			{
				if (j==ind || !balls[j].isAvailable) continue;
				// Candidates lie on y=basey at exactly distance R from ball j, at x plus or minus
				// sqrt(R2 - dy squared). With base (0,0), ball j at (10,0) and R=58.15, the
				// candidates are 68.15 and -48.15; -48.15 wins as nearer to basex if nothing
				// overlaps it.
				float tmp = balls[j].y - basey;
				float dx2 = R2 - tmp*tmp;
				if (dx2 < 0) continue;
				dx2 = Mathf.Sqrt(dx2);
				b.x = balls[j].x + dx2;
				b.y = basey;
				float judge = Mathf.Abs(b.x-basex);
				
				// Keeps candidates inside the x range that TimeRule also treats as the table.
				if (b.x <= 1217 - BALL_RADIUS && b.x >= -1225+BALL_RADIUS)
				{
					if (!bFound || judge < minx) 
					{
						// Ball j is skipped because the candidate touches it by construction.
						for (i = 0; i < balls.Length; ++i)
						{
							if (i == ind || i==j || !balls[i].isAvailable)
							continue;
							dx = balls[i].x - b.x;
							dy = balls[i].y - b.y;
							ddx = dx*dx + dy*dy;
							if (ddx < R2)
								break;
						}
						
						//可以打球 
						if (i >= balls.Length) {							
							bFound = true;
							minx = judge;							
							x = b.x;
							y = b.y;
						}
					}
				}
				
				b.x = balls[j].x - dx2;
				judge = Mathf.Abs(b.x-basex);
				
				if (b.x <= 1217 - BALL_RADIUS && b.x >= -1225+BALL_RADIUS)
				{
					if (!bFound || judge < minx) 
					{
						for (i = 0; i < balls.Length; ++i)
						{
							if (i == ind || i==j || !balls[i].isAvailable)
							continue;
							dx = balls[i].x - b.x;
							dy = balls[i].y - b.y;
							ddx = dx*dx + dy*dy;
							if (ddx < R2)
								break;
						}
						
						//可以打球 
						if (i >= balls.Length) {							
							bFound = true;
							minx = judge;							
							x = b.x;
							y = b.y;
						}
					}
				}
				
				
			}		
		
		// If no candidate passed, x and y are still the base point and the ball is placed there,
		// overlapping.
		b.x = x;
		b.y = y;
	}

}
