/*
 * Simulates a pool table and previews aim lines. tick runs FixedUpdate only while roundstate.state
 * is 2; FixedUpdate slices elapsed time into 0.0032 s steps, and inside each step repeatedly finds
 * the earliest collision with getNextHitTime, moves every ball to that instant with doRunning,
 * resolves it with processHit, then applies friction and spin once in ProcessForce. Collision
 * times and the chosen event live in static fields, so processHit must follow the getNextHitTime
 * call that set them, and every table instance shares that state. Layout comes from PoolRule
 * through setRule and reset, and the rule is called back on shots, hits, pots and round end.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;
using DG.Tweening; 
public class PoolTable : PoolObject
{
    #region 成员
    /// <summary>
    /// Length of one physics step in seconds; a 0.01 s frame yields three steps and carries 0.0004
    /// s over in time_LastLeft.
    /// </summary>
    public const float fixedTimeSpan = 0.0032f; 
	private PoolRule rule;

	public PoolBall[] balls;
	public PoolBlocker[] blockers;
	public PoolHole[] holes;

	public RoundState roundstate;

	private bool targetVisible=false;

	private bool isFirstShoot = false;

	/// <summary>
	/// Simulated time not yet consumed, carried between frames; click zeroes it so a new shot
	/// starts without leftover time.
	/// </summary>
	private float time_LastLeft = 0;

	/// <summary>
	/// Rebuilt by ProcessForce each step; true while any ball still slides, rolls, sits in a hole
	/// or is visible but unavailable. When it stays false the round ends.
	/// </summary>
	private bool stillRunning = false;

    private bool forceAll = true;
    #endregion

    private Vector3 tmp = new Vector3();
    public  static float ROLL_K = 2.5f;
    public static float ROLLW_FORCE_K = 0.15f;
    /// <summary>
    /// Share of speed kept after a cushion bounce: 0.6 turns 1000 into 600.
    /// </summary>
    public static float BLOCK_HIT_LOST = 0.6f;
    /// <summary>
    /// Static scratch rotation, shared by all tables.
    /// </summary>
    private static Quaternion tempQuat = new Quaternion();

    #region  得到下一个碰撞时间相关
    //增加一个最大时间
    public static float MAX_TIME = 3600;
    //[0]:球与球 [1]:球与边 [2]:球与洞 [3]:球与所在洞 [4][5]:球与边的碰撞点
    public	static  float[,,] nextHitTime=new float[6,30,30];

	/// <summary>
	/// Result of the last getNextHitTime: 0 ball-ball, 1 ball-cushion, 2 ball entering a hole, 3
	/// ball against its current hole; FixedUpdate presets -1. hita is the ball index, hitb the
	/// other ball, cushion or hole index.
	/// </summary>
	private static int hittype = 0;
	private static int hita = 0;
    private static int hitb = 0;
    //下面两个变量是用来记录blocker的hit点
    private static float hitx0 = 0;
    /// <summary>
    /// Scratch contact point written by each ball-cushion test; getNextHitTime copies it into
    /// nextHitTime planes 4 and 5 so every pair keeps its own point.
    /// </summary>
    private static float hity0 = 0;
    private static float hitx1 = 0;
    private static float hity1 = 0;
    //记录可以的hit点
    private static float hitx = 0;
    /// <summary>
    /// Contact point of the chosen cushion hit; doHit(ball, blocker) builds its bounce normal from
    /// it.
    /// </summary>
    private static float hity = 0;
    #endregion

    public PoolTable(){

		
	}

	public RoundState getRoundState()
	{
		return roundstate;
	}

	/// <summary>
	/// Returns 0 before reset has built the array; null slots are skipped.
	/// </summary>
	public int getAvailableBallCount(){
		if(balls == null){
			return 0;
		}				
		int ret = 0;
		for(int i=0;i<balls.Length;i++){
			if(balls[i]==null){
				continue;
			}
			if(balls[i].isAvailable){
				ret++;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Dropping arrays and round state makes the next reset rebuild them sized for the new rule.
	/// </summary>
	public void setRule(PoolRule rule)
	{
		this.rule = rule;
		clear();
		resetScale();
	}

	public void clear()
	{
		balls = null;
		roundstate = null;
		blockers = null;
		holes = null;
	}

	
	private void updateTargetSign()
	{

	}


    //  Function :tick
    //	Time :2014.12
    //	Description :游戏逻辑主入口，时间
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :
    public void tick(float timeSpan)
	{
        if (IsVisible())
        {
            if (roundstate == null)
                return;
            int state = roundstate.state;
            // Any state other than 2 does no physics.
            switch (state)
            {
                case 2:
                    {
                        FixedUpdate(timeSpan);
                        break;
                    }
                default:
                    {
                        updateShadow();
                        break;
                    }
            }
        }

	}


	private void updateShadow()
	{
		
	}

	public void resetScale()
	{

	}

    //  Function :reset
    //	Time :2014.12
    //	Description : 重置台球桌
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    public void reset()
	{

		// Without a rule the table is emptied and nothing is built.
		if(rule==null) 
		{
			clear();
		    return;
		}

		// Arrays are allocated only when null, so repeated resets reuse the same objects and only
		// ask the rule to reposition them.
		if(blockers == null)
		{
			blockers = new PoolBlocker[rule.getBlockerCount()];
			for(int i=0;i<blockers.Length;i++)
                blockers[i] = new PoolBlocker();
		}

		rule.resetBlockers(blockers);

		if(holes == null)
		{
			holes = new PoolHole[rule.getHoleCount()];
			for(int i=0;i<holes.Length;i++)
                holes[i] = new PoolHole();
		}
		
		rule.resetHoles(holes);

		//creat all balls
		if(balls == null)
		{
			balls = new PoolBall[rule.getBallCount()];
			for(int i=0;i<balls.Length;i++)
			{
				balls[i] = new PoolBall();
				// Ball ids equal array indices, so the indices processHit passes and the ids
				// doRunning passes to the rule agree; scale holds the radius used in every
				// collision test.
				balls[i].id = i;
				balls[i].scale = rule.getBallRadius();
			}
		}
		rule.resetBalls(balls,holes);

		if(roundstate == null)
		{
			roundstate = rule.createRoundState();
		}
		rule.resetRoundState(roundstate);
		
		// In first-shot mode ball-ball hits are resolved in bulk by doHitAllBall until
		// ProcessForce sees the table settle.
		isFirstShoot = true;
		targetVisible = false;
		
	}

	//  Function :click
	//	Time :2015.1
	//	Description :处理击球
	//  Parameter :
	//          [in]  strength:力度
	//                px:x偏
	//                
	//          [out] :
	//  Return : void
	public void click(float strength,float px,float py,float angle)
	{
        if (roundstate.state != 1)
            return;
		
		// The shot always drives balls[0].
		PoolBall ball = balls[0];
        px = Mathf.Clamp(px, -1, 1);
        py = Mathf.Clamp(py, -1, 1);
        // Off-center tips cost linear speed: px 0.5, py 0 gives (1-0.25)*1 = 0.75, so strength
        // 1000 yields speed 750. Side offset px feeds spin w, vertical offset py feeds a roll
        // vector along the aim, e.g. py -0.5 gives roll -1000 opposing travel.
        float spinFactor = (1f-Mathf.Abs(px)*0.5f)* (1f - Mathf.Abs(py) * 0.5f);
        float f = spinFactor * strength;
        float w = strength * px;
        float f2 = 2 * strength * py;
        float cos = MathUtil.Cos(angle);
		float sin = MathUtil.Sin(angle);
        ball.vx = f * cos;
		ball.vy = f * sin;
        ball.rvx = f2 * cos;
        ball.rvy = f2 * sin;
        ball.w = -w / rule.getBallRadius();

        // Drops leftover time so the shot's first step starts at zero.
        time_LastLeft = 0;

        rule.onClick(roundstate, balls);
        // Only strength ranges 1 to 3 play a strike sound.
        int strenghtType = Var.GetStrenthRangeId(strength);
        if(strenghtType==1)
        {
            SoundManager.Instance().PlaySound2D((int)ENMSnd.onePonitShort_hit_ball, 1);
        }
        else if(strenghtType==2)
        {
            SoundManager.Instance().PlaySound2D((int)ENMSnd.onePonitNormal_hit_ball, 1);
        }
        else if (strenghtType == 3)
        {
            SoundManager.Instance().PlaySound2D((int)ENMSnd.onePonitHevy_hit_ball, 1);
        }

        Debug.Log(" spinFactor=" + spinFactor+" px="+px+" py="+py );
        Debug.Log(" click: ball vx=" + ball.vx + " vy=" + ball.vy + " rvx=" + ball.rvx + " rvy=" + ball.rvy+" w="+ball.w);
    }

    public void click_old(float strength, float px, float py, float angle)
    {
        if (roundstate.state != 1)
            return;

        PoolBall ball = balls[0];

        float cos = MathUtil.Cos(angle);
        float sin = MathUtil.Sin(angle);
        
        ball.vx = strength*cos;
        ball.vy = strength*sin;

        float f = strength * py;
        ball.rvx = f * cos;
        ball.rvy = f * sin;

        ball.w = -strength*px / rule.getBallRadius();

        time_LastLeft = 0;

        rule.onClick(roundstate, balls);
        
        Debug.Log(" click: ball vx=" + ball.vx + " vy=" + ball.vy + " rvx=" + ball.rvx+" rvy="+ball.rvy+" w="+ball.w);
    }


    //  Function :FixedUpdate
    //	Time :2015.1
    //	Description :逻辑主入口
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :
    private void FixedUpdate(float timeSpam)
    {
        stillRunning = false;
        time_LastLeft += timeSpam;
        // Each pass simulates one full step; less than a step waits for the next frame.
        while (time_LastLeft >= fixedTimeSpan)
        {
            float time = fixedTimeSpan;
            hittype = -1;
            forceAll = true;
            // Event loop within a step: with 0.0032 s left and a hit due at 0.001, balls move
            // 0.001, the hit is resolved, and the search repeats over 0.0022; once the next event
            // falls beyond the remainder, balls simply drift to the step end.
            while (true)
            {
                float t = getNextHitTime(forceAll, time);
                forceAll = false;
                if (t >= time)
                {
                    doRunning(time);
                    break;
                }
                time -= t;
                doRunning(t);
                processHit();
            }
            // Friction and spin are applied once per full step, after all collisions inside it,
            // using the full step length.
            ProcessForce(fixedTimeSpan);
            time_LastLeft -= fixedTimeSpan;

            // Stops early once nothing moves; any leftover time stays in time_LastLeft.
            if (!stillRunning)
                break;
        }

    }

    //每帧处理，主要是对一些力量的处理,摩擦力,旋转导致的力
    //  Function :ProcessForce
    //	Time :2015.1
    //	Description : 处理各种力
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :
    private void ProcessForce(float t)
    {
        stillRunning = false;
        for (int i = 0; i < balls.Length; ++i)
        {
            PoolBall ball = balls[i];
            // Hidden or potted balls get no forces, but a visible ball that is no longer available
            // keeps the round alive.
            if (!ball.IsVisible() || !ball.isAvailable)
            {
                if (ball.IsVisible() && !ball.isAvailable)
                {
                    stillRunning = true;
                }
                continue;
            }
            if (ball.inHole != null)
            {
                stillRunning = true;
            }
            //滚动
            float len = Mathf.Sqrt(ball.rvx * ball.rvx + ball.rvy * ball.rvy);
            // Rolling rotation: axis (rvy, -rvx, 0) is perpendicular to the roll vector, angle is
            // roll speed times step times PoolRule.V2W in degrees; pre-multiplying applies it
            // about table axes on top of the current orientation.
            if (len > 1)
            {
                //滚动轴
                tmp.Set(ball.rvy, -ball.rvx, 0);

                //先以自己的轨迹为轴计算
                tempQuat = Quaternion.AngleAxis(len * t * PoolRule.V2W, tmp);
                tempQuat *= ball.quat;
                ball.quat.Set(tempQuat.x, tempQuat.y, tempQuat.z, tempQuat.w);
            }
            //旋转
            tempQuat = Quaternion.AngleAxis(ball.w * t * Mathf.Rad2Deg, Vector3.forward);
            tempQuat *= ball.quat;
            ball.quat.Set(tempQuat.x, tempQuat.y, tempQuat.z, tempQuat.w);

            rule.checkBallPosition(ball);
            ProcessFircetion(t, ball);

        }
        // The round is over: first-shot mode ends and the rule decides the outcome.
        if (!stillRunning)
        {
            isFirstShoot = false;
            rule.onRoundOver(roundstate, balls, holes);
        }
    }
    private void ProcessFircetion(float t, PoolBall ball)
    {
        float len;

        bool isZeroRoll = false;
        // Slip between cloth and ball: pure rolling is stored as rv = -v, so rv + v is zero when
        // the ball rolls cleanly.
        float dx = ball.rvx + ball.vx;
        float dy = ball.rvy + ball.vy;

        len = Mathf.Sqrt(dx * dx + dy * dy);
        // Sliding friction of size SLIDING_FORCE acts against the slip, slowing v and changing rv
        // ROLL_K times as fast; e.g. after a plain shot v = (1000,0), rv = 0, so rvx falls 2.5
        // times faster than vx until rvx is about -vx. Below the threshold one more step would
        // roughly cancel the slip, so the ball is snapped to pure rolling instead.
        if (len > ROLL_K * PoolRule.SLIDING_FORCE * t)
        {
            float v = PoolRule.SLIDING_FORCE / len;
            dx *= v;
            dy *= v;
            ball.vx -= dx * t;
            ball.vy -= dy * t;
            ball.rvx -= dx * t * ROLL_K;
            ball.rvy -= dy * t * ROLL_K;
            stillRunning = true;
        }
        else
        {
            ball.rvx = -ball.vx;
            ball.rvy = -ball.vy;
            isZeroRoll = true;
        }
        float w = Mathf.Abs(ball.w);
        // Spin decays linearly toward zero by SPIN_DECE_RATE per second and snaps to 0 rather than
        // changing sign.
        if (w > PoolRule.SPIN_DECE_RATE * t)
        {
            if (ball.w < 0)
            {
                ball.w += PoolRule.SPIN_DECE_RATE * t;
            }
            else
            {
                ball.w -= PoolRule.SPIN_DECE_RATE * t;
            }
        }
        else
        {
            ball.w = 0;
        }
        if (isZeroRoll)
        {
            len = Mathf.Sqrt(ball.vx * ball.vx + ball.vy * ball.vy);
            // Rolling resistance slows v and moves rv by the opposite amount, keeping rv = -v;
            // once speed is under one step's loss the ball stops.
            if (len > PoolRule.ROLLING_FORCE * t)
            {
                float v = PoolRule.ROLLING_FORCE / len;
                float dvx = ball.vx * v * t;
                float dvy = ball.vy * v * t;
                ball.vx -= dvx;
                ball.vy -= dvy;
                ball.rvx += dvx;
                ball.rvy += dvy;
                stillRunning = true;
            }
            else
            {
                ball.vx = 0;
                ball.vy = 0;
                ball.rvx += ball.vx;
                ball.rvy += ball.vy;
            }
        }
    }

    private void Test_ProcessFirction(float t, PoolBall ball)
    {
        float len;
        float dx = ball.vx - ball.rvx;
        float dy = ball.vy - ball.rvy;

        float surpFactor = ROLL_K*rule.getForce()*t;

        len = Mathf.Sqrt(dx * dx + dy * dy);
        if (len > surpFactor)
        {
            float v = rule.getForce() / len;
            dx *= v;
            dy *= v;
            ball.vx -= dx * t;
            ball.vy -= dy * t;
            ball.rvx += dx*t*ROLL_K;
            ball.rvy += dy*t*ROLL_K;
            stillRunning = true;
        }
        len = Mathf.Sqrt(ball.rvx * ball.rvx + ball.rvy * ball.rvy);
        if (len > rule.getRollForce() * t)
        {
            float v = rule.getRollForce() / len;
            float dvx = (float)(v * t);
            float dvy = (float)(v * t);

            ball.rvx -= dvx;
            ball.rvy -= dvy;
            stillRunning = true;
        }
        else
        {
            ball.rvx = 0;
            ball.rvy = 0;
        }
    }

    private void processRunning(float time)
    {
        hittype = -1;
        forceAll = true;
        while (true)
        {
            float t = getNextHitTime(forceAll, time);

            forceAll = false;
            if (t >= time)
            {
                doRunning(time);
                break;
            }
            else
            {
                t = (int)(t * 100000) / 100000.0f;
                if (t < 0.00001)
                {
                    t = 0;
                }
                else
                {
                    time -= t;
                    doRunning(t);
                }
            }

            processHit();
        }
    }

    //  Function :doRunning
    //	Time :2014.12
    //	Description :处理运动，碰撞，v = v0+a*t
    //  Parameter :
    //          [in]  :time:要处理的一次碰撞或者结束的时间
    //          [out] :
    //  Return :void
    private void doRunning(float t)
	{

        // Moves each ball in a straight line for t; velocities change here only inside
        // ProcessInHole.
        for (int i = 0; i < balls.Length; i++)
        {
            PoolBall ball = balls[i];
           
            // Runs before the visibility check so a falling ball can finish its drop. The rule is
            // told before OnPottedOver, because that method's Reset clears inHole.
            if (ball.CheckFallOver(t))
            {
                ball.isAvailable = false;
                rule.onPotBall(roundstate, ball.id, balls, ball.inHole);
                ball.OnPottedOver();
                SoundManager.Instance().PlaySound2D((int)ENMSnd.hole, 1);
            }


			if(!ball.IsVisible()||!ball.isAvailable)
				continue;

			if(ball.inHole!=null)
			{
				ProcessInHole(ball,t);
			}
			
			ball.x += ball.vx*t;
			ball.y += ball.vy*t;
            
		}
		
	}

	//入洞逻辑计算
	//  Function :ProcessInHole
	//	Time :2014.12
	//	Description :处理入洞逻辑
	//  Parameter :
	//          [in]  :
	//          [out] :
	//  Return : void
	private void ProcessInHole(PoolBall ball,float t)
	{
		// Steers a ball caught by a pocket toward the pocket center; cos and sin form the unit
		// vector from ball to center.
		PoolHole hole = ball.inHole;
		
		float holeX = hole.x;
		float holeY = hole.y;
		float dx = holeX-ball.x;
		float dy = holeY-ball.y;
		float length2 = dx*dx+dy*dy;
		float length = Mathf.Sqrt(length2);
		float cos = dx/length;
		float sin = dy/length;
		float force = t*0.5f*rule.getHoleGravity();
		float vv = ball.vx*cos+ball.vy*sin;
		
		//速度在视线方向的分力
		if(vv<0)
		{
			ball.vx -= vv*cos;
			ball.vy -= vv*sin;
		}
		
		// Damping of 1-5t: a 0.0032 s step keeps 98.4% of the speed.
		float f = 1f-t*5;
		ball.vx *= f;
		ball.vy *= f;
		//视线方向的分力
		ball.vx += cos*force;
		ball.vy += sin*force;
		
		float v2 = ball.vx*ball.vx+ball.vy*ball.vy;
		v2 = v2*t*t;
		// If one step would carry the ball past the center, speed is scaled by the ratio of
		// squared distances: 4 against 16 gives a factor 0.25.
		if(v2>length2)
		{
			f = length2/v2;
			ball.vx *=f;
			ball.vy *=f;
		}
        
		//滚动方向
		ball.rvx += cos*0.1f*t;
		ball.rvy += sin*0.1f*t;
	}

	//计算碰撞的时间
    //  Function :getNextHitTime
    //	Time :2014.12
    //	Description :计算球与球，小球，与球洞，与边的碰撞时间，来控制小球运动
    //  Parameter :
    //          [in]  :forceAll:
    //                lasttime:距离上一次碰撞的时间差
    //          [out] :hittype:碰撞类型0-3
    //  Return :float
    private float getNextHitTime(bool forceAll,float lasttime)
	{
		
		// All pair times are recomputed on every call from current positions and velocities.
		for(int i=0;i<balls.Length;i++)
		{

			// Hidden or unavailable balls get MAX_TIME in every plane so stale values can never be
			// chosen.
			if(!balls[i].IsVisible()||!balls[i].isAvailable)
			{
				for(int j=0;j<i;j++)
				{
					nextHitTime[0,j, i]=nextHitTime[0,i, j] = MAX_TIME;
				}
				for(int j=0;j<blockers.Length;j++)
				{
                    nextHitTime[1, i, j] = MAX_TIME;
				}

				for(int j=0;j<holes.Length;j++)
				{
                    nextHitTime[2, i, j] = MAX_TIME;
				}
                nextHitTime[3, i, 0] = MAX_TIME;
				continue;
			}

			// Ball-ball times are symmetric, so only pairs with j < i are solved and written to
			// both cells.
			for(int j=0;j<i;j++)
			{
				if(!balls[j].IsVisible()||!balls[j].isAvailable)
				{
					nextHitTime[0,j, i]=nextHitTime[0,i, j] = MAX_TIME;
				}
				else
				{
					nextHitTime[0,j, i]=nextHitTime[0,i, j] = getNextHitTime(balls[i], balls[j]);

				}

			}
			
			for(int j=0;j<blockers.Length;j++)
			{
				if(!blockers[j].IsVisible())
				{
					nextHitTime[1,i, j] = MAX_TIME;
				}
				else
				{
					nextHitTime[1,i, j] = getNextHitTime(balls[i], blockers[j]);
					nextHitTime[4,i,j] = hitx0;
					nextHitTime[5,i,j] = hity0;
				}
			}

			// A ball already in a pocket is tested only against that pocket (plane 3); others
			// against every visible pocket (plane 2).
			if(balls[i].inHole!=null)
			{
				nextHitTime[3,i, 0] = getNextHitTime(balls[i], balls[i].inHole);
			}
			else
			{
			
				for(int j=0;j<holes.Length;j++)
				{
					
					if(!holes[j].IsVisible())
					{
						nextHitTime[2,i, j] = MAX_TIME;
					}
					else
					{
						nextHitTime[2,i, j] = getNextHitTime(balls[i], holes[j]);
					}
				}
			}
		}
	
		// Strict < keeps the first of equal times, in order: lower ball index, then ball, cushion,
		// pocket. With nothing found it returns MAX_TIME, which exceeds any step, so FixedUpdate
		// just drifts.
		float mintime = MAX_TIME;
		for(int i=0;i<balls.Length;i++)
		{
			//球与球
			for(int j=0;j<i;j++)
			{
				if(nextHitTime[0,i, j]<mintime)
				{
					mintime = nextHitTime[0,i,j];
					hittype = 0;
					hita=i;
					hitb=j;
				}
			}
			//球与边
			for(int j=0;j<blockers.Length;j++)
			{
				if(nextHitTime[1,i,j]<mintime)
				{
					mintime = nextHitTime[1,i,j];
					hittype = 1;
					hita=i;
					hitb=j;
					hitx = nextHitTime[4,i,j];
					hity = nextHitTime[5,i,j];
				}
			}
			//球与洞
			if(balls[i].inHole!=null)
			{
				if(nextHitTime[3,i,0]<mintime)
				{
					mintime = nextHitTime[3,i,0];
					hittype = 3;
					hita=i;
					hitb=0;
				}
			}
			else
			{
				for(int j=0;j<holes.Length;j++)
				{
					if(nextHitTime[2,i,j]<mintime)
					{
						mintime = nextHitTime[2,i,j];
						hittype = 2;
						hita=i;
						hitb=j;
					}
				}
			}
		}

		return mintime;
	}
	
	//球与洞碰撞计算
	private float getNextHitTime(PoolBall ball,PoolHole hole)
	{

		// Only the ball center is tested against the pocket circle, not the ball's edge.
		float x = ball.x-hole.x;
		float y = ball.y-hole.y;
		float vx = ball.vx;
		float vy= ball.vy;
		
		//后面用到多次，提取变量
		float radius = hole.width*0.5f;
		// A ball's own pocket reports no event; ProcessInHole and CheckFallOver handle it.
		if(hole == ball.inHole)
			return MAX_TIME;
		return workout(x, y , vx, vy, radius);
	}

    #region  球与边碰撞计算
    //  Function :getNextHitTime
    //	Time :2014.12
    //	Description :计算球与边的碰撞时间
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : float
    private float getNextHitTime(PoolBall ball,PoolBlocker blocker)
	{
		float x0 = blocker.getX0();
		float y0 = blocker.getY0();
		float x1 = blocker.getX1();
		float y1 = blocker.getY1();

		
		
		// Three candidates compete: each endpoint as a circle of ball radius, and the face of the
		// segment.
		float time = workout(ball.x-x0, ball.y-y0, ball.vx, ball.vy, ball.scale);
		hitx0 = x0;
		hity0 = y0;
		float time2 = workout(ball.x-x1, ball.y-y1, ball.vx, ball.vy, ball.scale);
		if(time2<time)
		{
			time = time2;
			//记录下来
			hitx0 = x1;
			hity0 = y1;
		}

		float dx = x1-x0;
		float dy = y1-y0;
		float len = Mathf.Sqrt(dx*dx+dy*dy);
		
		float cos = dx/len;
		float sin = dy/len;
		// Unit normal of the segment scaled to the ball radius, flipped to face the velocity, so
		// (tx, ty) is the leading point of the ball that would touch the face first.
		float nx = sin*ball.scale;
		float ny = -cos*ball.scale;
		if(nx*ball.vx+ny*ball.vy<0)
		{
			nx = -nx;
			ny = -ny;
		}
		float tx = ball.x+nx;
		float ty = ball.y+ny;
		time2 = workout(x0-tx, y0-ty,  cos,  sin,ball.vx, ball.vy, len);
		if(time2<time)
		{
			time = time2;
			//记录下来
			hitx0 = tx+time2*ball.vx;
			hity0 = ty+time2*ball.vy;
		}
		return time;
	}

    //  Function :workout
    //	Time :2014.12
    //	Description :(now+time*vn)点到线的距离等于小球半径
    //  Parameter :
    //          [in]  :x0:ball.x-x0
    //                y0:ball.y-y0
    //                dx:边向量
    //                dy:边向量
    //                vx:球速度
    //                vy:球速度
    //                t:边长度
    //          [out] :
    //  Return : float:球与边碰撞时间
    private float workout(float x0, float y0, float dx, float dy,  float vx, float vy, float t)
	{
		// Solves when the ray from the leading point along (vx, vy) crosses the line through the
		// segment start along unit (dx, dy), using 2D cross products; then checks the crossing
		// lies within the length t. E.g. x0 -10, y0 5, d (1,0), v (0,10), t 100: result 0.5,
		// distance along the segment 10, so 0.5 is returned.
		float vxKy_vyKx = dy*vx-dx*vy;
		float sxKy_syKx = x0*dy-y0*dx;

		// Nearly parallel motion never reaches the line.
		if(Mathf.Abs(vxKy_vyKx)<0.0001)
		{
			return MAX_TIME;
		}
	
		float result = sxKy_syKx/vxKy_vyKx;
		if(result>0)
		{
			//point hit blocker point
			float hx = -x0+result*vx;
			float hy = -y0+result*vy;
			//注意这里
			float  p = hx*dx+hy*dy;

			if(p>=0&&p<=t)
			{
				return result;
			}
		}
		return MAX_TIME;
	}

    //  Function :workout
    //	Time :2014.12
    //	Description :圆与圆的碰撞检测
    //  Parameter :
    //          [in]  :x,y: 相对位置
    //                vx,vy: 相对速度
    //                r: 碰撞距离
    //          [out] :
    //  Return : float
    private float workout(float x, float y, float vx, float vy, float r)
	{
		// Solves |p + v s| = r for the earlier root s, with p relative position and v relative
		// velocity. E.g. p (100,0), v (-50,0), r 20: a 2500, b 10000, c 9600, delta 4000000, s =
		// (10000-2000)/5000 = 1.6.
		float a = vx*vx+vy*vy;
		float b = -2*(x*vx+y*vy);
		float c = (x*x+y*y)-r*r;
		
		// Already touching and still closing gives an immediate hit at time 0.
		if(c<=0.0001f&&b>0)
		{
		    return 0;
		}
		
		// No relative motion, so distance never changes.
		if(a<0.0001f)
		{
		    return MAX_TIME;
		}

		float delta = b*b-4*a*c;

		if(delta<=0.0001f)
		{
			return MAX_TIME;
		}
		//在这里处理边界问题
		float t = (float) ((b-Mathf.Sqrt(delta))/(a*2));

		// A contact earlier than now, such as overlapping balls moving apart, does not count.
		if(t<0)
		{
			return MAX_TIME;
		}
		return t;
	}
    #endregion

    //  Function :getNextHitTime
    //	Time :2014.12
    //	Description :判断另一球是否会碰撞
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : float
    private float getNextHitTime(PoolBall ball,PoolBall other)
	{

		// Relative motion reduces two moving balls to one point against a circle of the summed
		// radii.
		float x = ball.x-other.x;
		float y = ball.y-other.y;
		float vx = ball.vx-other.vx;
		float vy= ball.vy-other.vy;
		//后面用到多次，提取变量
		
		float r = ball.scale+other.scale;

		
		return workout(x,y,vx,vy,r);
		
	}

    #region 处理碰撞
    //  Function :processHit
    //	Time :2014.12
    //	Description :处理碰撞
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :void
    private void processHit()
	{
		if(hittype == 0)
		{
            //因为第一次击球，必然点击到某个球，所以全部的点击到某个球的时间受精度影响，全部要处理
            if (isFirstShoot)
            {
                doHitAllBall();
            }
            else
            {
                doHit(balls[hita], balls[hitb]);
                rule.onHitBall(roundstate, hita, hitb, balls);
            }
		}
		else if(hittype == 1)
		{
			// Uses hitx and hity, saved when getNextHitTime chose this cushion.
			doHit(balls[hita],blockers[hitb]);
			rule.onHitBlocker(roundstate,hita, hitb,balls,blockers);
		}
		else if(hittype == 2)
		{
			// Entering a pocket only marks the ball; later steps pull it in and end the fall.
			doHit(balls[hita],holes[hitb]);
		}
		else if(hittype == 3)
		{
			onPotBall(balls[hita],balls[hita].inHole);
		}
	}

	//since nextHitTime[0][hita][hitb] is min,so when force all,we must deal with it
	private void doHitAllBall()
	{
		// Every pair due within 0.008 s of the earliest hit is resolved now; with a minimum of
		// 0.001, pairs up to 0.009 qualify.
		float mint = nextHitTime[0,hita, hitb];
        for (int i = 0; i < balls.Length; i++)
        {
            for (int j = 0; j < i; j++)
            {
                if (nextHitTime[0, i, j] <= (mint + 0.008f))
                {
                    //有碰撞效果
                    doHit(balls[i], balls[j]);
                    rule.onHitBall(roundstate, i, j, balls);
                    // Clearing row i and column j stops ball i from taking another partner and
                    // ball j from being paired again as the lower index in this pass.
                    for (int k = 0; k < balls.Length; k++)
                    {
                        nextHitTime[0, i, k] = MAX_TIME;
                        nextHitTime[0, k, j] = MAX_TIME;
                    }
                }

            }
        }
	}


    //  Function :doHit
    //	Time :2014.12
    //	Description : 处理球洞碰撞
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :void
    private void doHit(PoolBall ball, PoolHole hole)
	{
		ball.inHole = hole;
        
		ball.StartFallInHole();
	}

	
	//  Function :onPotBall
	//	Time :2014.12
	//  Parameter :
	//          [in]  :
	//          [out] :
	//  Return :void
	private void onPotBall(PoolBall ball,PoolHole hole)
	{
        Debug.Log(" 3333 on pot ball");

	}

    //  Function :doHit
    //	Time :2014.12
    //	Description :球与边碰撞，法线为与点法线
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : void
    private void doHit(PoolBall ball, PoolBlocker blocker)
	{
		// Normal runs from the contact point to the ball center.
		float x = ball.x-hitx;
		float y = ball.y-hity;
		float len = Mathf.Sqrt(x*x+y*y);
		x /= len;
		y /= len;
		float v = x*ball.vx+y*ball.vy;
		// Only a ball moving into the cushion bounces: the normal component is mirrored, a
		// spin-based kick is added along the tangent, then speed keeps 60%, spin halves and roll
		// becomes half of rv - v. E.g. normal (0,1), v (300,-400) becomes (300,400), then
		// (180,240).
		if(v<0)
		{

			float vvv = v;

            vvv = -2 * vvv;
			ball.vx += x*vvv;
			ball.vy += y*vvv;
            
			if(Mathf.Abs(ball.w)>0)
			{
				float  addf = ROLL_K*rule.getBallRadius()*ball.w*0.5f*0.1f;
				ball.vx -= addf*y;
				ball.vy += addf*x;
			}
			
			ball.vx *= BLOCK_HIT_LOST;
			ball.vy *= BLOCK_HIT_LOST;

			ball.w *= 0.5f;
			ball.rvx = (ball.rvx - ball.vx) * 0.5f;
			ball.rvy = (ball.rvy - ball.vy) * 0.5f;
		}
        float v2 = Mathf.Sqrt(ball.vx * ball.vx + ball.vy * ball.vy);
		// Volume is speed/1000 clamped to [0.5,1], so speeds up to 500 all play at 0.5; it plays
		// even when no bounce was applied.
		float volume = Mathf.Clamp(v2* 0.001f*1,0.5f,1);
        SoundManager.Instance().PlaySound2D((int)ENMSnd.blocked_ball, volume);
		
        if (ball.id == 0)
        {
            Debug.Log(" ball vx=" + ball.vx + " ball vy=" + ball.vy + " rvx=" + ball.rvx + " rvy=" + ball.rvy + " len=" + len + " VL=" + v2 + " v=" + volume);

        }
    }

	//球与球碰撞的计算，用的是球碰撞方法
    //  Function :doHit
    //	Time :2014.12
    //	Description :求球与球碰撞后的各球状态
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return :
    private void doHit(PoolBall ball, PoolBall other)
	{
		float x = other.x - ball.x;
		float y = other.y - ball.y;
		float len = x * x + y * y;
		// Atan2 with swapped arguments gives an angle whose sine is vx/|v| and cosine vy/|v|, so
		// the overlap push below moves the ball back along its own velocity.
		float cos = Mathf.Atan2(ball.vx,ball.vy);
		float sin = Mathf.Sin(cos);
		cos = Mathf.Cos(cos);
		float b = 2 * ball.scale - Mathf.Sqrt(len);
		if (b > 0)
		{
			ball.x -= b * sin;
			ball.y -= b * cos;
			x = other.x - ball.x;
			y = other.y - ball.y;
			len = x * x + y * y;
		}
		float nlen = Mathf.Sqrt(len);
		x /= nlen;
		y /= nlen;
		// Equal-mass elastic exchange: the balls swap their velocity components along the line of
		// centers. Ball at (500,0) hitting a resting ball straight on gives ball 0, other 500.
		float lena = ball.vx * x + ball.vy * y;
		float lenb = other.vx * x + other.vy * y;
		float len2 = lena-lenb;
		float len3 = len2*x;
		float len4 = len2*y;
		ball.vx -= len3;
		ball.vy -= len4;
		other.vx += len3;
		other.vy += len4;

		// Only the striking ball loses energy: 5% of its speed and 20% of its roll.
		ball.vx *= 0.95f;
		ball.vy *= 0.95f;
		
		ball.rvx *= 0.8f;
		ball.rvy *= 0.8f;
        float v = Mathf.Sqrt(ball.vx * ball.vx + ball.vy * ball.vy);
        // Volume comes from the striker's speed after impact times 0.0002, clamped to [0.02,1].
        float volumen = Mathf.Clamp(v*0.001f*0.2f,0.02f,1);
        SoundManager.Instance().PlaySound2D((int)ENMSnd.hit_ball, volumen);
	}

    #endregion

    /// <summary>
    /// 根据最新击球角度，计算白球移动路线
    /// </summary>
    /// <param name="aimAngle"></param>
    /// <returns>距离白色球的最近距离</returns>
    public float calcAimTarget(float aimAngle)
    {
        // Casts the aim ray from the ball the rule selects, not necessarily balls[0].
        int clickTarget = rule.getClickTarget(roundstate);
        PoolBall whiteball = balls[clickTarget];

        //如果找不到交点，则位置为开球线到背线的距离
        float min_len = rule.getTableHeight() + rule.getTableWidth();
        float cos = MathUtil.Cos(aimAngle);
        float sin = MathUtil.Sin(aimAngle);
        lastAimBallIndex = -1;
        for (int i = 0; i < blockers.Length; i++)
        {
            if (blockers[i].IsVisible())
            {
                float ret = calcAimTargetWith(whiteball, blockers[i], aimAngle, cos, sin);
                // Results below 1 mean miss or touching, since the helpers return 0 on a miss;
                // with nothing hit the default of table height plus width is returned.
                if (ret < min_len && ret >= 1)
                {
                    min_len = ret;
                    lastAimBallIndex = -1;
                }
            }
        }
        // Balls are checked after cushions, so a ball nearer than every cushion overwrites
        // lastAimBallIndex; only isAvailable is tested, not visibility.
        for (int i = 0; i < balls.Length; i++)
        {
            if (i != clickTarget && balls[i].isAvailable)
            {
                float ret = calcAimTargetWith(whiteball, balls[i], aimAngle, cos, sin);
                if (ret < min_len && ret >= 1)
                {
                    min_len = ret;
                    lastAimBallIndex = i;
                }
            }
        }

		return min_len;
	}
    /// <summary>
    /// Index of the ball the last aim ray reached first, or -1 when a cushion or nothing was
    /// nearest.
    /// </summary>
    private int lastAimBallIndex;
    public int getLastAimBallIndex()
    {
        return lastAimBallIndex;
    }
    
    //判断目标球是否合法
	public bool IsValidAimBall()
	{
		// A cushion or empty aim is always accepted; a ball target is judged by the rule.
		if(lastAimBallIndex == -1)
		{ return true; }   //撞线合法

		return rule.isAvailableTarget(roundstate, balls, lastAimBallIndex); 
	}

    #region 瞄准白球坐标系计算
    /*
     * 瞄准白球坐标系:
     * 
     * 以白色球为中心，球桌方向为目标方向
     * 
     */


    //  Function :calcAimTargetWith
    //	Time :2014.12
    //	Description : 计算球瞄向目标
    //  Parameter :
    //          [in]  : cos,sin:瞄准角度 
    //                 other:另一个球
    //                 angel:瞄准方向角度
    //          [out] :
    //  Return : float:瞄准距离：如果有碰撞，则返回碰撞距离，否则，则返回0
    private float calcAimTargetWith(PoolBall ball, PoolBall other, float angel,float cos,float sin)
	{
		float dx = other.x-ball.x;
		float dy = other.y- ball.y;
		float len = ball.scale+other.scale;
		return calcAimTargetWith(cos,sin,dx,dy,len);
	}

    //  Function :calcAimTargetWith
    //	Time :2014.12
    //	Description :计算球瞄准目标
    //  Parameter :
    //          [in]  : cos,sin:瞄准角度 
    //                 dx,dy:目标球与瞄准线起点的坐标差
    //                 r:目标球与瞄准球的半径和
    //          [out] :
    //  Return : float:瞄准距离：如果有碰撞，则返回碰撞距离，否则，则返回0
    private float calcAimTargetWith(float cos, float sin, float dx, float dy, float r)
	{
		// Ray along unit (cos, sin) against a circle of radius r at offset (dx, dy); value is the
		// offset's projection onto the ray, negative when the target is behind.
		float value = dx*cos+dy*sin;
		
		if(value<0)
		{
			return 0;
		}
		
		float a = (cos*cos+sin*sin);//a!=0
		float b = 2*value;
		
		//(x-d)^2+(y-k)^2==r2
		float c = dx*dx+dy*dy-r*r;
		
		float delta = b*b-4*a*c;
		if(delta<0)
		{
			return 0;
		}
		// Earlier root of s² - 2(value)s + |d|² - r² = 0: offset (100,0), ray (1,0), r 20 gives
		// delta 1600 and s = (200-40)/2 = 80.
		float t = (float) ((b-Mathf.Sqrt(delta))/(a*2));
		
		return t;
	}

	
	//路障
    //  Function :calcAimTargetWith
    //	Time :2014.12
    //	Description :计算与边的瞄准距离
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : float
    private float calcAimTargetWith(PoolBall ball, PoolBlocker blocker,float angel,float cos,float sin)
	{
		float x0 = blocker.getX0();
		float y0 = blocker.getY0();
		float x1 = blocker.getX1();
		float y1 = blocker.getY1();
		float min_len = rule.getTableHeight()+rule.getTableWidth();
		
		// Endpoints count as circles of ball radius.
		float len = calcAimTargetWith(cos,sin,x0 - ball.x,y0 - ball.y , ball.scale);
		if(len>=1)
			min_len=Mathf.Min(min_len , len);
		len = calcAimTargetWith(cos,sin, x1 - ball.x, y1 - ball.y, ball.scale);
		if(len>=1)
			min_len=Mathf.Min(min_len , len);
		
		float dx = x1-x0;
		float dy = y1-y0;
		float leng = Mathf.Sqrt(dx*dx+dy*dy);
		// Segments shorter than 1 skip the face test.
		if(leng<1)
			return len;
		float cosa = dx/leng;
		float sina = dy/leng;
		float nx = sina*ball.scale;
		float ny = -cosa*ball.scale;
		// The aim side is unknown, so the face is tested from both sides of the ball, offset by
		// one radius each way.
		float tx1 = ball.x-nx;
		float ty1 = ball.y-ny;
		float tx2 = ball.x+nx;
		float ty2 = ball.y+ny;
		float lena = calcAimTargetWith(x0-tx1, y0-ty1,  cosa,  sina, cos, sin, leng);
		float lenb = calcAimTargetWith(x0-tx2, y0-ty2,  cosa,  sina, cos, sin, leng);
		if(lena>=1)
			min_len=Mathf.Min(min_len , lena);
		if(lenb>=1)
			min_len=Mathf.Min(min_len , lenb);
		
		return min_len;
	}

    //  Function :calcAimTargetWith
    //	Time :2014.12
    //	Description :计算瞄准线与边线段的交点距离
    //  Parameter :
    //          [in]  :
    //          [out] :
    //  Return : float :
    private float calcAimTargetWith(float x0, float y0, float dx, float dy, 
			float cos, float sin, float len)
	{
		// Same line-crossing solve as the cushion workout, but along the aim ray; parallel rays
		// return 0.
		float kxy = dy*cos-dx*sin;
		float bxy =x0*dy-y0*dx;
		if(Mathf.Abs(kxy)<0.001)
		{
			return 0;
		}
		float result = bxy/kxy;
		// Only positive distances are range-checked; zero or negative ones are returned as they
		// are and fall under the caller's threshold of 1.
		if(result>0)
		{
			float hx = -x0+result*cos;
			float hy = -y0+result*sin;
			float tmp = hx*dx+hy*dy;
			if(tmp<0||tmp>len)
			{
				return 0;
			}
		}
		return result;
	}
    #endregion


}
