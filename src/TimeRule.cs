/*
 * Runs a single-player timed mode with times in milliseconds. Each pot scores points that grow
 * with combo and difficulty and adds time to a two-minute clock. Balls knocked off the table are
 * removed, and the game ends once the clock has run out. difficulty indexes the addTime rows, so
 * it must be 0, 1 or 2.
 */
using UnityEngine;
public class TimeRule : PoolRule
{
	/// <summary>
	/// Seconds added per match, by difficulty row and matchCount column; from match 6 on, no time
	/// is added.
	/// </summary>
	public static int[][] addTime = {
		new int[] {480,180,120,90,60,30},
		new int[] {240,180,120,90,60,30},
		new int[] {180,90,60,45,30,15}
	};
	
	public TimeRule()
	{
	}
	
	public override int getPlayerCount() 
	{
		return 1;
	}
	
	public override int getPlayerType(int playerid) 
	{
		return PLAYER_TYPE_PLAYER;
	}
	
	public int getHonorType(RoundState roundstate)
	{
		int r = roundstate.roundTime;
		// Reading the honor type also clears roundTime.
		roundstate.roundTime = 0;
		if (r>300000)
		{
			return 2;
		}
		else if (r>180000) 
		{
			return 1;
		}
		return 0;
	}
	
	public void addHonorScore(RoundState roundstate, int honortype)
	{
		int addscore = 0;
		switch (honortype)
		{ 
			case 0: addscore = 2000; break;
			case 1: addscore = 1000; break;
			case 2: addscore = 500; break;
		}
		// Longer rounds earn less. For example, type 0 in match 1 at difficulty 2 adds 2000<<1<<2
		// = 16000.
		roundstate.playerScore[0] += addscore<<(roundstate.matchCount&31)<<(difficulty&31);
	}
	
	// 创建一个Round的状态
	public override RoundState createRoundState()
	{
		return new RoundState {
			playerScore = new int[getPlayerCount()],
		};
	}
	// 重新定义比赛的状态
	public override void resetRoundState(RoundState state)
	{
		state.state = STATE_WAITING;
		state.roundCount = 0;
		state.currentPlayer = 0;
		state.winner = -1;
		state.combo = 0;
		state.playerScore = new int[1];
		
		state.counttime = !isPractice;
		state.restTime = 120000;
		
		state.totalGameTime = 0;
		state.roundTime = 0;
		state.combo = 0;
		state.potInOneBreak = 0;
		state.matchCount = 0;
	}
	
	// 点击的时候
	public override void onClick(RoundState state, PoolBall[] balls)
	{
		state.state = STATE_RUNNING;	
		state.counttime = !isPractice;
	}
	
	// 球撞击停止之后回调
	public override void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes)
	{
		for (int i = 0; i < balls.Length; ++i)
		{
			// Anything outside x -1225..1217 or y -605..625 counts as off the table.
			if(balls[i].x < -1225 ||  balls[i].x > 1217
				|| balls[i].y < -605 || balls[i].y > 625)
			{
            	balls[i].isAvailable = false;
            	balls[i].SetVisible(false);
			}
		}
				
		state.state = STATE_WAITING;
	
		if (!balls[0].isAvailable)
		{
			if (isPractice) 
			{
				state.state = STATE_FREEBALL;
				
			}
			
			// In practice the cue ball is set at (-705,0) ignoring other balls, for the player to
			// place; otherwise putBall avoids overlaps.
			putBall(state,balls,0,-705,0,isPractice);
			Debug.Log(" ***** put ball **** ");
		}
		if(state.restTime <= 0)
		{
			state.state = STATE_END;
		} 
	
		state.counttime = !isPractice;
		
		// A shot that pots nothing breaks the combo.
		if (state.potInOneBreak==0)
		{
			state.combo = 0;
		}
		state.potInOneBreak = 0;
		Debug.Log ("****** on rond over *********");
	}
	
	// 游戏倒计时结束的时候
	public override void onTimeOver(RoundState state, PoolBall[] balls)
	{
		// A shot in progress is left running; onRoundOver then ends the game if restTime is at or
		// below zero.
		if (state.state!=STATE_RUNNING)
		{
			state.state = STATE_END;
		}
		
		state.counttime = false;
	}
	
	// 在进球的时候调用
	public override bool onPotBall(RoundState roundstate, int ballid, PoolBall[] balls, PoolHole hole)
 	{
		if (ballid!=0)
		{
			// Adds 100 plus 30 per combo, shifted by difficulty: combo 2 at difficulty 1 gives
			// 160<<1 = 320.
			roundstate.playerScore[0] += (100+roundstate.combo*30)<<(difficulty&31);
			roundstate.combo++;
			roundstate.potInOneBreak++;
			if (roundstate.matchCount<addTime[difficulty].Length)
			{
				// Spreads the match's time over the object balls: difficulty 0, match 0 with 16
				// balls gives 480*1000/15 = 32000 ms per pot.
				roundstate.restTime += addTime[difficulty][roundstate.matchCount]*1000/(balls.Length-1);
			}
		}
		return false;
	}
	
	public override void newMatch(RoundState roundstate, PoolBall[] balls, PoolHole[] holes)
	{
		roundstate.matchCount++;
	}
	
	public override bool checkFreeballArea(RoundState state, PoolBall ball0)
	{
		// Clamps the cue ball into the bounds onRoundOver uses and always returns false.
		if(ball0.x < -1225) 
		{
			ball0.x = -1225;
		}
		if(ball0.x > 1217)
		{
			ball0.x = 1217;
		}
		
		if (ball0.y < -605) 
		{
			ball0.y = -605;
		}
		if (ball0.y > 625)
		{
			ball0.y = 625;
		}
		return false;
	}
	
}
