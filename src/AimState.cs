/*
 * Each frame turns the AI's aimAngle toward the angle the AI wants: fast when far off, easing in
 * as the gap shrinks, then creeping. Once 2 seconds have been spent within 0.1 degrees, it snaps
 * to the target and switches to the shoot state. Every frame also calls the controller's aiming
 * hook. When IsView2D returns false, it eases pitch toward targetPitch and calls the pitch hook.
 */
using MStateMachine;
using UnityEngine;



public class AimState : State<PoolAIBase>
{
    float pitch = 0;

    float time = 2;
    public override void Enter(PoolAIBase tt)
    {
        time = 2;
        tt.m_PoolCtr.AIStartAim();
        Debug.Log(" enter aimstate");
    }

    public override void Execute(PoolAIBase ai)
    {
        bool is2D = !GameMgr.Instance().M_PlaySceneCtr.IsView2D();
        float dt = Time.deltaTime;
        float dt2 = Time.deltaTime;

        float tmpRate = 1;
        if (is2D)
            tmpRate *= 0.5f;

        float targetAngle = ai.getAngle();
        float aimAngle = ai.aimAngle;

        // The difference is wrapped into the range -180 to 180 so the turn goes the short way. For
        // example, target 350 and aim 10 gives 340, which wraps to -20.
        float diffAngle = getAngleDiff(targetAngle, aimAngle);

        float absAngle = Mathf.Abs(diffAngle);
        // Beyond 11 degrees the aim turns at 150 degrees per second, halved by tmpRate. If that
        // step would reach the 10-degree ring this frame, the aim lands exactly 10 degrees short
        // of the target instead. For example, a 40-degree gap gives delayTime 0.2, so at dt 0.016
        // and rate 1 it steps 2.4 degrees.
        if (absAngle > 11)
        {
            float delayTime = (absAngle - 10) / 150;
            if (delayTime < dt2)
            {
                ai.aimAngle = ai.getAngle() - diffAngle / absAngle * 10;
            }
            else
            {
                ai.aimAngle = (ai.aimAngle + diffAngle / absAngle * 150 * dt2 * tmpRate);
            }
        }
        else
        {
            // Between 1 and 11 degrees the remaining gap is scaled by 1 - 2*dt. Capping dt at 0.25
            // keeps that factor at 0.5 or more. For example, a gap of 5 at dt 0.016 leaves 4.84.
            if (absAngle > 1)
            {
                if (dt2 > 0.25f)
                    dt2 = 0.25f;
                ai.aimAngle = ai.getAngle() - diffAngle * (1 - dt2 * 2);
            }
            else
            {
                if (absAngle > 0.1f)
                {
                    // Between 0.1 and 1 degree the aim moves a fixed 0.02 degrees per frame,
                    // whatever the frame time.
                    ai.aimAngle = ai.aimAngle + (diffAngle < 0 ? -0.02f : 0.02f);
                }
                else
                {
                    // time is reset to 2 only in Enter, so the countdown adds up across all frames
                    // spent in this band.
                    if ((time -= dt) < 0)
                    {
                        ai.aimAngle = ai.getAngle();
						
                        ai.m_AIStateMgr.ChangeState(AIStateMgr.g_ShootState);
                        
                    }
                    else
                    {
                        ai.aimAngle = ai.getAngle();
                    }
                }
            }
        }

        ai.m_PoolCtr.AIAimming();

        if (is2D)
        {
            ai.pitch = Mathf.Lerp(ai.pitch, ai.targetPitch, Time.deltaTime * 1.0f);
            ai.m_PoolCtr.AIPitch();
        }
    }

    public override void Exit(PoolAIBase t)
    {

    }
	
	static float getAngleDiff(float angle, float angle2){
		float diff = angle - angle2;
		
		if(diff < -180)
			diff += 360.0f;
		if(diff > 180)
			diff -= 360.0f;
		
		return diff;
	}
}
