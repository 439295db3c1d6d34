/*
 * Animates the AI's cue pull. On entry it resets aiStrength and starts the force bar. Each frame
 * it raises aiStrength toward the AI's chosen strength and shows the cue-adjusted value. Once the
 * target is reached, it shoots, clears the AI state and ends the pull.
 */
using MStateMachine;
using UnityEngine;

public class ShootState : State<PoolAIBase>
{
    public override void Enter(PoolAIBase ai)
    {
        Debug.Log(" shoot aimstate");
        ai.aiStrength = 0;
        UIMgr2D.Instance().playPanelCtr.forceCtr.AI_Pull_Start();
    }

    public override void Execute(PoolAIBase ai)
    {
        // Pull speed scales with the target strength but never drops below 0.1. For example,
        // strength 5000 gives a rate of 0.5, adding half of Var.MAX_STRENGTH per second; the last
        // step may overshoot.
        float pullRate = ai.getStrength()/10000;
        
        if(pullRate < 0.1f)
            pullRate = 0.1f;
        
        float dt = Time.deltaTime * pullRate;

        if (ai.aiStrength < ai.getStrength())
        {
            ai.aiStrength += Var.MAX_STRENGTH * dt;
            int cueId = GameData.Instance().poolData.opponentData.cue_id;
            float unitStrength = GameData.Instance().poolData.GetCueStrength_Unit(cueId,ai.aiStrength);
            UIMgr2D.Instance().playPanelCtr.forceCtr.AI_Pull(unitStrength);
        }
        else
        {
            ai.m_PoolCtr.AIShoot();
            ai.m_AIStateMgr.ChangeState(null);
            UIMgr2D.Instance().playPanelCtr.forceCtr.AI_Pull_Over();
        }
    }

    public override void Exit(PoolAIBase ai)
    {
    }
}
