/*
 * Two-ball tutorial on the eight-ball rule, with the cue ball at the centre and ball 1 at an inner
 * corner. Any ball may be hit, and the listener gets OnRoundOver once ball 1 is potted. Otherwise
 * the cue ball is returned if lost and the turn continues.
 */
using UnityEngine;
public class TutorialRule : EightBallVsRule
{
	/// <summary>
	/// Set by onPotBall, cleared by resetBalls and read by onRoundOver.
	/// </summary>
	private bool pooledBall1;
	
	public TutorialRule ()
	{
	}
	
	public override int getBallCount()
	{
		return 2;
	}
	
	public override void resetBalls(PoolBall[] balls, PoolHole[] holes)
	 {
		ballsPos[0] = 0;
		ballsPos[1] = 0;
		ballsPos[2] = 990.6f;
		ballsPos[3] = -495.3f;
		
		for (int i=0; i<balls.Length; i++)
		{
			balls[i].x = ballsPos[i*2];
			balls[i].y = ballsPos[i*2+1];
			balls[i].Reset();
			balls[i].isAvailable = true;
			balls[i].SetVisible(true);
		}
		
		pooledBall1 = false;
	}
	
	public override bool isAvailableTarget(RoundState state, PoolBall[] balls, int id)
	{
		return true;
	}
	
	public override void onHitBall(RoundState state, int ballid1, int ballid2, PoolBall[] balls)
	{
	}

	// 进球
	public override bool onPotBall(RoundState state, int ballid, PoolBall[] balls, PoolHole hole)
	{
		if (ballid==1)
		{
			pooledBall1 = true;
		}
		
		if (m_Listener != null)
		{
			m_Listener.OnPotBall(balls[ballid]);
		}
		
		// Every pot, the cue ball included, is reported as successful.
		return true;
	}

	// 球打停下来的时候 
	public override void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes)
	{
		state.state = STATE_WAITING;
	 	
		HandDestage(balls);// 收手续 
		
		GameRoundState rs = (GameRoundState)state;

		if (pooledBall1)
		{
			// m_Listener is used without a null check here, so SetListener must have been called.
			m_Listener.OnRoundOver();
		}
		else
		{
			if (!balls[0].isAvailable)
			{
				putBall(rs,balls,0,0,0,false);
				rs.isFreeBall = true;
			}
			else
			{
				rs.isFreeBall = false;
			}
					
			m_Listener.OnContinueTurn();
		}
	}
	
	public override void onTimeOver(RoundState state, PoolBall[] balls)
	{
	}

	public override void resetRoundState(RoundState state)
	{
		state.state = STATE_WAITING;
		state.isFreeBall = false;		
		// The cast requires the state to be a GameRoundState.
		GameRoundState rs = (GameRoundState)state;		
		rs.campstate = CAMP_STATE_OPEN;
		rs.fouled = false;
	}
	
	public void SetPosAtPocket(PoolBall ball, int id)
	{
		// id is not used; the ball always goes to the corner mirroring ball 1's start in y.
		ball.x = 990.6f;
		ball.y = 495.3f;
	}
}
