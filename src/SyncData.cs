/*
 * Snapshot of one server sync message, marked valid on Update and invalid on Init.
 * ComputeRoundLeftTime turns it into the global Var.ROUNDTIME, using the local time since the
 * message arrived and the round length for the shooter's cue.
 */
using System.Collections.Generic;
using com.zenradex.proto;

public class SyncData
{
    public bool isValid;

    public bool playing;
    public long serverSendTime;
    public float roundLeftTime;

    public int turn;
    public int camp;
    public IList<CCBall> ccballs;
    public int foul;
    public int selfShootId;
    public int oppoShootId;
    public int slefTargetPocketId;
    public int oppoTargetPocketId;
    public int stickIndex;

    public int oppo_net_state;
    public float oppo_offline_time;
    private long acceptTime;

    public SyncData()
    {
    }

    public void Init()
    {
        isValid = false;
    }

    public void Update(CCSyncData data,long serverSendTime)
    {

        isValid = true;

        playing = data.Playing;

        this.serverSendTime = serverSendTime;

        roundLeftTime = data.RoundLeftTime;

        // The server value is 1-based here: server turn 1 becomes 0, which ComputeRoundLeftTime
        // treats as self.
        turn = data.Turn - 1;
        camp = data.Camp;


        // Keeps the message's list reference rather than copying the balls.
        ccballs = data.BallPosList;
        foul = data.Foul;
        selfShootId = data.SelfShootId;
        oppoShootId = data.OppoShootId;
        slefTargetPocketId = data.SelfTargetPocketId;
        oppoTargetPocketId = data.OppoTargetPocketId;
        stickIndex = data.StickIndex;
        oppo_net_state = data.OppoNetState;
        // Server time is in milliseconds and stored as seconds: 2500 becomes 2.5.
        oppo_offline_time = data.OppoOfflineTime/1000.0f;
        acceptTime = TimeUtil.CurrentTimeMills();
    }

    public void ComputeRoundLeftTime()
    {
        // Seconds since Update ran. Before any Update, acceptTime is 0, the elapsed time is huge,
        // and the result clamps to Var.MINROUNDTIME.
        float comsumeTime = (TimeUtil.CurrentTimeMills()-acceptTime)/1000.0f;
        PoolData poolData = GameData.Instance().poolData;
        int good_pow = 0;
        if(turn == 0)
        {
            good_pow = poolData.selfData.cue_id;
        }else
        {
            good_pow = poolData.opponentData.cue_id;
        }
        float maxRoutTime = poolData.GetRoundTime(good_pow);
        // Derived from the local round length, not from roundLeftTime: a length of 30 with 4500 ms
        // elapsed gives 25.5 before clamping.
        float leftTime = maxRoutTime - comsumeTime;
        Var.ROUNDTIME = UnityEngine.Mathf.Clamp(leftTime,Var.MINROUNDTIME,Var.MAXROUNDTIME);
        UnityEngine.Debug.Log(" ********************  roundlefttime="+Var.ROUNDTIME);
    }
}
