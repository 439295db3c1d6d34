/*
 * Runs nine-ball on VSRule. It racks the cue ball and nine balls in a diamond with ball 9 in the
 * middle and decides which ball is a legal first target. onHitBall and onPotBall record contacts
 * and pots in the GameRoundState during a shot. onRoundOver then reads those values to judge the
 * break or an open-table shot, choosing between foul, win, loss, re-spotting ball 9 and change of
 * turn.
 */
using UnityEngine;
using com.zenradex.proto;
using System;
using Random = UnityEngine.Random;
public class NineBallVsRule : VSRule
{
	public float[] ballsPos = new float[]
	{
		0, 0,  //白球 
		-200, 0, 
		0, 200, 
		200, 0,
		0, -200,
		-350, 0,
		350, 0,
		-500, 0,
		500, 0,
		-650, 0
	};
	private static bool IsRandomPos = false;
	
	public override int getBallCount()
	{
		return 10;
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
//停杆球的坐标
	public void InitPos()
	{
		// 美99球的白球位置	
		ballsPos[0] = -705 ;
		ballsPos[1] = 0;
		
		float x = 505;
		float y = 0;
		//发球的球开球点
		
		float sp = BALL_RADIUS+2;
		float dx = sp*MathUtil.Cos(30)*2;
		float dy = -sp*MathUtil.Sin(30)*2;
		float ddx = 0;
		float ddy = sp*2;
		
		int ind = 2;
		for (int i=0; i<5; i++)
		{
			for (int j=0; j<=i; j++)
			{
				// Dropping both ends of row 3 and all but the middle of row 4 turns the 15-spot
				// triangle into a diamond with rows of 1, 2, 3, 2 and 1 balls.
				if (i==3 && (j==0 || j==i) )continue;
				if (i==4 && (j!=2))continue;
				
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
		
		// Ball 5 is the centre of row 2, the middle of the diamond, and ball 9 is the back tip;
		// the swap puts 9 in the middle.
		swapPos(5,9);
	}
		
	private void resetPos()
	{
		if (IsRandomPos)
		{
			for (int i=2; i<=8; i++)
			{
				// j runs from 1 to i, so ball 1 may move but ball 9 never does.
				int j = Random.Range(0,i)+1;
				if (i!=j)
					swapPos(i,j);
			}
		}
	}
		
	public void reset9BallBalls(PoolBall[] balls)
	{
		resetPos();
		for (int i=0; i<balls.Length && i<ballsPos.Length; i++)
		{
			balls[i].x = ballsPos[i*2];
			balls[i].y = ballsPos[i*2+1];
			balls[i].Reset();
			
			balls[i].isAvailable = true;
			balls[i].SetVisible(true);
		}
	}
#region override function
	public override void resetBalls(PoolBall[] balls, PoolHole[] holes) {
		if (isBallPosFromNet) {
			for (int i = 0; i < balls.Length; i++) {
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
			reset9BallBalls(balls);
		}
	}	
	// 可以打的球
	public override bool isAvailableTarget(RoundState state, PoolBall[] balls, int id)
	{
		if (id==0)
			return false;
		
		// Only the lowest-numbered ball still on the table is legal. For id 3 with ball 2 still
		// available, this returns false.
		for (int i=1; i<id; i++)
		{
			if (balls[i].isAvailable)
				return false;
		}
		return true;
	}
	// 撞它
	public override void onHitBall(RoundState state, int ballid1, int ballid2, PoolBall[] balls)
	{
		// Only contacts with the cue ball count, and tmp becomes the other ball.
		if (ballid1!=0 && ballid2!=0)return;
		
		GameRoundState r = (GameRoundState)state;
		
		int tmp = ballid1;
		
		if (tmp==0) tmp = ballid2;
		
		// Only the first contact of the shot is kept. Hitting anything but the lowest ball is a
		// foul unless the shot is a push-out.
		if (r.firsthit<=0)
		{
			r.firsthit = tmp;
			
			if (!r.pushout && !isAvailableTarget(state, balls, tmp))
			{
				r.fouled = true;
				foulTipId = 8;
			}
		}
	}
	// 进球时非主动 碰到底
	public override bool onPotBall(RoundState state, int ballid, PoolBall[] balls, PoolHole hole)
	{
		GameRoundState r = (GameRoundState)state;
		bool rst = false;
		if (ballid!=0)
		{
			if (r.firstpot<0) r.firstpot=ballid;
			r.potcount++;
			r.combo++;
			rst = true;
			
			if (ballid==9)
			{
				r.pooledball9 = true;
				// Keeps the pocket ball 9 fell into so CheckOver can compare it with the called
				// pocket.
				r.targetPocket_HoleId = hole.id;
			}
		}	
		else
		{
			// Potting the cue ball is a foul and returns false, but the listener is still told.
			r.fouled = true;
		}
		
		if (m_Listener != null)
		{
			m_Listener.OnPotBall(balls[ballid]);
		}
		return rst;
	}
	public override void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes)
	{
		state.state = STATE_WAITING;
		
		HandDestage(balls);// 收手续费
		
		GameRoundState rs = (GameRoundState)state;
		if (rs.campstate==CAMP_STATE_BREAKOFF)
		{
			// Both helpers return true only after setWin or setLose, which skips the turn
			// bookkeeping below.
			if (OnRoundOver_BreakOff(rs,balls)) return;
		}
		else if (rs.campstate==CAMP_STATE_OPEN)
		{
			if (OnRoundOver_OpenCamp(rs,balls)) return;
		}
		
		if (!rs.isSwitchPlayer && m_Listener!=null)
		{
			m_Listener.OnContinueTurn();
		}
		
		SetStateToNextRound(rs);
	}
	//开球时非主动所的话
	private bool OnRoundOver_BreakOff(GameRoundState rs, PoolBall[] balls)
	{
		// Potting ball 9 on the break ends the game: it is a loss if the break fouled or the cue
		// ball went down, otherwise a win.
		if (!balls[9].isAvailable)
		{

			if (rs.fouled || !balls[0].isAvailable)
			{
				setLose(rs);
			}
			else
			{
				setWin(rs);
			}
			
			return true;
		}
		
		// A break that loses the cue ball, or pots nothing with blockcount below 4, is a foul. The
		// cue ball goes back to (-705,0) without checking other balls, and campstate stays at
		// break-off.
		if (!balls[0].isAvailable || (rs.potcount==0 && rs.blockcount<4))
		{
			OnTip(2,rs.currentPlayer);
			rs.fouled = true;
			
			putBall(rs,balls,0,-705,0,true);
		}
		else
		{
			// A legal break opens the table and allows a push-out.
			rs.campstate = CAMP_STATE_OPEN;
			rs.canPushout = true;
		}
		
		CheckSwitchPlayer(rs, balls);
		return false;			
	}
	//开球之后进球的话
	private bool OnRoundOver_OpenCamp(GameRoundState rs, PoolBall[] balls)
	{
		// 检测犯规
		CheckFoul1(rs,balls);
		
		if (CheckOver(rs,balls))
		{
			return true;
		}
		
		CheckSwitchPlayer(rs, balls);
		
		return false;
	}
	// 推合法
	private bool IsValidPushOut(GameRoundState rs)
	{
		return rs.pushout && rs.pushoutPlayerId==rs.currentPlayer;
	}
	private void CheckSwitchPlayer(GameRoundState rs,PoolBall[] balls)
	{
		bool bNextToPlayer = IsValidPushOut(rs);
		// The turn passes on a valid push-out, a foul or a shot that pots nothing; the player
		// keeps it only after a clean pot.
		if(rs.fouled || rs.potcount==0)
		{
			bNextToPlayer=true;
		}
		if (bNextToPlayer)
		{
			switchPlayer(rs,balls);
		}
	}
	// 检测结束
	private bool CheckOver(GameRoundState rs,PoolBall[] balls)
	{ 
		if (IsValidPushOut(rs))
		{
			// After a valid push-out, a potted ball 9 is re-spotted at or near (0,0) and play goes
			// on.
			if (rs.pooledball9)
			{
				putBall(rs,balls,9,0,0,false);
			}
			
			return false;
		}
		else if (rs.pooledball9)
		{
			if (rs.fouled)
			{
				putBall(rs,balls,9,0,0,false);
				return false;
			}
			else if (IsCallPocketBall(rs) && rs.targetPocket_HoleId!=rs.callPocket_HoleId)
			{
				setLose(rs);
				return true;
			}
			else
			{
				// 赢
				setWin(rs);
				return true;
			}
		}
		
		return false;
	}
	// 检测犯规1
	private void CheckFoul1(GameRoundState rs, PoolBall[] balls)
	{
		if (!IsValidPushOut(rs))
		{
			if (rs.potcount==0 && rs.blockcount==0)
			{
				rs.fouled= true;
				foulTipId = 8;//颠球 
			}
			// A firsthit of -1 means nothing was hit. Tip 7 overrides tip 8 because it is written
			// later, and tip 6 below overrides both.
			if (rs.firsthit==-1)
			{
				rs.fouled=true;
				foulTipId = 7;//打不到球  
			}
		}
		if (!balls[0].isAvailable)
		{
			putBall(rs,balls,0,0,0,false);
			rs.fouled = true;
			foulTipId = 6;//杆球 
		}
		
		// foulTipId may already hold 8 from onHitBall. It is reported here and then cleared to -1
		// for the next shot.
		OnTip(foulTipId,rs.currentPlayer);
		
		foulTipId = -1;
		
		rs.isFreeBall = rs.fouled;
		
		if (rs.isFreeBall)
		{
			// A foul gives the other player, id 1-currentPlayer, ball in hand.
			OnTip(0,(1-rs.currentPlayer));
		}
	}
	#endregion
}
