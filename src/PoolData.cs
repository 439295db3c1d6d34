/*
 * Holds the client-side state of one pool match: the local player and opponent, the chosen mode,
 * shot records, scores, tournament progress and entry-fee logic, along with small helper types. A
 * PoolData is built around the local PlayerData, and SetVsModeData must run before anything that
 * reads vsModeData, such as contestType, GetModeSubId and the fee methods. Init resets per-match
 * shot state, target pockets and statistics, and sets the global round time from the first
 * shooter's cue. Server player messages flow through the UpdateSelfData_* methods, which also
 * refresh the daily-task and achievement managers. The cue stat methods turn a cue's table entries
 * into force, spin, aim-length and turn-time values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using com.zenradex.proto;

public class PoolData
{
    /// <summary>
    /// Tournament state codes kept in tourState, running from none to end.
    /// </summary>
    public const int TOURSTATE_NONE = 0;
    public const int TOURSTATE_PREPARE = 1;
    public const int TOURSTATE_RUNNING = 2;
    public const int TOURSTATE_PAUSE = 3;
    public const int TOURSTART_END = 4;
    public PlayerData selfData;
    public PlayerData opponentData;
    public VsModeData vsModeData;
    public bool isNetVs;
    public bool isOpponentAI;
    public int poolType;
    /// <summary>
    /// -1 matches no PoolType constant.
    /// </summary>
    public int lastPoolType = -1;
    public bool isTour;
    public IList<com.zenradex.proto.CCBall > balls;
    public bool isFirst;
    public int initState;
    public int initCamp;
    public int allIn_RewardCoin;
    public bool opponentLeft;

    public ShootData selfShootData;
    public ShootData oppoShootData;

    public int curPlayId;
    public float roundTime;

    public int winReason;
    public RecordShootData recordShootData;
    /// <summary>
    /// Starts at -1, outside the player indices 0 and 1 that the name, level and icon helpers use.
    /// </summary>
    public int winId = -1;

    /// <summary>
    /// One score per player slot, indexed 0 and 1.
    /// </summary>
    public int[]  playScores = new int[2];
    /// <summary>
    /// -1 means no target pocket is chosen. Init restores this value for both sides.
    /// </summary>
    public int selfTargetPocketId = -1;
    public int oppoTargetPocketId = -1;
    public int tourSelfState = -1;

    public int tourState;
    public int tourTurn; 
    public bool loseConnectInTour;
    public long matchEndTime_1v1 = 1;
    public long matchEndTime_Tour = 1;

    public bool isCheckedTask = false;
    public long matchStartTime_1v1;
    public long matchStartTime_Tour;

    public int tour_AI_Num;

    public bool isWin;
    public int rankRewardRequestType;
    public int rankRewardRequestRank;

    public VSStatisData vsStatisData;

    public long allInEntryFee;

    /// <summary>
    /// Written only by GetEntryFee and read by GetWinCoin.
    /// </summary>
    private long entryFee;
    /// <summary>
    /// Keeps the given self data and creates fresh opponent, shot, record and statistics objects,
    /// then runs CheckData on both players. vsModeData stays null until SetVsModeData is called.
    /// </summary>
    public PoolData(PlayerData selfData)
    {
        this.selfData = selfData;
        opponentData = new PlayerData();
        selfShootData = new ShootData();
        oppoShootData = new ShootData();
        recordShootData = new RecordShootData();
        this.selfData.CheckData();
        opponentData.CheckData();
        isCheckedTask = false;
        vsStatisData = new VSStatisData();
    }
    public string uId
    {
        get
        {
            return selfData.id;
        }
    }

    /// <summary>
    /// Throws if read before SetVsModeData, because vsModeData starts null.
    /// </summary>
    public int contestType
    {
        get
        {
            return vsModeData.m_Id;
        }
    }
    /// <summary>
    /// Maps onto the opponent ShootData's valid flag, which ShootData.Update sets and
    /// ShootData.Init clears.
    /// </summary>
    public bool OppoShootOK 
    {
        get 
        {
            return oppoShootData.valid;
        }
        set
        {
            oppoShootData.valid = value;
        }
    }

    /// <summary>
    /// Call at the start of each match. isFirst must already be set, because InitRoundTime picks
    /// the cue from it.
    /// </summary>
    public void Init()
    {
        selfShootData.Init();
        oppoShootData.Init();
        selfTargetPocketId = -1;
        oppoTargetPocketId = -1;
        InitRoundTime();
        vsStatisData.Init();
    }
    /// <summary>
    /// Uses the cue of whichever side shoots first: self when isFirst, otherwise the opponent. The
    /// result goes to the shared Var.ROUNDTIME, not to this object's roundTime field, which the
    /// local variable shadows.
    /// </summary>
    public void InitRoundTime()
    {
        int cueId = 0;
        if (isFirst)
        {
            cueId = selfData.cue_id;
        }
        else
        {
            cueId = opponentData.cue_id;
        }
        float roundTime = GetRoundTime(cueId);
        Var.ROUNDTIME = roundTime;
    }

    /// <summary>
    /// Full refresh for a received player: base and asset data, then tasks, then achievements,
    /// after which the self data is marked as created.
    /// </summary>
    public void UpdateSelfData_Create(CCPlayer player)
    {
        UpdateSelfData_Base(player);
        UpdateSelfData_Task(player);
        UpdateSelfData_Ach(player);
        selfData.isCreated = true;
    }

    /// <summary>
    /// Same as UpdateSelfData_Create, but without the achievement step and without setting
    /// isCreated.
    /// </summary>
    public void UpdateSelfData_BaseAndTask(CCPlayer player)
    {
        UpdateSelfData_Base(player);
        UpdateSelfData_Task(player);
    }
    /// <summary>
    /// Writes the task data first, so the daily task manager's update and unlock checks see the new
    /// values.
    /// </summary>
    private void UpdateSelfData_Task(CCPlayer player)
    {
        selfData.UpdateTaskData(player.TaskData);
        DailyTaskMgr.Instance().UpdateTask();
        DailyTaskMgr.Instance().CheckAllUnlock();
    }
    /// <summary>
    /// Feeds the player's task data into the achievement records, then rechecks achievement
    /// unlocks.
    /// </summary>
    private void UpdateSelfData_Ach(CCPlayer player)
    {
        selfData.UpdateAchdata(player.TaskData);
        AchievementMgr.Instance().CheckAllUnlock();
    }
    public void UpdateSelfData_Base(CCPlayer player)
    {
        // The level is captured before the update so that a change can be detected.
        int preLv = selfData.lv;
        selfData.Update(player, true);
        selfData.UpdateAsssetData(player.AssetData);
        int lv = selfData.lv;
        // Logs a level event only when the level changes, the old level was not 0 and the new
        // level is not 1. For example, 4 to 5 logs 5, while 0 to 3 logs nothing.
        if (preLv != lv  && preLv != 0 && lv !=1)
        {
            Flurry.FlurryLogEvent(Flurry.USER_LEVEL, lv);
        }
        Debug.Log(" ---------- update self data base");
    }
    public void UpdateOpponentData(CCPlayer player)
    {
        opponentData.Update(player, false);
    }
   
    /// <summary>
    /// Player 0 is always the local side. In network play it shows as "You" and player 1 shows the
    /// opponent's name, falling back to Dsp.PLAY_OPPO when opponentData is null. Offline, both
    /// seats get generic labels.
    /// </summary>
    public string GetCurPlayerDspName(int curPlayerId)
    {
        string dsp = string.Empty;
        
        if (isNetVs)
        {
            string name2 = Dsp.PLAY_OPPO;
            if (opponentData != null)
            {
                name2 = opponentData.name;
            }
            dsp = curPlayerId == 0 ? "You" : name2;
        }
        else
        {
            dsp = curPlayerId == 0 ? "Player one" : "Player two";
        }
        return dsp;
    }

    public string GetVsPlayer1Name()
    {
        return isNetVs ? selfData.name : "Player one";
    }
    public string GetVsPlayer2Name()
    {
        return isNetVs ? opponentData.name : "Player two";
    }

    /// <summary>
    /// Offline, both seats belong to the local player, so any id yields the self level.
    /// </summary>
    public int GetVsPlayerLv(int id)
    {
        if (id == 0)
        {
            return selfData.lv;
        }
        return isNetVs ? opponentData.lv : selfData.lv;
    }
    /// <summary>
    /// Returns icon 0 for both seats offline.
    /// </summary>
    public int GetVsIcon(int id)
    {
        if (!isNetVs)
        {
            return 0;
        }
        else
        {
            if (id == 0)
            {
                return selfData.icon_id;
            }
            else
            {
                return opponentData.icon_id;
            }
        }
    }

    /// <summary>
    /// Mode ids map to table types by range: below 100 is eight-ball, 100 to 199 is nine-ball, and
    /// 200 and above is eight-ball again. For example, 150 gives NINEBALL and 203 gives EIGHTBALL.
    /// </summary>
    public void SetVsModeData(VsModeData data)
    {
        vsModeData = data;
        int modeId = data.m_Id;
        if (modeId < 100)
        {
            poolType = PoolType.EIGHTBALL;
        }
        else if (modeId < 200)
        {
            poolType = PoolType.NINEBALL;
        }
        else
        {
            poolType = PoolType.EIGHTBALL;
        }
    }

    /// <summary>
    /// Strips the range offset from the mode id. Eight-ball tour ids lose 200, nine-ball ids lose
    /// 100, and non-tour eight-ball ids stay as they are; for example, tour mode 203 gives 3. Any
    /// other poolType gives -1.
    /// </summary>
    public int  GetModeSubId()
    {
        if (poolType == PoolType.EIGHTBALL)
        {
            if (isTour)
            {
                return vsModeData.m_Id - 200;
            }
            else
            {
                return vsModeData.m_Id;
            }
        }
        else if (poolType == PoolType.NINEBALL)
        {
           return vsModeData.m_Id - 100;
        }
        return -1;
    }

    /// <summary>
    /// Static form of the same range mapping used in SetVsModeData, for callers that have no
    /// PoolData.
    /// </summary>
    static public int GetPoolType(int modeId)
    {
        if (modeId < 100)
        {
            return PoolType.EIGHTBALL;
        }
        else if (modeId < 200)
        {
            return PoolType.NINEBALL;
        }
        else
        {
            return PoolType.EIGHTBALL;
        }
    }
    static public bool IsEightBall(int modeId)
    {
        int poolType = GetPoolType(modeId);
        return poolType == PoolType.EIGHTBALL;
    }

    /// <summary>
    /// An entry fee of -1 marks all-in mode. The actual stake then comes from allInEntryFee.
    /// </summary>
    public bool IsAllInMode()
    {
        return vsModeData.m_EntryFee == -1;
    }

    /// <summary>
    /// All-in mode needs a balance of at least 1000 coins. Other modes need at least the listed
    /// entry fee.
    /// </summary>
    public bool IsVsCoinEnough()
    {
        if (IsAllInMode())
        {
            return selfData.coin >= 1000;
        }
        else
        {
            
            return selfData.coin >= vsModeData.m_EntryFee;
        }
    }
    /// <summary>
    /// Caches the fee in entryFee. GetWinCoin reads that cache, so this must run before it.
    /// </summary>
    public long GetEntryFee()
    {
        if (IsAllInMode())
        {
            entryFee = allInEntryFee;
        }
        else
        {
            entryFee = vsModeData.m_EntryFee;
        }
        return entryFee;
    }
    /// <summary>
    /// All-in mode pays back double the cached stake. Other modes pay the mode's fixed reward.
    /// </summary>
    public long GetWinCoin()
    {
        if (IsAllInMode())
        {
            return entryFee * 2;
        }
        else
        {
            return vsModeData.m_Reward;
        }
    }

    public void CostEntryFee()
    {
        // Takes the current mode's fee. The balance is clamped at zero so it never goes negative.
        selfData.coin -= GetEntryFee();
        if (selfData.coin < 0)
        {
            selfData.coin = 0;
        }
    }


    public int GetCueId(bool isSelf)
    {
        if (isSelf)
        {
            return selfData.cue_id;
        }
        else
        {
            return opponentData.cue_id;
        }
    }
    /// <summary>
    /// A cue that IsCueDurabilityEnough rejects falls back to cue 0's force. That covers a cue at
    /// durability 0 and a cue that is not owned.
    /// </summary>
    public float GetCueStrength(int cueId, float strengthUnit)
    {
        if (!IsCueDurabilityEnough(cueId))
        {
            cueId = 0;
        }

        CueData cue = CueData.GetCueDataById(cueId);
        return Var.GetCueForce(cue.m_Force, strengthUnit);
    }
    /// <summary>
    /// Computes the cue's maximum force as MAX_STRENGTH times (m_Force + base) / max, clamps
    /// strength into 0..force, and returns it as a 0..1 fraction. Unlike GetCueStrength, it uses
    /// the given cue with no durability fallback.
    /// </summary>
    public float GetCueStrength_Unit(int cueId, float strength)
    {
        CueData cue = CueData.GetCueDataById(cueId);
        float percent = (cue.m_Force + Var.CUE_STRENGTH_UNIT_BASE) / Var.CUE_STRENTH_UNIT_MAX;
        float force = Var.MAX_STRENGTH * percent;
        strength = Mathf.Clamp(strength, 0, force);
        return strength / force;
    }
    /// <summary>
    /// Scales sp by the cue's maximum spin, MAX_SPIN times (m_Spin + base) / max. sp is not
    /// clamped.
    /// </summary>
    public float GetCueSpin(int cueId, float sp)
    {
        CueData cue = CueData.GetCueDataById(cueId);
        float percent = (cue.m_Spin + Var.CUE_SPIN_UNIT_BASE) / Var.CUE_SPIN_UNIT_MAX;
        float force = Var.MAX_SPIN * percent;
        return sp * force;
    }
    /// <summary>
    /// Aim line length grows linearly with the cue's m_Aim, as a share of MAX_AIM_LENGTH.
    /// </summary>
    public float GetCueAimLength(int cueId)
    {
        CueData cue = CueData.GetCueDataById(cueId);
        float percent = (cue.m_Aim + Var.CUE_AIM_UNIT_BASE) / Var.CUE_AIM_UNIT_MAX;
        float aim = Var.MAX_AIM_LENGTH * percent;
        return aim;
    }
    /// <summary>
    /// Goes through the global GameData asset data, not through selfData.
    /// </summary>
    public void UseDurability(int cueId)
    {
        GameData.Instance().assetData.UseDurability(cueId);
    }
    public bool IsCueDurabilityEnough(int cueId)
    {
        return GameData.Instance().assetData.IsCueDurabilityEnough(cueId);
    }

    /// <summary>
    /// Turn time is the standard time plus the cue's m_Time.
    /// </summary>
    public float GetRoundTime(int stickId)
    {
        CueData cue = CueData.GetCueDataById(stickId);
        return Var.STANDARD_ROUNDTIME + cue.m_Time;
    }

    /// <summary>
    /// Copies the local cue id onto the opponent, so both sides read the same cue stats.
    /// </summary>
    public void UpdateLocalOppoData()
    {
        opponentData.cue_id = selfData.cue_id;
    }
}
/// <summary>
/// Snapshot of the last shot's inputs and ball positions. Its PoolBall array is reused between
/// updates and rebuilt only when the ball count changes.
/// </summary>
public class RecordShootData
{
    public float strength;
    public float spx;
    public float spy;
    public float aimAngle;
    public PoolBall[] poolBalls;
    public int comb;

    public RecordShootData()
    {
    }

    public void Update(float strength, float spx, float spy, float aimAngle, PoolBall[] poolBalls)
    {
        this.strength = strength;
        this.spx = spx;
        this.spy = spy;
        this.aimAngle = aimAngle;
        // Reallocates only on first use or when the count changes. Each ball is then reset and
        // overwritten, so no ball state from the prior shot carries over.
        if (this.poolBalls == null || this.poolBalls.Length != poolBalls.Length)
        {
            ReCreateBalls(poolBalls.Length);
        }
        for (int i = 0; i < this.poolBalls.Length; i++)
        {
            this.poolBalls[i].Reset();
            this.poolBalls[i].Update(poolBalls[i]);
        }
    }

    public void ReCreateBalls(int count)
    {
        poolBalls = new PoolBall[count];
        for (int i = 0; i < count; i++)
        {
            poolBalls[i] = new PoolBall();
        }
    }
}
/// <summary>
/// Shot state for one side. IsSendSuccess compares shootId with shootResponseId; after Init these
/// are 0 and -1, so it stays false until a response id is set.
/// </summary>
public class ShootData
{
    public int shootId;
    public int shootResponseId;
    public int shootOverResponseId;
    public bool valid;
    public float strength;
    public float spx;
    public float spy;
    public float aimAngle;
    public IList<CCBall> ccballs;
    public ShootData()
    {
    }

    public void Init()
    {
        shootId = 0;
        shootResponseId = -1;
        shootOverResponseId = -1;
        valid = false;
    }

    public bool IsSendSuccess()
    {
        return shootId == shootResponseId ;
    }

    /// <summary>
    /// Marks the data valid and copies the shot parameters. The ball list is kept as a reference to
    /// the message's list.
    /// </summary>
    public void Update(CCGameData data)
    {
        valid = true;
        shootOverResponseId = data.ShootId;
        strength = data.Strength;
        spx = data.AimPx;
        spy = data.AimPy;
        aimAngle = data.AimAngle;
        ccballs = data.BallPosList;
    }
}

/// <summary>
/// Per-match statistics. The constructor calls Init, so a new instance starts zeroed, and
/// PoolData.Init clears it again for each match.
/// </summary>
public class VSStatisData
{
    public int maxComboInOneRound;
    public int maxPottedInOneShoot;
    public int pottedCountInOneTurn;
    public bool isPot8BallInFirstShoot;

    public VSStatisData()
    {
        Init();
    }

    public void Init()
    {
        maxComboInOneRound = 0;
        maxPottedInOneShoot = 0;
        pottedCountInOneTurn = 0;
        isPot8BallInFirstShoot = false;
    }
}
public class ContestType
{
    public const int COMMON = 0;
    public const int JUNNIOR = 1;
}

/// <summary>
/// TUTORIAL sits at 100, apart from the table types 0 to 2.
/// </summary>
public class PoolType
{
    public const int EIGHTBALL = 0;
    public const int NINEBALL = 1;
    public const int SNOOKER = 2;
    public const int TUTORIAL = 100;
}
public class PvpWinReson
{
    public const int BEAT_OPPO = 0;
    public const int OPPO_LEAVE = 1;
}
public class RequestDataState 
{
    public const int PREPAREING = 0;
    public const int GETTED = 1;
}
