/*
 * Sets up the sixteen balls of an eight-ball game. It either copies positions received over the
 * network or builds a triangle rack plus the cue ball in ballsPos and copies that to the balls.
 * InitPos overwrites every entry of ballsPos and resetPos then changes it in place, so InitPos
 * must run before each reset8BallBalls call, as resetBalls does.
 */
using UnityEngine;
using com.zenradex.proto;
using System;
using Random = UnityEngine.Random;
public class EightBallVsRule : VSRule
{
	/// <summary>
	/// Flat x,y pairs, one pair per ball id, so ball k uses entries 2k and 2k+1.
	/// </summary>
	public float[] ballsPos = new float[]
	{
		0, 0, 
		-200, 0, 
		0, 200, 
		200, 0,
		0, -200,
		-350, 0,
		350, 0,
		-500, 0,
		500, 0,
		-650, 0,
		650, 0,
		-800, 0,
		800, 0,
		-950, 0,
		950, 0,
		-1100, 0,
		1100, 0,
	};

	private static bool IsRandomPos = true;

	public override int getBallCount()
	{
		return 16;
	}
	public void swapPos(int i, int j)
	{
		float x = ballsPos[i*2];
		ballsPos[i*2] = ballsPos[j*2];
		ballsPos[j*2] = x;
		
		x = ballsPos[i*2+1];
		ballsPos[i*2+1] = ballsPos[j*2+1];
		ballsPos[j*2+1] = x;
	}
	
	public void InitPos()
	{
		// cueball 大大点滚球距离
		ballsPos[0] = -705 ;
		ballsPos[1] = 0;
		
		float x = 505;
		float y = 0;
		//发球的球开球点
		
		float sp = BALL_RADIUS+2;
		// Each later row moves by dx in x and dy in y. Within a row, ddy spaces balls 2*sp apart,
		// which is one diameter plus 4 units.
		float dx = sp*MathUtil.Cos(30)*2;
		float dy = -sp*MathUtil.Sin(30)*2;
		float ddx = 0;
		float ddy = sp*2;
		
		int ind = 2;
		for (int i=0; i<5; i++)
		{
			for (int j=0; j<=i; j++)
			{
				// dddy is added to x: in even rows it pulls each ball back 2 units per place from
				// the row centre. For example, row 4 with j=0 gives -4.
				float dddy = 0;
				if (i%2==0)
				{
					// 可以调整球或三角球的左右位置
					dddy = 2 * (Mathf.Abs(j-i/2)*-1);
				}
				
				if (IsRandomPos)
				{
				ballsPos[ind++] = x+dx*i+ddx*j+dddy+Random.value*1-0.5f;
				ballsPos[ind++] = y+dy*i+ddy*j+Random.value*1-0.5f;
				}
				else
				{
					ballsPos[ind++] = x+dx*i+ddx*j+dddy-0.5f;//x是 三角开球点
					ballsPos[ind++] = y+dy*i+ddy*j-0.5f;//y是 三角开球点
				}
			}
		}
		
		// Balls fill the rows in order, so ball 5 is the middle of row 2 and the centre of the
		// rack; this swap puts ball 8 there.
		swapPos(5,8);
		
		if (IsRandomPos)
		{
			swapPos(2,10);
			swapPos(6,11);
			swapPos(7,14);
		}
	}
		
	private void resetPos()
	{
		if (IsRandomPos)
		{
			for (int i=1; i<=15; i++)
			{
				ballsPos[i*2+1] = -ballsPos[i*2+1];
			}
			
			if (Random.Range(0, 2)==1)
			{
				for (int i=1; i<=7; i++)
				{
					swapPos(i,i+8);
				}
			}
			
			// 左右对调
			for (int i=1; i<=7; i++)
			{
				// The integer Random.Range excludes its upper bound, so j runs from 1 to i. Each
				// group of seven is shuffled within itself, and ball 8 is never moved.
				int j = Random.Range(0,i)+1;
				if (i!=j)
					swapPos(i,j);
				
				j = Random.Range(0,i)+1;
				if (i!=j)
					swapPos(i+8,j+8);
			}
		}
	}
		
	// 8球的球定位
	public void reset8BallBalls(PoolBall[] balls)
	{
		resetPos();
		
		bool bAbove = false;
		if (IsRandomPos)
		{
			// Half the time every ball, the cue ball included, is mirrored across the x axis once
			// more.
			bAbove = Random.Range(0, 2)==1;
		}
			
		for (int i=0; i<balls.Length && i<ballsPos.Length; i++)
		{
			balls[i].x = ballsPos[i*2];
			balls[i].y = ballsPos[i*2+1];
			
			if (bAbove)
			{
				balls[i].y = -balls[i].y;
			}
			balls[i].Reset();
			
			balls[i].isAvailable = true;
			balls[i].SetVisible(true);
		}
	}
	// 发现球的球定位（和8球一样）
#region override function
	public override void resetBalls(PoolBall[] balls, PoolHole[] holes) {
		if (isBallPosFromNet) {
			for (int i = 0; i < balls.Length; i++) {
				// A null entry in ccballs takes that ball id off the table.
				CCBall ball = ccballs[i];
				
				if(ball==null)
				{
					balls[i].isAvailable = false;
					balls[i].SetVisible(false);
					continue;
				}
				
				balls[i].x = ball.PosX;
				balls[i].y = ball.PosY;
				balls[i].isAvailable = ball.IsAvailable;
				balls[i].SetVisible(ball.IsVisible);           
				balls[i].Reset();
			}
		} else {
			InitPos();
			reset8BallBalls(balls);
		}
}
#endregion 
}
