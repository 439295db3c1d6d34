/*
 * In the menu scene, each frame within the first validTime seconds starts play whenever the shared
 * match state reports success. After that the timer keeps counting but nothing else happens;
 * StartPlay can be called on several frames.
 */
using MStateMachine;
using UnityEngine;

public class VsMatchState : State<MenuSceneCtr>
{
    #region Fields


    //用于计时，如果超出validTime值， 则认为对方不同意比赛，结束比赛
    float time = 0;
    //设置有效时间， 如果在有效时间之内收不到回复， 则认为对方已经拒接或者开始下一轮比赛
    float validTime = 5;
    #endregion

    public override void Enter(MenuSceneCtr t)
    {
        time = 0;
    }

    public override void Execute(MenuSceneCtr t)
    {
        if (time < validTime)
        {
            //处理读取中的比赛类型
            if (GameData.Instance().netData.matchState == MatchState.SUCCESS)
            {
                //最终开始比赛
                GameMgr.Instance().StartPlay();
            }

        }

        time += Time.deltaTime;
    }

    public override void Exit(MenuSceneCtr t)
    {
    }
}
