/*
 * Calls EnterThink on entry, then adds up frame time until thinkMaxTime seconds have passed. After
 * that it calls HandleThink on every following frame.
 */
using MStateMachine;
using UnityEngine;

public class ThinkState : State<PoolAIBase>
{
    float time = 0.0f;
	
	public float thinkMaxTime = 2.0f;

    public override void Enter(PoolAIBase t)
    {							
        t.EnterThink();

        time = 0.0f;
        Debug.Log(" ---------- enter think State");
    }

    public override void Execute(PoolAIBase t)
    {
		if(time < thinkMaxTime)
        	time += Time.deltaTime;
		else
        	t.HandleThink();
    }

    public override void Exit(PoolAIBase t)
    {
    }
}
