/*
 * Runs one pool match in a Unity scene. On a change of pool type it picks the rule and AI, spawns
 * one visual ball, shadow and light per simulated ball, and binds each visual to the PoolTable
 * ball with the same index. Each frame a state machine drives play: its states call back into the
 * Round_*, ReplayShootState_* and SnyncDataState_* methods here, so waiting for a shot, simulating
 * it and resyncing after a lost connection are each handled in turn. Drag-panel input aims the
 * cue, moves the cue ball on a free ball, pulls the cue and shoots through PoolTable.click. In net
 * games, local actions go out through NetMgr, and OnNetResponse_* and Handle*Response apply the
 * other side's turn, balls and aim. Init must run before StartGame, and the round state's
 * currentPlayer (0 is the local player) is shared by nearly every method.
 */
using System.Collections.Generic;
using com.zenradex.proto;
using DG.Tweening;
using MStateMachine;
using UnityEngine;
/// <summary>
/// Implements RuleListener; StartGame registers this object with the rule through SetListener, so
/// the rule can call back into the turn, pot and win handlers here.
/// </summary>
public class PoolCtr : MonoBehaviour, RuleListener
{
    public PlaySceneCtr playSceneCtr;
    public Transform ballsNode;
    public Transform tableNode;
    public CueCtr cueCtr;
    public Transform cueCamera_FollowTarget;
    public AimBallCtr aimBallCtr;
    public Transform cameraFollowTarget;
    public GameObject ballMoveBox;
    public GameObject breakOffArea;
    public PocketPickCtr pocketPickCtr;
    /// <summary>
    /// Visual ball controllers indexed like m_PoolTable.balls after RelateBallObjectWithBall. Index
    /// 0 is the cue ball, as CueBallCtr and the free-ball code assume.
    /// </summary>
    BallCtr[] m_BallCtr;
    /// <summary>
    /// Parallel to m_BallCtr, with the same length; UpdateShadow moves entry i under ball i every
    /// LateUpdate.
    /// </summary>
    GameObject[] m_BallShadow;
    /// <summary>
    /// Parallel to m_BallCtr. Ball lights start inactive and are shown only by ShowBallLight at the
    /// start of a round.
    /// </summary>
    GameObject[] m_BallLight;
    /// <summary>
    /// Created in StartGame when the pool type changes. It must exist before InitBalls, which takes
    /// the number of balls to spawn from it.
    /// </summary>
    PoolRule m_PoolRule;
    PoolTable m_PoolTable;
    PvpEventMgr m_PvpEventMgr;
    /// <summary>
    /// Assigned in StartGame for pool types 0, 1 and 100. It is reset and given a level in _Reset,
    /// and it runs every waiting frame while an AI opponent is to play.
    /// </summary>
    PoolAIBase m_PoolAI;
    /// <summary>
    /// True between StartPlayAnimation and EndPlayAnimation; both help-tip handlers check it before
    /// showing a help tip.
    /// </summary>
    bool playSecneAnimationing;
    /// <summary>
    /// Scale from simulation units to world units. The gizmo code uses it for hole radii: a hole
    /// width of 40 gives 40 * 0.1 * 0.5 = 2 world units.
    /// </summary>
    public static float REAL_SIMULATOR_SCALE
    {
        get
        {
            return 0.1f;
        }
    }
    public PoolRule M_PoolRule
    {
        get
        {
            return m_PoolRule;
        }
    }
    public PoolTable M_PoolTable
    {
        get
        {
            return m_PoolTable;
        }
    }
    /// <summary>
    /// Only valid after InitBalls has filled m_BallCtr.
    /// </summary>
    public BallCtr CueBallCtr
    {
        get
        {
            return m_BallCtr[0];
        }
    }
    public CameraSF CSf
    {
        get
        {
            return playSceneCtr.CameraSF;
        }
    }
    public PvpEventMgr M_PvpEventMgr
    {
        get
        {
            return m_PvpEventMgr;
        }
    }
    /// <summary>
    /// Spawns the ball objects only. m_PoolRule must already be set, because InitBalls reads the
    /// ball count from it.
    /// </summary>
    public void SetWatchState()
    {
        InitBalls();
    }
    /// <summary>
    /// Runs a scripted opening: Init, then StartGame (which resets and enters the waiting state
    /// through Openning), then a fixed break shot. The play state is then set to PLAY so Update and
    /// LateUpdate stop returning early, and the state becomes running so the physics ticks. Cue
    /// changes stay blocked while the match is being set up.
    /// </summary>
    public void StartPlayAnimation()
    {
        cueCtr.IsCanChangeCue = false;
        Init();
        StartGame();
        PlayAnimationShoot();
        GameState.Instance().M_PlayState = PlayState.PLAY;
        ChangeState(g_Round_RunningState);
        cueCtr.IsCanChangeCue = true;
        playSecneAnimationing = true;
    }
    /// <summary>
    /// Setting the play state to EMPTY makes Update and LateUpdate return at once, and
    /// ChangeState(null) leaves the state machine with no current state.
    /// </summary>
    public void EndPlayAnimation()
    {
        GameState.Instance().M_PlayState = PlayState.EMPTY;
        ChangeState(null);
        playSecneAnimationing = false;
    }
    /// <summary>
    /// m_Inited makes Init's one-time creation run once per component.
    /// </summary>
    bool m_Inited;
    /// <summary>
    /// Player who breaks the next game: 0 is the local player, 1 the other. Rematch swaps it.
    /// </summary>
    int m_LastBreakingPlayId;
    /// <summary>
    /// -1 means no round has started yet, so the first round's tips treat it as a change of turn.
    /// </summary>
    int m_LastPlayId = -1;
    public void StartGame()
    {
        // The same PoolData instance is read here and updated below with the type that is now
        // loaded.
        PoolData data = GameData.Instance().poolData;
        // The rule, AI and ball objects are rebuilt only when the pool type differs from the last
        // game. A restart with the same type keeps the existing ball objects and only resets them.
        if (data.lastPoolType != data.poolType)
        {
            switch (data.poolType)
            {
                case 0:
                    m_PoolRule = new EightBallVsRule();
                    m_PoolAI = new PoolAI8Ball(this);
                    break;
                case 1:
                    m_PoolRule = new NineBallVsRule();
                    m_PoolAI = new PoolAI9Ball(this);
                    break;
                // Snooker creates no AI. The tutorial plays 8-ball (TutorialRule derives from
                // EightBallVsRule), so it takes the 8-ball AI.
                case 2:
                    m_PoolRule = new SnookerVsRule();
                    break;
                case 100:
                    m_PoolRule = new TutorialRule();
                    m_PoolAI = new PoolAI8Ball(this);
                    break;
            }
            // Old objects are destroyed before spawning, since the new rule may need a different
            // ball count.
            DestoryBalls();
            InitBalls();
            // Recorded only after rebuilding, so the next StartGame with the same type skips the
            // rebuild.
            data.lastPoolType = data.poolType;
        }
        // Default breaker; both branches below overwrite it.
        m_LastBreakingPlayId = 1;
        // In a net game the ball layout comes from the server, and the breaker is 0 (local) when
        // this client is first, otherwise 1.
        if (data.isNetVs)
        {
            if (m_PoolRule is VSRule)
            {
                ((VSRule) m_PoolRule).isBallPosFromNet = true;
                ((VSRule) m_PoolRule).SetCCBalls(data.balls);
            }
            m_LastBreakingPlayId = data.isFirst ? 0 : 1;
        }
        else
        { 
            if (m_PoolRule is VSRule)
            { 
                ((VSRule) m_PoolRule).isBallPosFromNet = false;
            }
            // In an offline game the local player always breaks the first game.
            m_LastBreakingPlayId = 0;
        }
        // The listener and table rule are set on every start so the table uses the current rule.
        // The table is reset before RelateBallObjectWithBall, which reads m_PoolTable.balls by
        // index.
        m_PoolRule.SetListener(this);
        m_PoolTable.setRule(m_PoolRule);
        m_PoolTable.reset();
        RelateBallObjectWithBall();
        _Reset();
        Openning();
    }
    /// <summary>
    /// Keeps the rule, ball objects and breaker; only the per-game state and the opening are
    /// redone.
    /// </summary>
    public void RestartGame()
    {
        _Reset();
        Openning();
    }
    /// <summary>
    /// Destroys ball, shadow and light objects in that order and nulls each slot. A null or empty
    /// array ends the method, so the arrays after it are left as they are.
    /// </summary>
    void DestoryBalls()
    {
        if (m_BallCtr == null || m_BallCtr.Length < 1)
        {
            return;
        }
        for (int i = 0; i < m_BallCtr.Length; i++)
        {
            Object.Destroy(m_BallCtr[i].gameObject);
            m_BallCtr[i] = null;
        }
        if (m_BallShadow == null || m_BallShadow.Length < 1)
        {
            return;
        }
        for (int i = 0; i < m_BallShadow.Length; i++)
        {
            Object.Destroy(m_BallShadow[i].gameObject);
            m_BallShadow[i] = null;
        }
        if (m_BallLight == null || m_BallLight.Length < 1)
        {
            return;
        }
        for (int i = 0; i < m_BallLight.Length; i++)
        {
            Object.Destroy(m_BallLight[i].gameObject);
            m_BallLight[i] = null;
        }
    }
    /// <summary>
    /// Aim ghost ball and guide lines in table coordinates. They are created once in Init, handed
    /// to aimBallCtr for display, and positioned each waiting frame by UpdateAimTarget.
    /// </summary>
    PoolObject aimBall;
    PoolBlocker aimLine;
    PoolBlocker targetBallMoveLine;
    PoolBlocker cueBallMoveLine;
    /// <summary>
    /// One-time setup of the table, aim objects, state machine and PvpEventMgr. StartGame, _Reset
    /// and Openning all use these, so this must be called first; later calls do nothing.
    /// </summary>
    public void Init()
    {
        if (!m_Inited)
        {
            m_PoolTable = new PoolTable();
            aimBall = new PoolObject();
            aimLine = new PoolBlocker();
            targetBallMoveLine = new PoolBlocker();
            cueBallMoveLine = new PoolBlocker();
            aimBallCtr.SetAimBall(aimBall, aimLine, targetBallMoveLine, cueBallMoveLine);
            Init_StateMachine();
            m_PvpEventMgr = new PvpEventMgr(this);
        }
        m_Inited = true;
    }
    void InitBalls()
    {
        // The number of balls to spawn comes from the current rule, so m_PoolRule must be set
        // before this runs.
        int maxBalls = m_PoolRule.getBallCount();
        m_BallCtr = new BallCtr[maxBalls];
        GameObject ball;
        GameObject prefabBall = ResourceMgr.Instance().M_ObjResourceMgr.m_Ball_Prefab;
        for (int i = 0; i < maxBalls; i++)
        {
            // Each instance is parented under ballsNode, and Init(i) ties it to index i of the
            // table's balls.
            ball = Instantiate(prefabBall) as GameObject;
            ball.transform.parent = ballsNode.transform;
            m_BallCtr[i] = ball.GetComponent<BallCtr>();
            m_BallCtr[i].Init(i);
        }
        m_BallShadow = new GameObject[maxBalls];
        GameObject prefabBallShadow = ResourceMgr.Instance().M_ObjResourceMgr.m_BallShadow_Prefab;
        for (int i = 0; i < maxBalls; i++)
        {
            m_BallShadow[i] = Instantiate(prefabBallShadow) as GameObject;
            m_BallShadow[i].transform.parent = ballsNode.transform;
            // The ball controller is given its shadow; UpdateShadow also moves the shadow every
            // LateUpdate.
            m_BallCtr[i].SetShadow(m_BallShadow[i]);
        }
        m_BallLight = new GameObject[maxBalls];
        GameObject prefabLight = ResourceMgr.Instance().M_ObjResourceMgr.m_BallLight_Prefab;
        for (int i = 0; i < maxBalls; i++)
        {
            m_BallLight[i] = Instantiate(prefabLight) as GameObject;
            m_BallLight[i].transform.parent = ballsNode.transform;
            // Lights start hidden. ShowBallLight places and shows them per round, and
            // HideBallLight hides them on leaving the waiting state.
            m_BallLight[i].SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Binds each visual to the simulated ball with the same index. This assumes the table has at
    /// least as many balls as m_BallCtr.
    /// </summary>
    void RelateBallObjectWithBall()
    {
        for (int i = 0; i < m_BallCtr.Length; i++)
        {
            m_BallCtr[i].SetPoolBall(m_PoolTable.balls[i]);
        }
    }
    /// <summary>
    /// Full per-game reset. It unpauses the simulator, forgets the last player and resets the table
    /// and every visual ball. It points the cue at +Z and shows it, clears the UI and data, applies
    /// the mode's rule to the round state, and resets smoothing, pvp events, pocket picking and the
    /// AI.
    /// </summary>
    void _Reset()
    {
        m_IsPauseSimulator = false;
        // Back to -1 so the first round of the new game counts as a change of turn for the tips.
        m_LastPlayId = -1;
        m_PoolTable.reset();
        for (int i = 0; i < m_BallCtr.Length; i++)
        {
            m_BallCtr[i].Reset();
            m_BallCtr[i].UpdatePotAndRotation();
        }
        ballMoveBox.transform.position = m_BallCtr[0].BottomPotWorld;
        // ResetCue sets cueDir before ShowCue places the cue along it.
        ResetCue();
        ShowCue();
        // With this false, the first breaking round keeps the cue visible in ShowFreeBall; later
        // breaking rounds hide it.
        isNeedHideCue = false;
        if (UIMgr2D.Instance() != null)
        {
            UIMgr2D.Instance().Reset_PlayUI();
        }
        GameData.Instance().poolData.Init();
        GameData.Instance().netData.Init();
        if (PData.vsModeData != null)
        { 
            // Casts to the VS round state, so this assumes the current rule uses
            // VSRule.GameRoundState.
            VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
            rs.rule = PData.vsModeData.m_Rule;
        }
        ResetSmoothData();
        m_PvpEventMgr.Reset();
        pocketPickCtr._Reset();
        m_PoolAI.Reset();
        // The AI level is set from whether the game is online, the local player's level, and the
        // opponent cue's strength scaled at a factor of 1.0.
        int cueId = PData.opponentData.cue_id;
        m_PoolAI.SetAILv(PData.isNetVs, PData.selfData.lv, PData.GetCueStrength(cueId, 1.0f));
    }
    bool isNeedHideCue = false;
    /// <summary>
    /// Alternates the breaker between games: 0 becomes 1 and 1 becomes 0.
    /// </summary>
    public void Rematch()
    {
        m_LastBreakingPlayId = 1 - m_LastBreakingPlayId;
        _Reset();
        Openning();
    }
    /// <summary>
    /// Only acts in net games that have not ended. If a shot was being simulated or replayed, the
    /// shot is replayed after logging back in; otherwise the table is resynced from the server. The
    /// simulator stays paused and the top UI stays disabled until then.
    /// </summary>
    public void OnResume()
    {
        if (IsNet)
        {
            Debug.Log(" **** poolctr onresume **** ");
            if (IsGameEndState)
            {
                return;
            }
            bool isNeedReplayShoot = IsRunningState || IsReplayingState;
            if (isNeedReplayShoot)
            {
                g_ReLoginState.Callback_LoginSuccess = OnReplayShoot;
            }
            else
            { 
                g_ReLoginState.Callback_LoginSuccess = OnSyncData;
            }
            ChangeState(g_ReLoginState);
            m_IsPauseSimulator = true;
            UIMgr2D.Instance().playPanelCtr.Set_TopUI_Invalid();
        }
    }
    /// <summary>
    /// Unlike OnResume, a reconnect always resyncs from the server after login and never replays
    /// the shot.
    /// </summary>
    public void OnReConnect()
    {
        if (IsNet)
        {
            Debug.Log(" **** poolctr onReconnect **** ");
            if (IsGameEndState)
            {
                return;
            }
            ChangeState(g_ReLoginState);
            g_ReLoginState.Callback_LoginSuccess = OnSyncData;
            m_IsPauseSimulator = true;
            UIMgr2D.Instance().playPanelCtr.Set_TopUI_Invalid();
        }
    }
    /// <summary>
    /// Does nothing once the game has ended; otherwise it re-enters the login state with whatever
    /// callback was set before.
    /// </summary>
    public void OnTryRelogin()
    {
        if (IsGameEndState)
        {
            return;
        }
        ChangeState(g_ReLoginState);
    }
    /// <summary>
    /// Ends the game and returns to the menu with the base panel.
    /// </summary>
    public void OnCancleRelogin()
    {
        ChangeState(g_Game_EndState);
        GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;
        GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();
    }
    public PoolData PData
    {
        get
        {
            return GameData.Instance().poolData;
        }
    }
    public NetData NData
    {
        get
        {
            return GameData.Instance().netData;
        }
    }
    /// <summary>
    /// Restores every table ball from the recorded snapshot of the last shot, shows the visible
    /// ones and restores the combo. ReplayShootState_Enter calls this before reapplying the shot,
    /// so the replay starts from the same layout.
    /// </summary>
    void SetToRecordShootState()
    {
        RecordShootData rsData = PData.recordShootData;
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            m_PoolTable.balls[i].Reset();
            m_PoolTable.balls[i].Update(rsData.poolBalls[i]);
            m_PoolTable.balls[i].SetVisible(rsData.poolBalls[i].isAvailable);
            if (m_PoolTable.balls[i].IsVisible())
            {
                m_BallCtr[i].Show();
            }
        }
        m_PoolTable.getRoundState().combo = rsData.comb;
    }
    /// <summary>
    /// Reapplies the recorded shot to the table. If the original Shoot message for the local
    /// player, or for an AI opponent run on this client, was not confirmed as sent, it is sent
    /// again with the same shootId (not incremented as in Shoot), so the server sees the same shot.
    /// </summary>
    void ReplayShoot()
    {
        RecordShootData rsData = PData.recordShootData;
        HideCue();
        m_PoolTable.click(rsData.strength, rsData.spx, rsData.spy, rsData.aimAngle);
        if (IsSelfTurn)
        {
            if (!PData.selfShootData.IsSendSuccess())
            {
                int shootId = PData.selfShootData.shootId;
                NetMgr.Instance().Shoot(m_PoolTable.roundstate.state, rsData.spx, rsData.spy, rsData.strength, rsData.aimAngle, m_PoolTable.balls, shootId, -1, false);
                Debug.Log(" **** replay shoot ****");
            }
        }
        else
        {
            if (PData.isOpponentAI)
            {
                if (!PData.oppoShootData.IsSendSuccess())
                {
                    int shootId = PData.oppoShootData.shootId;
                    NetMgr.Instance().Shoot(m_PoolTable.roundstate.state, rsData.spx, rsData.spy, rsData.strength, rsData.aimAngle, m_PoolTable.balls, shootId, -1, false);
                    Debug.Log(" **** replay shoot  AI ****");
                }
            }
        }
    }
    /// <summary>
    /// Login callback used when a shot was in flight: the replay state rebuilds and reruns the
    /// shot.
    /// </summary>
    public void OnReplayShoot()
    {
        Debug.Log("---- on replay shoot ----- ");
        ChangeState(g_ShootReplayingState);
    }
    /// <summary>
    /// Unless the game has ended, it logs in again and then resyncs the table from the server.
    /// </summary>
    public void OnReSyncData()
    {
        if (IsGameEndState)
        {
            return;
        }
        ChangeState(g_ReLoginState);
        g_ReLoginState.Callback_LoginSuccess = OnSyncData;
    }
    /// <summary>
    /// In a net game, it tells the server this player is leaving before returning to the menu.
    /// </summary>
    public void OnCancleSyncData()
    {
        if (GameData.Instance().poolData.isNetVs)
        {
            NetMgr.Instance().Leave(1);
        }
        GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;
        GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();
    }
    public void OnSyncData()
    {
        ChangeState(g_ResumeSyncState);
    }
    /// <summary>
    /// Applies the server's snapshot after a resume sync. It sets the turn, free ball (any foul
    /// count above 0), camp, ball positions and a zero combo, and marks the data as used so a
    /// repeat call does nothing. If the game is still on, play continues in the waiting state;
    /// otherwise the game ends as a loss.
    /// </summary>
    public void SyncSuccess()
    {
        GameData.Instance().netData.ClearNotSyncData();
        SyncData data = GameData.Instance().netData.resume_SyncData;
        // The valid flag is cleared in SnyncDataState_Enter before the request, so an old snapshot
        // is never applied.
        if (!data.isValid)
        {
            return;
        }
        CheckAndSyncShootId(data);
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        rs.currentPlayer = data.turn;
        rs.isFreeBall = data.foul > 0;
        SetCamp(data.camp);
        SetPoolBalls(data.ccballs);
        rs.combo = 0;
        data.isValid = false;
        data.ComputeRoundLeftTime();
        PData.selfTargetPocketId = data.slefTargetPocketId;
        // When the opponent is the local AI, its target pocket is kept locally and not taken from
        // the server.
        if (!PData.isOpponentAI)
        {
            PData.oppoTargetPocketId = data.oppoTargetPocketId;
        }
        if (data.playing)
        {
            ChangeState(g_Round_WaittingState);
            // Server time is in milliseconds, less a 5-second margin: 30000 ms gives 25 s. It is
            // assigned after the state change, so it replaces the default round time written on
            // entering the waiting state.
            GameData.Instance().runningData.roundTime = data.roundLeftTime / 1000f - 5;
        }
        else
        {
            ChangeState(g_Game_EndState);
            // The game ended while this client was away, so it is recorded as a loss with the
            // lost-connection flag set.
            PData.loseConnectInTour = true;
            OnNetResponse_Win(false, false);
            Debug.LogError(" ----- sync success: game over ------ ");
        }
        UIMgr2D.Instance().playPanelCtr.Set_TopUI_Valid();
        UpdateBallSlot();
        UIMgr2D.Instance().playPanelCtr.UpateUI_OppoNetStateCtr(data.oppo_net_state, data.oppo_offline_time);
        DebuggerUtil.Log(" **** SyncSuccess turn=" + rs.currentPlayer + " roundlefttime=" + GameData.Instance().runningData.roundTime);
    }
    /// <summary>
    /// Runs only in the PLAY state. Unless the cue ball is being dragged, the cue direction is
    /// rebuilt from the cue's position each frame. Then the state machine runs, followed by pvp
    /// event timing, visual ball positions and the free-ball icon.
    /// </summary>
    public void Update()
    {
        if (GameState.Instance().M_PlayState != PlayState.PLAY)
        {
            return;
        }
        // While the cue ball is dragged the cue is hidden, so cueDir keeps its last value.
        if (!isSelectedCueBall)
        {
            ComputeCueDir();
        }
        m_StateMachine.Update();
        m_PvpEventMgr.Update();
        UpdateBallPos();
        UpdateFreeBallMoveIcon();
    }
    /// <summary>
    /// Runs after Update, so the cue, aim ball and shadows use this frame's ball positions.
    /// </summary>
    public void LateUpdate()
    {
        if (GameState.Instance().M_PlayState != PlayState.PLAY)
        {
            return;
        }
        UpdateCue_AuoidInterrect();
        aimBallCtr.UpdatePot();
        aimBallCtr.UpdateBallColor(m_PoolTable.IsValidAimBall());
        UpdateShadow();
        DebugDraw();
    }
    /// <summary>
    /// Shadows take each ball's bottom point in ballsNode's local space.
    /// </summary>
    void UpdateShadow()
    {
        for (int i = 0; i < m_BallCtr.Length; i++)
        {
            m_BallShadow[i].transform.localPosition = m_BallCtr[i].BottomPot;
        }
    }
    /// <summary>
    /// Only 8-ball (type 0) and 9-ball (type 1) light balls; other types show no lights.
    /// </summary>
    void ShowBallLight()
    {
        switch (PData.poolType)
        {
            case 0:
                ShowBallLight_8Ball();
                break;
            case 1:
                ShowBallLight_9Ball();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Once camps are settled, lights the current player's remaining group. tt is true when the
    /// current player owns balls 1 to 7: campstate 2 on the local player's turn, or campstate 3 on
    /// the opponent's. When all 7 of the group are gone, the count reaches 7 on the last pass and
    /// the 8 ball is lit if it is still on the table.
    /// </summary>
    void ShowBallLight_8Ball()
    {
        if (!IsCampConfirmed())
        {
            return;
        }
        bool timc = IsCampConfirmed_Player1Color();
        // Example: campstate 3 on the opponent's turn gives timc false and IsSelfTurn false, so tt
        // is true and balls 1 to 7 are lit.
        bool tt = (timc && IsSelfTurn) || (!timc && !IsSelfTurn);
        int i = 0;
        int ballCountPerCamp = 0;
        bool available = false;
        //常规球
        for (int j = 0; j < 7; j++)
        {
            i = tt ? j + 1 : j + 9;
            available = m_PoolTable.balls[i].isAvailable;
            if (available)
            {
                m_BallLight[i].transform.localPosition = m_BallCtr[i].BottomPot;
                m_BallLight[i].GetComponent<BallLightCtr>().Show();
            }
            if (!available)
            {
                ballCountPerCamp++;
            }
            if (ballCountPerCamp == 7)
            {
                i = 8;
                available = m_PoolTable.balls[i].isAvailable;
                if (available)
                {
                    m_BallLight[i].transform.localPosition = m_BallCtr[i].BottomPot;
                    m_BallLight[i].GetComponent<BallLightCtr>().Show();
                }
            }
        }
    }
    /// <summary>
    /// 9-ball lights only the lowest-numbered ball left: with 1 and 2 pocketed, ball 3 is lit and
    /// the loop stops.
    /// </summary>
    void ShowBallLight_9Ball()
    {
        for (int i = 1; i < 10; i++)
        {
            if (m_PoolTable.balls[i].isAvailable)
            {
                m_BallLight[i].transform.localPosition = m_BallCtr[i].BottomPot;
                m_BallLight[i].GetComponent<BallLightCtr>().Show();
                break;
            }
        }
    }
    /// <summary>
    /// Starts at 1 because the cue ball never gets a light.
    /// </summary>
    void HideBallLight()
    {
        for (int i = 1; i < m_BallCtr.Length; i++)
        {
            m_BallLight[i].GetComponent<BallLightCtr>().Hide();
        }
    }
    /// <summary>
    /// Set while logging back in after a resume or reconnect, and cleared when a round or replay
    /// starts.
    /// </summary>
    bool m_IsPauseSimulator = false;
    /// <summary>
    /// Advances the physics by this frame's time. It is called only from the running and replay
    /// states, so balls move only in those states.
    /// </summary>
    void SimulatorPyhsic()
    {
        if (!m_IsPauseSimulator)
        {
            m_PoolTable.tick(Time.deltaTime);
        }
    }
    /// <summary>
    /// Visuals follow the simulation every PLAY frame, even while the simulator is paused, and the
    /// move box follows the cue ball.
    /// </summary>
    void UpdateBallPos()
    {
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            m_BallCtr[i].UpdatePotAndRotation();
        }
        ballMoveBox.transform.position = m_BallCtr[0].BottomPotWorld;
    }
    /// <summary>
    /// At the end of a round the cue is hidden and the aim ghost is placed once more.
    /// </summary>
    public void Round_EndState_Enter()
    {
        HideCue();
        UpdateAimTarget();
    }
    /// <summary>
    /// A shot starts: the placement and free-ball UI and the cue are hidden, the camera follows a
    /// virtual target, and the simulator is unpaused.
    /// </summary>
    public void Round_RunningState_Enter()
    {
        HideAllOnStartRunning();
        SetCameraFollowTarget_VirtualTarget();
        m_IsPauseSimulator = false;
    }
    /// <summary>
    /// Each running frame advances physics and eases the camera target toward the moving balls.
    /// </summary>
    public void Round_RunningState_Execute()
    {
        SimulatorPyhsic();
        UpdateCameraFollowTarget_VirtualTarget();
    }
    /// <summary>
    /// Sets up a new round. It shows the balls on the table and the cue, follows the cue ball with
    /// the camera, places the aim ghost, shows the free-ball or break UI, resets spin and UI
    /// controls, and sets the current player and round time. It then handles pocket picking, starts
    /// the AI if it is the AI's turn, and shows the push-out option, ball lights, cue icon, UI
    /// graying and tips.
    /// </summary>
    public void Round_WaittingState_Enter()
    {
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            if (m_PoolTable.balls[i].IsVisible())
            {
                m_BallCtr[i].Show();
            }
        }
        ShowCue();
        playSceneCtr.camera3D.GetComponent<CameraSmoothFollow>().isFollow = true;
        SetCamereFollowTarget_CueBall();
        UpdateAimTarget();
        ShowFreeBall();
        // Spin returns to 0 each round; the fields start at 1 but are always reset here.
        spx = 0;
        spy = 0;
        UIMgr2D.Instance().playPanelCtr.spinCtr._Reset();
        UIMgr2D.Instance().playPanelCtr.forceCtr._Reset();
        UIMgr2D.Instance().playPanelCtr.SetMoveBallVisible(false);
        GameData.Instance().poolData.curPlayId = m_PoolTable.getRoundState().currentPlayer;
        SetCurPlayData();
        UpdateBallSlot();
        // Rotating the target toward the camera direction is allowed only when the local player
        // can act this round.
        playSceneCtr.CameraSF.isRotateTargetToCameraDir = CanResponsePlayUIEvent();
        ShowRoundStartTip();
        m_IsPauseSimulator = false;
        ResetSmoothData();
        // On the other side's turn in a net game, the current aim angle is sent with a MOVE
        // message.
        if (!IsSelfTurn && IsNet)
        {
            NetMgr.Instance().Pvp((int) PT.MOVE, m_PoolTable.roundstate.state, spx, spy, 1, ComputeAngle(), m_PoolTable.balls);
        }
        HandleTargetPocketPick();
        // The AI is reset every round and put into its thinking state only on its own turn against
        // a local AI.
        m_PoolAI.Reset();
        if (PData.isOpponentAI)
        {
            if (!IsSelfTurn)
            {
                m_PoolAI.m_AIStateMgr.ChangeState(AIStateMgr.g_ThinkState);
                Debug.Log(" AI start........");
            }
        }
        CheckShowPushOut();
        ShowBallLight();
        UpdateCueIcon(IsSelfTurn);
        HandleUIGray();
        HandleHelpTipOnSelfRoundStart();
        ShowTipTurn();
        // Updated after ShowRoundStartTip and ShowTipTurn, which compare CurPlayId with the
        // previous player.
        m_LastPlayId = CurPlayId;
        playSceneCtr.PPanelCtr.leftTimeTipCtr.Hide();
        // Allows the 10-second warning in HandleRoundTime to show once in this round.
        tipTimed = false;
    }
    /// <summary>
    /// Runs only when help tips are set to show at round start. The tip shows on the local player's
    /// turn outside the tutorial, when there is no free ball and no scripted opening is playing.
    /// </summary>
    void HandleHelpTipOnSelfRoundStart()
    {
        if (!HelpInfoGroupCtr.ShowInRoundStart())
        {
            return;
        }
        Debug.LogError(" is free ball =" + IsFreeBall());
        bool isValid = IsSelfTurn && PData.poolType != 100 && !IsFreeBall() && !playSecneAnimationing; //不是自由球，是自己的轮次，能够响应界面交互
        if (isValid)
        {
            UIMgr2D.Instance().playPanelCtr.ShowHelpTip();
        }
        else
        {
            UIMgr2D.Instance().playPanelCtr.HideHelpTip();
        }
    }
    /// <summary>
    /// Shows the help tip only when it is not set to show at round start; this version runs when
    /// the turn is exchanged.
    /// </summary>
    void HandleHelpTipOnSelfExchangeTurn()
    {
        if (HelpInfoGroupCtr.ShowInRoundStart())
        {
            return;
        }
        bool isValid = IsSelfTurn && PData.poolType != 100 && !playSecneAnimationing;
        if (isValid)
        {
            UIMgr2D.Instance().playPanelCtr.ShowHelpTip();
        }
        else
        {
            UIMgr2D.Instance().playPanelCtr.HideHelpTip();
        }
    }
    /// <summary>
    /// The UI is grayed when a remote player or the AI is to play; a local two-player game is never
    /// grayed.
    /// </summary>
    void HandleUIGray()
    {
        bool isGray = (PData.isNetVs && !IsSelfTurn) || (!PData.isNetVs && PData.isOpponentAI && !IsSelfTurn);
        UIMgr2D.Instance().playPanelCtr.SetGray(isGray);
    }
    /// <summary>
    /// Switching the view is blocked only on the AI's turn.
    /// </summary>
    public bool CanLocalSwitchView()
    {
        return (!PData.isOpponentAI) || IsSelfTurn;
    }
    /// <summary>
    /// Skipped in the tutorial. While breaking (campstate 0) tip id 1 is shown every round;
    /// afterwards tip id 100 is shown only when the player changes.
    /// </summary>
    void ShowRoundStartTip()
    {
        if (PData.poolType == 100)
        {
            return;
        }
        bool isBreaking = ((VSRule.GameRoundState) m_PoolTable.getRoundState()).campstate == 0;
        if (isBreaking)
        {
            ((VSRule) m_PoolRule).OnTip(1, CurPlayId);
        }
        else
        {
            if (CurPlayId != m_LastPlayId)
            {
                ((VSRule) m_PoolRule).OnTip(100, CurPlayId);
            }
        }
    }
    /// <summary>
    /// The turn banner shows only in net or AI games, and only when the player differs from the
    /// last round. The first round, with m_LastPlayId at -1, always shows it.
    /// </summary>
    void ShowTipTurn()
    {
        if (CurPlayId != m_LastPlayId)
        {
            if (PData.isNetVs || PData.isOpponentAI)
            {
                string tip = IsSelfTurn ? "Your turn" : "Opponent's turn";
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, tip, Color.white);
            }
        }
    }
    /// <summary>
    /// Shows "Your turn" only when control passes to the local player from someone else in a net or
    /// AI game.
    /// </summary>
    void ShowTipSelfTurn()
    {
        if (!IsSelfTurn)
        {
            return;
        }
        if (PData.isNetVs || PData.isOpponentAI)
        {
            if (CurPlayId == 0 && m_LastPlayId != 0)
            {
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, "Your turn", Color.white);
            }
        }
    }
    void ShowTipOppoTurn()
    {
    }
    /// <summary>
    /// Counts the round time down by frame time. At zero or below, the rule's time-over handler
    /// runs on every frame the waiting state stays active. The warning shows when the truncated
    /// time is 10 or less: 10.9 gives 10 and triggers it once per round. The tutorial counts down
    /// but shows no warning.
    /// </summary>
    void HandleRoundTime()
    {
        GameData.Instance().runningData.roundTime -= Time.deltaTime;
        if (GameData.Instance().runningData.roundTime <= 0)
        {
            m_PoolRule.onTimeOver(m_PoolTable.getRoundState(), m_PoolTable.balls);
        }
        playSceneCtr.PPanelCtr.roleGroupCtr.UpdateUI();
        if (IsTutorial)
        {
            return;
        }
        int leftTime = (int) GameData.Instance().runningData.roundTime;
        if (leftTime <= 10 && !tipTimed)
        {
            playSceneCtr.PPanelCtr.leftTimeTipCtr.Show(leftTime, IsSelfTurn);
            tipTimed = true;
        }
    }
    bool tipTimed = false;
    /// <summary>
    /// Each waiting frame: smooth any remote aim or free-ball motion, place the aim ghost, count
    /// the clock, and run the AI on its turn.
    /// </summary>
    public void Round_WaittingState_Execute()
    {
        Update_Smooth();
        UpdateAimTarget();
        HandleRoundTime();
        if (PData.isOpponentAI)
        {
            if (!IsSelfTurn)
            {
                m_PoolAI.Update();
            }
        }
    }
    /// <summary>
    /// On leaving the waiting state, ball lights and the time warning are hidden.
    /// </summary>
    public void Round_WaittingState_Eixt()
    {
        HideBallLight();
        playSceneCtr.PPanelCtr.leftTimeTipCtr.Hide();
    }
    /// <summary>
    /// Enters a replay: it restores the recorded layout, reruns the recorded shot, refreshes the
    /// ball slots, hides placement UI and the cue, and starts the simulator, as a normal shot
    /// would.
    /// </summary>
    public void ReplayShootState_Enter()
    {
        m_PoolTable.getRoundState().state = 1;
        SetToRecordShootState();
        ReplayShoot();
        UpdateBallSlot();
        HideAllOnStartRunning();
        SetCameraFollowTarget_VirtualTarget();
        m_IsPauseSimulator = false;
    }
    public void ReplayShootState_Execute()
    {
        SimulatorPyhsic();
        UpdateCameraFollowTarget_VirtualTarget();
    }
    /// <summary>
    /// Clears the valid flag before asking the server, so SyncSuccess, set as the callback, only
    /// acts on the new answer.
    /// </summary>
    public void SnyncDataState_Enter()
    {
        GameData.Instance().netData.resume_SyncData.isValid = false;
        NetMgr.Instance().Sync(null, -1, -1, -1);
        g_ResumeSyncState.Callback_SyncSuccess = SyncSuccess;
    }
    /// <summary>
    /// 开球
    /// </summary>
    private void Openning()
    {
        // The breaker becomes the current player, then the state machine is set up again and
        // enters the waiting state.
        m_PoolTable.getRoundState().currentPlayer = m_LastBreakingPlayId;
        ShowCue();
        Reset_StateMachine();
        UpdateBallSlot();
    }
    /// <summary>
    /// 开球的提示信息
    /// </summary>
    private void OpenningTip()
    {
        // GetCurPlayerDspName returning "You" switches the text to the second-person form.
        int curPlayerId = m_PoolTable.getRoundState().currentPlayer;
        string name = GameData.Instance().poolData.GetCurPlayerDspName(curPlayerId);
        Debug.Log(" name=" + name);
        string str = "XXX's breaking".Replace("XXX", name);
        if (name == "You")
        {
            str = "You are breaking";
        }
        playSceneCtr.PPanelCtr.playTip.AddTip(string.Empty, str);
    }
    /// <summary>
    /// Stores the current player and gives them a full round time.
    /// </summary>
    void SetCurPlayData()
    {
        int cur = m_PoolTable.getRoundState().currentPlayer;
        GameData.Instance().runningData.curPlayId = cur;
        GameData.Instance().runningData.roundTime = GetRoundLeftTime();
    }
    /// <summary>
    /// Net games use Var.ROUNDTIME and others Var.STANDARD_ROUNDTIME. The choice is also written to
    /// Var.FINAL_ROUNDTIME.
    /// </summary>
    float GetRoundLeftTime()
    {
        if (PData.isNetVs)
        {
            Var.FINAL_ROUNDTIME = Var.ROUNDTIME;
        }
        else
        {
            Var.FINAL_ROUNDTIME = Var.STANDARD_ROUNDTIME;
        }
        return Var.FINAL_ROUNDTIME;
    }
    /// <summary>
    /// Direction from the cue to the cue ball, normalized. The vertical part is kept here and
    /// removed only where the cue is placed or a shot is taken.
    /// </summary>
    private void ComputeCueDir()
    {
        cueDir = CueBallCtr.transform.position - cueCtr.transform.position;
        cueDir.Normalize();
    }
    float aimAngle = 0;
    /// <summary>
    /// Angle around the up axis from +Z to cueDir, cached in aimAngle. Elsewhere the inverse is
    /// rebuilt with Quaternion.Euler(0, aimAngle, 0) * Vector3.forward.
    /// </summary>
    float ComputeAngle()
    {
        Vector3 f = new Vector3(0, 0, 1);
        aimAngle = MathUtil.AngleAroundAxis(f, cueDir, Vector3.up);
        return aimAngle;
    }
    public float GetAimAngle()
    {
        return aimAngle;
    }
    /// <summary>
    /// Campstate 0 is the breaking state, when the break-off area is shown.
    /// </summary>
    bool IsShowBreakOffArea()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        return rs.campstate == 0;
    }
    public bool IsFreeBall()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        return rs.isFreeBall;
    }
    /// <summary>
    /// The AI treats the break as a free placement too.
    /// </summary>
    public bool IsAIFreeBall()
    {
        return IsFreeBall() || IsShowBreakOffArea();
    }
    /// <summary>
    /// While breaking, it shows the break area and move box and hides the cue on every round but
    /// the first since _Reset. With a free ball, it shows the move box and always hides the cue. In
    /// both cases the hand hint is updated.
    /// </summary>
    void ShowFreeBall()
    {
        if (IsShowBreakOffArea())
        {
            breakOffArea.SetActiveRecursively(true);
            ballMoveBox.SetActiveRecursively(true);
            if (isNeedHideCue)
            {
                HideCue();
            }
            isNeedHideCue = true;
            ShowFreeBallHandVisible();
        }
        else
        {
            if (IsFreeBall())
            {
                ballMoveBox.SetActiveRecursively(true);
                HideCue();
                ShowFreeBallHandVisible();
            }
        }
    }
    bool IsVs()
    {
        return PData.isNetVs || PData.isOpponentAI;
    }
    /// <summary>
    /// The hand hint shows for the local player on their own turn in net or AI games, and always in
    /// a local two-player game.
    /// </summary>
    void ShowFreeBallHandVisible()
    {
        bool isVisible = false;
        if (IsVs() && IsSelfTurn)
        {
            isVisible = true;
        }
        else
        {
            if (!PData.isNetVs && !PData.isOpponentAI)
            {
                isVisible = true;
            }
        }
        UIMgr2D.Instance().playPanelCtr.SetFreeBallHandVisible(isVisible, Vector3.zero);
    }
    /// <summary>
    /// A shot starts, so all placement UI and the cue are hidden.
    /// </summary>
    void HideAllOnStartRunning()
    {
        breakOffArea.SetActiveRecursively(false);
        ballMoveBox.SetActiveRecursively(false);
        UIMgr2D.Instance().playPanelCtr.SetFreeBallHandVisible(false, Vector3.zero);
        HideCue();
    }
    /// <summary>
    /// spy is stored negated, and Pvp_AdjustSpin negates it again: a UI value of 0.3 is stored as
    /// -0.3 and sent as 0.3.
    /// </summary>
    public void AdjustSpin(float spx, float spy)
    {
        this.spx = spx;
        this.spy = -spy;
        if (PData.isNetVs)
        {
            m_PvpEventMgr.adjustSpin.Start();
        }
    }
    /// <summary>
    /// Sends the values passed in, not the stored ones, when the spin control closes.
    /// </summary>
    public void CloseAdjustSpin(float spx, float spy)
    {
        if (PData.isNetVs)
        {
            m_PvpEventMgr.adjustSpin.Exit();
            NetMgr.Instance().Pvp((int) PT.CLOSE_SPIN, -1, spx, spy, -1, -1, null);
        }
    }
    /// <summary>
    /// Scripted break at strength 2000 with no spin, along the current cue direction flattened to
    /// the table.
    /// </summary>
    public void PlayAnimationShoot()
    {
        HideCue();
        cueDir.y = 0;
        cueDir.Normalize();
        ComputeAngle();
        float strength = 2000;
        float spx = 0;
        float spy = 0;
        m_PoolTable.click(strength, spx, spy, aimAngle);
    }
    int validShootCount = 0;
    /// <summary>
    /// Takes a shot from cueDir with the player's cue. A cue without enough durability falls back
    /// to cue id 0, and strength and spin are scaled through that cue. In net games the shot is
    /// sent with a new shootId, either by the local player or for a local AI opponent, and recorded
    /// for replay. Then the state becomes running, and the camera pitch eases to 50 over 4 seconds.
    /// </summary>
    public void Shoot(float strength)
    {
        HideCue();
        // The vertical part is removed so the aim angle is measured in the table plane.
        cueDir.y = 0;
        cueDir.Normalize();
        ComputeAngle();
        int cueId = PData.selfData.cue_id;
        if (!PData.IsCueDurabilityEnough(cueId))
        {
            cueId = 0;
        }
        float s = PData.GetCueStrength(cueId, strength);
        float spxx = PData.GetCueSpin(cueId, spx);
        float spyy = PData.GetCueSpin(cueId, spy);
        m_PoolTable.click(s, spxx, spyy, aimAngle);
        if (IsNet)
        {
            if (IsSelfTurn)
            {
                PData.UseDurability(cueId);
                ShootData spd = GameData.Instance().poolData.selfShootData;
                // Pre-increment: from 3, this shot is sent as 4. Server syncs later overwrite this
                // counter.
                int shootId = ++spd.shootId;
                DebuggerUtil.Log("self shoot id=" + shootId);
                NetMgr.Instance().Shoot(m_PoolTable.roundstate.state, spxx, spyy, s, aimAngle, m_PoolTable.balls, shootId, -1, false);
                RecordLastShootData(s, spxx, spyy, aimAngle);
            }
            else
            {
                if (PData.isOpponentAI)
                {
                    ShootData spd = GameData.Instance().poolData.oppoShootData;
                    int shootId = ++spd.shootId;
                    DebuggerUtil.Log(" ai shoot id=" + shootId);
                    NetMgr.Instance().Shoot(m_PoolTable.roundstate.state, spxx, spyy, s, aimAngle, m_PoolTable.balls, shootId, -1, true);
                    RecordLastShootData(s, spxx, spyy, aimAngle);
                }
            }
        }
        ChangeState(g_Round_RunningState);
        DOTween.To(() =>
        {
            return CSf.IdealPitch;
        }, x =>
        {
            CSf.IdealPitch = x;
        }, 50, 4f).SetEase(Ease.InSine);
        // Read and then zeroed by OnContinueTurn and SwitchPlayer for an achievement check.
        validShootCount = 1;
        UIMgr2D.Instance().playPanelCtr.HideHelpTip();
    }
    bool CanFineAdjustCueDir()
    {
        if (!CueVisible)
        {
            return false;
        }
        if (!CanResponsePlayUIEvent())
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns whether the adjustment was applied; it is refused when the cue is hidden or the
    /// player cannot act.
    /// </summary>
    public bool FineAdjustCueDir(Vector2 delta)
    {
        if (!CanFineAdjustCueDir())
        {
            return false;
        }
        if (playSceneCtr.IsView2D())
        {
            FineAdjustCueDir_2D(delta);
        }
        else
        {
            FineAjustCueDir_3D(delta);
        }
        return true;
    }
    /// <summary>
    /// Turns the cue around the cue ball by delta.y * 0.7 degrees per second. With delta.y 10 at 60
    /// fps that is 7 / 60, about 0.12 degrees a frame. The next Update rebuilds cueDir from the new
    /// cue position.
    /// </summary>
    public void FineAdjustCueDir_2D(Vector2 delta)
    {
        float delatAngle = delta.y * 0.7f;
        cueCtr.transform.RotateAround(CueBallCtr.transform.position, Vector3.up, delatAngle * Time.deltaTime);
        if (IsNet)
        {
            m_PvpEventMgr.fineAdjustAngle.Start();
        }
    }
    /// <summary>
    /// In 3D the camera yaw is turned instead, and the cue follows the camera.
    /// </summary>
    public void FineAjustCueDir_3D(Vector3 delta)
    {
        playSceneCtr.CameraSF.RotateCamareY(delta.y);
        if (IsNet)
        {
            m_PvpEventMgr.fineAdjustAngle3D.Start();
        }
    }
    /// <summary>
    /// A tap in 2D aims the cue from the cue ball's screen position toward the tap. Screen
    /// direction (x, y) maps to world (-y, 0, x): a tap straight to the right, (1, 0), gives cueDir
    /// (0, 0, 1).
    /// </summary>
    public void QuickAjustCueDir(Vector2 screenPot)
    {
        if (!CueVisible)
        {
            return;
        }
        if (playSceneCtr.IsView2D())
        {
            Camera bc = Camera.mainCamera;
            Vector3 screenBall = bc.WorldToScreenPoint(CueBallCtr.transform.position);
            screenBall.z = 0;
            Vector3 v2 = new Vector3(screenPot.x, screenPot.y, 0) - screenBall;
            v2.Normalize();
            Vector3 newCueDir = new Vector3(-v2.y, 0, v2.x);
            cueDir = newCueDir;
            SetCuePosition();
            SetCueRotation();
            if (IsNet)
            {
                NetMgr.Instance().Pvp((int) PT.MOVE, m_PoolTable.roundstate.state, spx, spy, 1, ComputeAngle(), m_PoolTable.balls);
            }
        }
    }
    public void AdjustCueDir(Vector2 delta)
    {
        if (playSceneCtr.IsView2D())
        {
            AdjustCueDir_2D(delta);
        }
        else
        {
            AdjustCueDir_3D(delta);
        }
    }
    /// <summary>
    /// Turns the cue by the screen angle between the old and new touch vectors, measured from the
    /// cue ball's screen point. touchPot then moves to the new point, so each drag step turns only
    /// by its own part.
    /// </summary>
    private void AdjustCueDir_2D(Vector2 delta)
    {
        Vector2 v1 = touchPot + delta;
        //得到屏幕坐标.
        Vector3 screenBall = playSceneCtr.CurrentCamera.WorldToScreenPoint(CueBallCtr.transform.position);
        screenBall.z = 0;
        Vector3 v0 = new Vector3(touchPot.x, touchPot.y, 0) - screenBall;
        Vector3 v2 = new Vector3(v1.x, v1.y, 0) - screenBall;
        float deltaAngle = MathUtil.AngleAroundAxis(v2, v0, Vector3.forward);
        cueCtr.transform.RotateAround(CueBallCtr.transform.position, Vector3.up, deltaAngle);
        touchPot = v1;
        if (IsNet)
        {
            m_PvpEventMgr.fineAdjustAngle.Exit();
            m_PvpEventMgr.adjustAngle.Start();
        }
    }
    /// <summary>
    /// In 3D, dragging orbits the camera, and position smoothing is switched off until touch-up
    /// switches it back on.
    /// </summary>
    private void AdjustCueDir_3D(Vector2 delta)
    {
        CSf.isOnDrageScreen = true;
        CSf.OnDrag(delta);
        CSf.smoothPosition = false;
        if (IsNet)
        {
            m_PvpEventMgr.fineAdjustAngle3D.Exit();
            m_PvpEventMgr.adjustAngle3D.Start();
        }
    }
    public bool CanPullCue()
    {
        if (!CanResponsePlayUIEvent())
        {
            return false;
        }
        if (!CueVisible)
        {
            return false;
        }
        return true;
    }
    float m_ShootStrength = 0;
    /// <summary>
    /// Places the cue behind the cue ball by half the cue length plus 5 plus strength times
    /// cuePullMaxDistance. Strength 0.5 gives 72.5 + 5 + 10 = 87.5 units. In net games, a pending
    /// angle event is flushed at once before the strength event starts, so the angle is sent first.
    /// </summary>
    public bool PullCue(float strength)
    {
        if (!CanPullCue())
        {
            return false;
        }
        m_ShootStrength = strength;
        playSceneCtr.CameraSF.EndFling();
        Vector3 pos = CueBallCtr.transform.position - (cueLength * 0.5f + 5 + strength * cuePullMaxDistance) * cueDir;
        cueCtr.transform.position = pos;
        if (IsNet)
        {
            if (!playSceneCtr.IsView2D())
            {
                m_PvpEventMgr.adjustAngle3D.Immediately();
            }
            else
            {
                m_PvpEventMgr.adjustAngle.Immediately();
            }
            m_PvpEventMgr.adjustStrength.Start();
        }
        return true;
    }
    /// <summary>
    /// Re-places the cue for the new view, since 2D lifts it 5 units.
    /// </summary>
    public void ChangeView()
    {
        _ResetCue();
    }
    /// <summary>
    /// Centers the cue half its length plus 5 units behind the ball: 72.5 + 5 = 77.5 with the
    /// default 145. In 2D it is raised 5 units. Rotation is cleared here and set by SetCueRotation.
    /// </summary>
    void SetCuePosition()
    {
        Vector3 pos = CueBallCtr.ActualPot - (cueLength * 0.5f + 5) * cueDir;
        if (playSceneCtr.IsView2D())
        {
            pos.y += 5;
        }
        cueCtr.transform.position = pos;
        cueCtr.transform.rotation = Quaternion.identity;
    }
    void SetCueRotation()
    {
        // The argument order is reversed from ComputeAngle, and the result is then negated for the
        // Euler yaw.
        float angle = MathUtil.AngleAroundAxis(cueDir, Vector3.forward, Vector3.up);
        cueCtr.transform.localRotation = Quaternion.Euler(new Vector3(0, -angle, 0));
    }
    /// <summary>
    /// Read from the cue GameObject's active flag, so hiding the cue also blocks pulling and fine
    /// aiming.
    /// </summary>
    public bool CueVisible
    {
        get
        {
            return cueCtr.gameObject.active;
        }
    }
    /// <summary>
    /// Places the cue again along the flattened cueDir.
    /// </summary>
    void _ResetCue()
    {
        cueDir.y = 0;
        cueDir.Normalize();
        SetCuePosition();
        SetCueRotation();
    }
    /// <summary>
    /// 根据击球数据变换球杆
    /// </summary>
    public void ChangeCue()
    {
        cueCtr.SetVisible(true, IsSelfTurn, PData.selfData.cue_id, PData.opponentData.cue_id);
        UpdateCueIcon(true);
    }
    void UpdateCueIcon(bool isSlef)
    {
        UIMgr2D.Instance().playPanelCtr.forceCtr.UpdateUI_CueIcon(isSlef);
    }
    /// <summary>
    /// Does nothing outside play. Otherwise it shows the cue and aim ghost along cueDir flattened
    /// to the table.
    /// </summary>
    public void ShowCue()
    {
        if (!GameMgr.Instance().IsInPlay())
        {
            return;
        }
        cueDir.y = 0;
        cueDir.Normalize();
        cueCtr.SetVisible(true, IsSelfTurn, PData.selfData.cue_id, PData.opponentData.cue_id);
        SetCuePosition();
        SetCueRotation();
        aimBall.SetVisible(true);
    }
    /// <summary>
    /// Same as ShowCue without the in-play check.
    /// </summary>
    void ShowCueInTutorial()
    {
        cueDir.y = 0;
        cueDir.Normalize();
        cueCtr.SetVisible(true, IsSelfTurn, PData.selfData.cue_id, PData.opponentData.cue_id);
        SetCuePosition();
        SetCueRotation();
        aimBall.SetVisible(true);
    }
    /// <summary>
    /// Hiding the cue also stops the camera's smooth follow; the waiting state turns it back on.
    /// </summary>
    void HideCue()
    {
        cueCtr.SetVisible(false, IsSelfTurn, PData.selfData.cue_id, PData.opponentData.cue_id);
        playSceneCtr.camera3D.GetComponent<CameraSmoothFollow>().isFollow = false;
        aimBall.SetVisible(false);
    }
    /// <summary>
    /// 避免球杆穿模
    /// </summary>
    public void UpdateCue_AuoidInterrect()
    {
        if (playSceneCtr.IsView2D())
        {
            return;
        }
        if (isSelectedCueBall)
        {
            return;
        }
        Vector3 axis = Vector3.Cross(cueDir, Vector3.up);
        float thetaOld = MathUtil.AngleAroundAxis(cueDir, Vector3.up, axis);
        Vector3 pot = CueBallCtr.transform.position;
        RaycastHit hit;
        bool hitSomebody = IsRayCastHit(pot, -cueDir, cueLength + 5, out hit);
        if (hitSomebody)
        {
            cueCtr.transform.RotateAround(pot, axis, -1);
        }
        else
        {
            Vector3 dir = Quaternion.AngleAxis(1, axis) * cueDir;
            hitSomebody = IsRayCastHit(pot, -dir, cueLength + 5, out hit);
            if (!hitSomebody)
            {
                if (thetaOld > 90)
                {
                    cueCtr.transform.RotateAround(pot, axis, 1);
                }
            }
        }
    }
    /// <summary>
    /// With useCapusleRay, a capsule of radius 1 spanning 0.25 above and below the point is cast;
    /// otherwise a thin ray is cast.
    /// </summary>
    bool IsRayCastHit(Vector3 pot, Vector3 dir, float length, out RaycastHit hit)
    {
        if (useCapusleRay)
        {
            return Physics.CapsuleCast(pot - Vector3.down * 0.25f, pot + Vector3.down * 0.25f, 1, dir, out hit, length);
        }
        else
        {
            return Physics.Raycast(pot, dir, out hit, length);
        }
    }
    void ResetCue()
    {
        // Points the cue at +Z, the angle-zero direction of ComputeAngle.
        cueDir.Set(0, 0, 1);
    }
    /// <summary>
    /// Recomputed on every UpdateAimTarget call.
    /// </summary>
    bool show_aim_out_line = true;
    /// <summary>
    /// Ends picking and stores the pocket for whoever is playing, in PoolData and in the round
    /// state's call-pocket id. Only the local player's pick is sent to the server.
    /// </summary>
    public void PickTargetPocket(int id)
    {
        isTargetPocketPicking = false;
        if (IsSelfTurn)
        {
            PData.selfTargetPocketId = id;
            ((VSRule.GameRoundState) m_PoolTable.getRoundState()).callPocket_HoleId = id;
            pocketPickCtr.MarkPick(id);
            if (IsNet)
            {
                NetMgr.Instance().Pvp((int) PT.PICK_POCKET_END, id);
            }
        }
        else
        {
            PData.oppoTargetPocketId = id;
            ((VSRule.GameRoundState) m_PoolTable.getRoundState()).callPocket_HoleId = id;
            pocketPickCtr.MarkPick(id);
        }
    }
    bool isTargetPocketPicking = false;
    bool selectPocketOnce = false;
    public bool IsTargetPocketPicking
    {
        get
        {
            return isTargetPocketPicking;
        }
    }
    /// <summary>
    /// With selectPocketOnce false, both ids are cleared to -1 first, so IsShowTargetPocketMarkUI
    /// returns false and only the pick-or-hide branch can run. With it true, a pocket already
    /// chosen is shown again and set in the round state.
    /// </summary>
    void HandleTargetPocketPick()
    {
        if (!selectPocketOnce)
        {
            PData.selfTargetPocketId = -1;
            PData.oppoTargetPocketId = -1;
        }
        if (IsShowTargetPocketMarkUI())
        {
            isTargetPocketPicking = false;
            int pocketId = IsSelfTurn ? PData.selfTargetPocketId : PData.oppoTargetPocketId;
            ((VSRule.GameRoundState) m_PoolTable.getRoundState()).callPocket_HoleId = pocketId;
            pocketPickCtr.MarkPick(pocketId);
            Debug.Log("______________ pocket pick id=" + pocketId);
        }
        else
        {
            if (IsShowTargetPocketPickUI())
            {
                isTargetPocketPicking = true;
                pocketPickCtr.ShowAll();
            }
            else
            {
                isTargetPocketPicking = false;
                pocketPickCtr.Hide();
            }
        }
    }
    /// <summary>
    /// The pick UI appears only when the rule requires calling a pocket, the current player has not
    /// picked, and exactly one ball is left for them. It also adds the prompt tip as a side effect.
    /// </summary>
    bool IsShowTargetPocketPickUI()
    {
        bool isCallPocketBall = ((VSRule) m_PoolRule).IsCallPocketBall(m_PoolTable.getRoundState());
        if (!isCallPocketBall)
        {
            return false;
        }
        // Fills selfLeftBalls and oppoLeftBalls for the current pool type before their counts are
        // read.
        UpdateLeftBalls();
        Debug.LogError("check show target pick ui: slefPocketId=" + PData.selfTargetPocketId + " oppoPocketId=" + PData.oppoTargetPocketId);
        if (IsSelfTurn)
        {
            if (PData.selfTargetPocketId == -1 && selfLeftBalls.Count == 1)
            {
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip("", "Select target pocket");
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (PData.oppoTargetPocketId == -1 && oppoLeftBalls.Count == 1)
            {
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip("", "Select target pocket");
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// True when the current player already has a pocket id other than -1.
    /// </summary>
    bool IsShowTargetPocketMarkUI()
    {
        Debug.Log(" selft target pocket id=" + PData.selfTargetPocketId + " oppo tpid=" + PData.oppoTargetPocketId);
        return IsSelfTurn ? (!(PData.selfTargetPocketId == -1)) : (!(PData.oppoTargetPocketId == -1));
    }
    /// <summary>
    /// True on the opponent's turn once its pocket id is set.
    /// </summary>
    public bool IsAITargetPocketPicked()
    {
        return !IsSelfTurn && !(PData.oppoTargetPocketId == -1);
    }
    public int GetAITargetPocketId()
    {
        return PData.oppoTargetPocketId;
    }
    List<int> selfLeftBalls = new List<int>();
    List<int> oppoLeftBalls = new List<int>();
    void UpdateLeftBalls()
    {
        selfLeftBalls.Clear();
        oppoLeftBalls.Clear();
        switch (PData.poolType)
        {
            case 0:
                UpdateLeftBalls_8Ball();
                break;
            case 1:
                UpdateLeftBalls_9Ball();
                break;
            default:
                break;
        }
        Debug.LogError(" pooltype=" + PData.poolType + " slefleftBallsCoun=" + selfLeftBalls.Count + " oppoLeftBallsCount=" + oppoLeftBalls.Count);
    }
    /// <summary>
    /// Before camps are settled (campstate 0 or 1), every non-cue ball counts for both sides
    /// whether or not it is on the table. With campstate 2 the local player has the available balls
    /// 1 to 8 and the opponent 8 to 15; campstate 3 swaps these. The 8 counts for both, so with
    /// campstate 2 and only the 8 left on the low side, selfLeftBalls is [8] and the pick UI can
    /// appear.
    /// </summary>
    void UpdateLeftBalls_8Ball()
    {
        int state = ((VSRule.GameRoundState) m_PoolTable.getRoundState()).campstate;
        PoolBall ball;
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            ball = m_PoolTable.balls[i];
            if (ball.id == 0)
            {
                continue;
            }
            if (state == 1 || state == 0)
            {
                selfLeftBalls.Add(ball.id);
                oppoLeftBalls.Add(ball.id);
            }
            else
            {
                if (state == 2)
                {
                    if ((ball.id <= 8) && ball.isAvailable)
                    {
                        selfLeftBalls.Add(ball.id);
                    }
                    if ((ball.id >= 8) && ball.isAvailable)
                    {
                        oppoLeftBalls.Add(ball.id);
                    }
                }
                else
                {
                    if (state == 3)
                    {
                        if ((ball.id <= 8) && ball.isAvailable)
                        {
                            oppoLeftBalls.Add(ball.id);
                        }
                        if ((ball.id >= 8) && ball.isAvailable)
                        {
                            selfLeftBalls.Add(ball.id);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// In 9-ball both sides share every available non-cue ball.
    /// </summary>
    void UpdateLeftBalls_9Ball()
    {
        PoolBall ball;
        for (int i = 1; i < m_PoolTable.balls.Length; i++)
        {
            ball = m_PoolTable.balls[i];
            if (ball.isAvailable)
            {
                selfLeftBalls.Add(ball.id);
                oppoLeftBalls.Add(ball.id);
            }
        }
    }
    public void UpdateBallSlot()
    {
        switch (PData.poolType)
        {
            case 0:
                UpdateBallslot_8Ball();
                break;
            case 1:
                UpdateBallSlot_9Ball();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Fills both slot rows with up to 7 available balls in rising order: slots 0 to 6 and 7 to 13
    /// hold the same balls. The row that lights up is 0 on the local player's turn and 7 otherwise.
    /// </summary>
    void UpdateBallSlot_9Ball()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        playSceneCtr.PPanelCtr.ballSlotMgr.ClearSlot();
        PoolBall pb;
        int availableBallId = 0;
        for (int ballId = 1; ballId < 10; ballId++)
        {
            pb = m_PoolTable.balls[ballId];
            bool isAvailable = pb.isAvailable;
            if (isAvailable && pb.IsVisible())
            {
                if (availableBallId < 7)
                {
                    playSceneCtr.PPanelCtr.FillBall(0 + availableBallId, ballId);
                    playSceneCtr.PPanelCtr.FillBall(7 + availableBallId, ballId);
                    availableBallId++;
                }
                else
                {
                    break;
                }
            }
        }
        playSceneCtr.PPanelCtr.ballSlotMgr.UpdateUI_LightColor(IsSelfTurn ? 0 : 7);
    }
    /// <summary>
    /// 8-ball slots stay empty until camps are settled.
    /// </summary>
    void UpdateBallslot_8Ball()
    {
        playSceneCtr.PPanelCtr.ballSlotMgr.ClearSlot();
        bool flag = IsCampConfirmed();
        if (flag)
        {
            UpdateBallSlot(IsCampConfirmed_Player1Color());
            playSceneCtr.PPanelCtr.UpdateUI_FillBallColor(CurPlayId);
        }
    }
    /// <summary>
    /// Camps are settled when campstate is 2 or 3.
    /// </summary>
    bool IsCampConfirmed()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        int campstate = rs.campstate;
        bool flag1 = campstate == 2;
        bool flag2 = campstate == 3;
        return flag1 || flag2;
    }
    /// <summary>
    /// Campstate 2 is the case where player 0 has balls 1 to 7; the confirm tips show it as solids.
    /// </summary>
    bool IsCampConfirmed_Player1Color()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        int campstate = rs.campstate;
        bool flag = campstate == 2;
        return flag;
    }
    /// <summary>
    /// Row 0 (slots 0 to 6) shows player 0's group and row 7 (slots 7 to 13) the other group; tt
    /// picks whether player 0 has 1 to 7 or 9 to 15. Available balls are packed from the start of
    /// the row. Once all 7 of a group are gone, the row's first slot shows the 8 if it is still
    /// available, or is cleared with -1.
    /// </summary>
    void UpdateBallSlot(bool tt)
    {
        Debug.Log(" update ball slot");
        int i = 0;
        int ballCountPerCamp = 0;
        bool available = false;
        int availableBallId = 0;
        //常规球
        for (int j = 0; j < 7; j++)
        {
            i = tt ? j + 1 : j + 9;
            available = m_PoolTable.balls[i].isAvailable;
            if (available)
            {
                playSceneCtr.PPanelCtr.FillBall(availableBallId, i);
                availableBallId++;
            }
            if (!available)
            {
                ballCountPerCamp++;
            }
            if (ballCountPerCamp == 7)
            {
                i = 8;
                available = m_PoolTable.balls[i].isAvailable;
                playSceneCtr.PPanelCtr.FillBall(0, available ? i : -1);
            }
        }
        ballCountPerCamp = 0;
        availableBallId = 0;
        //常规球
        for (int j = 0; j < 7; j++)
        {
            i = tt ? j + 9 : j + 1;
            available = m_PoolTable.balls[i].isAvailable;
            if (available)
            {
                playSceneCtr.PPanelCtr.FillBall(7 + availableBallId, i);
                availableBallId++;
            }
            if (!available)
            {
                ballCountPerCamp++;
            }
            if (ballCountPerCamp == 7)
            {
                i = 8;
                available = m_PoolTable.balls[i].isAvailable;
                playSceneCtr.PPanelCtr.FillBall(7, available ? i : -1);
            }
        }
    }
    /// <summary>
    /// Editor view: table blockers in red at ball height, holes as spheres of half their scaled
    /// width, the AI's quick-hole points in green (stored as x, y pairs), the cue ball, and the
    /// last free-ball drag point.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (m_PoolTable == null || m_PoolTable.blockers == null)
        {
            return;
        }
        Gizmos.color = Color.red;
        Vector3 pot = Vector3.zero;
        Vector3 pot2 = Vector3.zero;
        for (int i = 0; i < m_PoolTable.blockers.Length; i++)
        {
            pot = m_PoolTable.blockers[i].MapPot2Real_Start();
            pot2 = m_PoolTable.blockers[i].MapPot2Real_End();
            pot.y = ballsNode.transform.position.y;
            pot2.y = ballsNode.transform.position.y;
            Gizmos.DrawLine(pot, pot2);
        }
        for (int i = 0; i < m_PoolTable.holes.Length; i++)
        {
            pot = m_PoolTable.holes[i].MapPot2Real();
            pot.y = ballsNode.transform.position.y;
            float r = m_PoolTable.holes[i].width * REAL_SIMULATOR_SCALE * 0.5f;
            Gizmos.DrawSphere(pot, r);
        }
        Gizmos.color = Color.green;
        for (int i = 0; i < PoolAIBase.quickholesPosition.Length / 2; i++)
        {
            float tx = PoolAIBase.quickholesPosition[i * 2];
            float ty = PoolAIBase.quickholesPosition[i * 2 + 1];
            pot.Set(tx, ty, 0);
            pot2 = PoolEngineMiddleware.Engine2Real_Pot(pot);
            Gizmos.DrawSphere(pot2, 1);
        }
        Gizmos.DrawSphere(CueBallCtr.transform.position, PoolEngineMiddleware.REAL_BALL_RADUIS);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(testVec, PoolEngineMiddleware.REAL_BALL_RADUIS * 100);
    }
    /// <summary>
    /// Draws the last touch ray from CheckSelectedCueBall.
    /// </summary>
    void DebugDraw()
    {
        Debug.DrawRay(ray.origin, ray.direction * 1000);
    }
    /// <summary>
    /// Casts to VSRule, so the guide-line check assumes a VS rule.
    /// </summary>
    public bool IsHasGuidLine()
    {
        RoundState rs = m_PoolTable.getRoundState();
        return ((VSRule) m_PoolRule).IsHasGuidLine(rs);
    }
    /// <summary>
    /// Guide-line length depends on the cue of whoever is playing.
    /// </summary>
    public float GetLength()
    {
        int cueId = IsSelfTurn ? PData.selfData.cue_id : PData.opponentData.cue_id;
        return PData.GetCueAimLength(cueId);
    }
    /// <summary>
    /// The tutorial checks that the aim ray's first ball is ball 1.
    /// </summary>
    public bool IsAimTutoiralTargetBall()
    {
        return aimTargetBallId == 1;
    }
    int aimTargetBallId = 0;
    /// <summary>
    /// Places the aim ghost and guide lines for the current angle. The table gives the distance
    /// along the aim from the rule's click-target ball to the first contact, and the ghost goes at
    /// start + dir * distance. Positions are in table coordinates offset by the table's x and y.
    /// </summary>
    public void UpdateAimTarget()
    {
        ComputeAngle();
        float dst = m_PoolTable.calcAimTarget(aimAngle);
        aimTargetBallId = m_PoolTable.getLastAimBallIndex();
        Vector2 aimDir = Vector2.zero;
        aimDir.Set(MathUtil.Cos(aimAngle), MathUtil.Sin(aimAngle));
        PoolBall ball = m_PoolTable.balls[m_PoolRule.getClickTarget(m_PoolTable.roundstate)];
        //母球位置
        Vector2 ballPot = Vector2.zero;
        ballPot.Set(m_PoolTable.x + ball.x, m_PoolTable.y + ball.y);
        //目标球位置
        Vector2 targetBallPot = Vector2.zero;
        targetBallPot.Set(ballPot.x + aimDir.x * dst, ballPot.y + aimDir.y * dst);
        aimBall.SetPosition(targetBallPot.x, targetBallPot.y);
        float balRadus = m_PoolRule.getBallRadius();
        // The aim line starts and ends 1.2 radii from the two balls.
        float nx = aimDir.x * balRadus * 1.2f;
        float ny = aimDir.y * balRadus * 1.2f;
        // Only x components are compared. The line hides when the ghost is closer than 2.4 radii
        // along x: with dir (1, 0) and radius 10, nx is 12, and a ghost 20 ahead gives (20 - 24) *
        // 12 < 0, so it hides. An almost vertical aim makes the product near 0, and the line stays
        // visible.
        if ((aimBall.x - ballPot.x - 2 * nx) * nx < 0)
        {
            aimLine.SetVisible(false);
        }
        else
        {
            aimLine.SetVisible(true);
            aimLine.setLinePosition(nx + ballPot.x, ny + ballPot.y, targetBallPot.x - nx, targetBallPot.y - ny);
        }
        show_aim_out_line = IsHasGuidLine() && m_PoolTable.IsValidAimBall();
        if (show_aim_out_line)
        {
            int index = m_PoolTable.getLastAimBallIndex();
            if (index != -1)
            {
                float joince_line_length = GetLength();
                float ball_out_line_length = GetLength() * 0.6f;
                PoolBall temp = m_PoolTable.balls[index];
                Vector2 targetBallPos = Vector2.zero;
                targetBallPos.Set(m_PoolTable.x + temp.x, m_PoolTable.y + temp.y);
                // Contact normal from the ghost to the hit ball; the hit ball leaves along it.
                Vector2 dir = (targetBallPos - targetBallPot).normalized;
                float nnx = dir.x * balRadus * 1.2f;
                float nny = dir.y * balRadus * 1.2f;
                // Length factor is the cosine between aim and normal times the cue's aim length. A
                // head-on hit gives the full length, and a thin cut gives almost none.
                float out_forc = Vector2.Dot(aimDir, dir) * joince_line_length;
                // Both endpoints scale the 1.2-radius offset vector, so the line's length is that
                // offset times out_forc.
                targetBallMoveLine.setLinePosition(targetBallPos.x + nnx, targetBallPos.y + nny, targetBallPos.x + nnx + nnx * out_forc, targetBallPos.y + nny + nny * out_forc);
                targetBallMoveLine.SetVisible(true);
                // The cue ball's path is the part of the aim at right angles to the normal. On a
                // head-on hit it is zero, and so is the cue-ball line.
                Vector2 da = (aimDir - Vector2.Dot(aimDir, dir) * dir).normalized;
                float z = da.x * balRadus * 1.2f;
                float w = da.y * balRadus * 1.2f;
                float out_forc2 = Vector2.Dot(aimDir, da) * ball_out_line_length;
                cueBallMoveLine.setLinePosition(targetBallPot.x + z, targetBallPot.y + w, targetBallPot.x + z + z * out_forc2, targetBallPot.y + w + w * out_forc2);
                cueBallMoveLine.SetVisible(true);
            }
            else
            {
                targetBallMoveLine.SetVisible(false);
                cueBallMoveLine.SetVisible(false);
            }
        }
        else
        {
            targetBallMoveLine.SetVisible(false);
            cueBallMoveLine.SetVisible(false);
        }
    }
    /// <summary>
    /// Starts the camera's follow point at the cue ball and switches to dynamic follow for the
    /// shot.
    /// </summary>
    void SetCameraFollowTarget_VirtualTarget()
    {
        cameraFollowTarget.position = CueBallCtr.transform.position;
        playSceneCtr.CameraSF.SetTargetCenter(cameraFollowTarget);
        playSceneCtr.CameraSF.StartDynamicFollow();
    }
    /// <summary>
    /// Between shots the camera centers on the cue ball itself.
    /// </summary>
    void SetCamereFollowTarget_CueBall()
    {
        playSceneCtr.CameraSF.SetTargetCenter(CueBallCtr.transform);
        playSceneCtr.CameraSF.EndDynamicFollow();
    }
    /// <summary>
    /// Each frame the follow point moves Time.deltaTime of the way to the target; at 60 fps that is
    /// about 1/60 of the gap per frame.
    /// </summary>
    public void UpdateCameraFollowTarget_VirtualTarget()
    {
        TTT();
        Vector3 v = cameraFollowTarget.position;
        Vector3 newV = Vector3.Lerp(v, virtualTargetPot, Time.deltaTime * 1);
        cameraFollowTarget.position = newV;
    }
    Vector3 virtualTargetPot = Vector3.zero;
    /// <summary>
    /// Average real position of all moving balls, or the cue ball when none are moving.
    /// </summary>
    void ComputeVirtualTargetPot()
    {
        int ct = 0;
        virtualTargetPot = Vector3.zero;
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            if (m_PoolTable.balls[i].IsMoving())
            {
                virtualTargetPot = virtualTargetPot + m_PoolTable.balls[i].MapPot2Real();
                ct++;
            }
        }
        if (ct == 0)
        {
            ct++;
            virtualTargetPot = virtualTargetPot + m_PoolTable.balls[0].MapPot2Real();
        }
        virtualTargetPot = virtualTargetPot / ct;
    }
    /// <summary>
    /// At most 6 moving balls steer the camera target.
    /// </summary>
    PoolBall[] viewPoolBalls = new PoolBall[6];
    /// <summary>
    /// Picks moving balls in index order into the 6 slots, skipping any ball within 400 table units
    /// of one already picked, and averages them. Two balls 300 apart count once, since 300² &lt;
    /// 400². With none moving, the cue ball is used.
    /// </summary>
    void TTT()
    {
        for (int i = 0; i < viewPoolBalls.Length; i++)
        {
            viewPoolBalls[i] = null;
        }
        int ct = 0;
        for (int i = 0; i < m_PoolTable.balls.Length; i++)
        {
            if (m_PoolTable.balls[i].IsMoving())
            {
                IsNeedAddToView(m_PoolTable.balls[i]);
            }
        }
        virtualTargetPot = Vector3.zero;
        for (int i = 0; i < viewPoolBalls.Length; i++)
        {
            if (viewPoolBalls[i] != null)
            {
                virtualTargetPot = virtualTargetPot + viewPoolBalls[i].MapPot2Real();
                ct++;
            }
        }
        if (ct != 0)
        {
            virtualTargetPot = virtualTargetPot / ct;
        }
        else
        {
            viewPoolBalls[0] = m_PoolTable.balls[0];
            virtualTargetPot = viewPoolBalls[0].MapPot2Real();
        }
    }
    /// <summary>
    /// Fills the first empty slot unless the ball is already there or close to a picked ball. With
    /// all 6 slots full it returns true without storing it; TTT ignores the result.
    /// </summary>
    bool IsNeedAddToView(PoolBall ball)
    {
        for (int i = 0; i < viewPoolBalls.Length; i++)
        {
            if (viewPoolBalls[i] != null)
            {
                if (viewPoolBalls[i] == ball)
                {
                    return false;
                }
                else
                {
                    if (DstSqrPoolBall(viewPoolBalls[i], ball) < (400f * 400f))
                    {
                        return false;
                    }
                }
            }
            else
            {
                viewPoolBalls[i] = ball;
                return true;
            }
        }
        return true;
    }
    /// <summary>
    /// Squared distance in table units, compared against a squared threshold so no root is needed.
    /// </summary>
    float DstSqrPoolBall(PoolBall ball0, PoolBall ball1)
    {
        return (ball0.x - ball1.x) * (ball0.x - ball1.x) + (ball0.y - ball1.y) * (ball0.y - ball1.y);
    }
    /// <summary>
    /// The text depends only on campstate: 2 gives the solids text and anything else the stripes
    /// text.
    /// </summary>
    string GetConfirmCampDsp(bool selfTurn)
    {
        string tip = string.Empty;
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        int campstate = rs.campstate;
        bool flag = campstate == 2;
        tip = flag ? "You are solids" : "You are stripes";
        return tip;
    }
    /// <summary>
    /// For a local two-player game, the text is chosen from campstate and whose turn it is, so each
    /// player reads their own group.
    /// </summary>
    string GetConfirmCampDsp_WithLocalPeople(bool selfTurn)
    {
        string tip = string.Empty;
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        int campstate = rs.campstate;
        bool flag = campstate == 2;
        if (flag)
        {
            tip = selfTurn ? "You are solids" : "You are stripes";
        }
        else
        {
            tip = selfTurn ? "You are stripes" : "You are solids";
        }
        return tip;
    }
    void UpdateUI_BallSlot()
    {
    }
    /// <summary>
    /// Announces the group choice. In net games the local player sends the campstate; for a local
    /// AI opponent 5 - campstate is sent, which swaps 2 and 3 to the server's view. Opponent tips
    /// are gray.
    /// </summary>
    public void ConfirmCamp()
    {
        VSRule.GameRoundState rs = ((VSRule.GameRoundState) m_PoolTable.getRoundState());
        int campstate = rs.campstate;
        bool flag = campstate == 2;
        if (IsNet)
        {
            if (IsSelfTurn)
            {
                NetMgr.Instance().Camp(rs.campstate);
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, GetConfirmCampDsp(true), Color.white);
            }
            else
            {
                if (PData.isOpponentAI)
                {
                    NetMgr.Instance().Camp(5 - rs.campstate);
                }
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, GetConfirmCampDsp(false), Color.gray);
            }
        }
        else
        {
            if (PData.isOpponentAI)
            {
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, GetConfirmCampDsp(IsSelfTurn), IsSelfTurn ? Color.white : Color.gray);
            }
            else
            {
                UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, GetConfirmCampDsp_WithLocalPeople(IsSelfTurn), Color.white);
            }
        }
        UpdateBallSlot();
    }
    /// <summary>
    /// Sets the 8-on-first-shot statistic when the 8 drops on the local player's turn while their
    /// shoot id is 1.
    /// </summary>
    public void OnPotBall(PoolBall ball)
    {
        if (ball.id == 8)
        {
            if (PData.selfShootData.shootId == 1)
            {
                if (IsSelfTurn)
                {
                    PData.vsStatisData.isPot8BallInFirstShoot = true;
                }
            }
        }
        UpdateBallSlot();
    }
    void OnTutorial_Over()
    {
        UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.OnNext();
    }
    void OnTutorial_PotFail()
    {
        Debug.Log(" ________________ Toutorial pot fail");
        ShowCue();
        UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.OnBack();
    }
    public void OnTutorial_3DStart()
    {
        m_BallCtr[1].SetBallTexture(1);
    }
    public void OnTutorial_2DStart()
    {
        playSceneCtr.OnPlay();
        playSceneCtr.PPanelCtr.Enter();
        m_BallCtr[1].SetBallTexture(11);
        ((TutorialRule) m_PoolRule).SetPosAtPocket(m_PoolTable.balls[1], 1);
    }
    /// <summary>
    /// Splits the table with the vertical plane through the cue ball along the aim. It returns 0
    /// when ball 1 is on the side the axis (down × aim) points to, else 1.
    /// </summary>
    public int GetCueAndTargetPanelRelation()
    {
        Vector3 dirCue = cueDir;
        dirCue.y = 0;
        Vector3 axis = Vector3.Cross(Vector3.down, dirCue.normalized);
        float distance1 = -Vector3.Dot(axis, CueBallCtr.transform.position);
        if (Vector3.Dot(axis, m_BallCtr[1].transform.position) + distance1 > 0)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    public bool IsTutorial
    {
        get
        {
            return PData.poolType == 100;
        }
    }
    /// <summary>
    /// Only the tutorial reacts to the end of a round here.
    /// </summary>
    public void OnRoundOver()
    {
        if (PData.poolType == 100)
        {
            OnTutorial_Over();
        }
    }
    /// <summary>
    /// 连续击球
    /// </summary>
    public void OnContinueTurn()
    {
        Debug.Log("---- on OnContinueTurn ------");
        if (GameMgr.Instance().IsInPlay())
        {
            SoundManager.Instance().PlaySound2D(9, 1);
        }
        if (PData.poolType == 100)
        {
            ChangeState(g_Round_WaittingState);
            OnTutorial_PotFail();
            return;
        }
        VSRule.GameRoundState rs = GameRoundState;
        // The combo tip appears from the second pot in a row.
        if (rs.combo > 1)
        {
            string aa = rs.combo + " COMBO ";
            UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, aa);
        }
        if (!IsNet)
        {
            ChangeState(g_Round_WaittingState);
        }
        else
        {
            if (IsSelfTurn)
            {
                int shootid = PData.selfShootData.shootId;
                int isFreeball = m_PoolTable.getRoundState().isFreeBall ? 1 : -1;
                int campstate = rs.campstate;
                int pot = rs.potcount;
                NetMgr.Instance().NewRoundStart(m_PoolTable.balls, campstate, shootid, isFreeball, pot, false);
            }
            else
            {
                if (PData.isOpponentAI)
                {
                    int shootid = PData.oppoShootData.shootId;
                    int isFreeball = m_PoolTable.getRoundState().isFreeBall ? 1 : -1;
                    int campstate = rs.campstate;
                    int pot = rs.potcount;
                    NetMgr.Instance().NewRoundStart(m_PoolTable.balls, campstate, shootid, isFreeball, pot, true);
                }
            }
            // After a replayed shot the server already has the result, so the client resyncs
            // instead of waiting for a reply.
            if (IsReplayingState)
            {
                ChangeState(g_ResumeSyncState);
            }
            else
            {
                ChangeState(g_WaitNewRoundStartState);
            }
        }
        if (IsSelfTurn)
        {
            AchievementMgr.Instance().CheckUnlock(7, validShootCount);
            validShootCount = 0;
            int pot = rs.potcount;
            AchievementMgr.Instance().CheckUnlock(8, pot);
            DailyTaskMgr.Instance().CheckUnlock(6, pot);
            VSStatisData vs = PData.vsStatisData;
            if (vs.maxComboInOneRound < rs.combo)
            {
                vs.maxComboInOneRound = rs.combo;
            }
            if (vs.maxPottedInOneShoot < pot)
            {
                vs.maxPottedInOneShoot = pot;
            }
            vs.pottedCountInOneTurn += pot;
        }
    }
    public VSRule.GameRoundState GameRoundState
    {
        get
        {
            return (VSRule.GameRoundState) m_PoolTable.getRoundState();
        }
    }
    /// <summary>
    /// Passes the turn (0 ↔ 1) and clears the combo.
    /// </summary>
    void _SwitchPlayer()
    {
        m_PoolTable.getRoundState().currentPlayer = 1 - m_PoolTable.getRoundState().currentPlayer;
        m_PoolTable.getRoundState().combo = 0;
    }
    /// <summary>
    /// 交换玩家
    /// </summary>
    public void SwitchPlayer()
    {
        if (GameMgr.Instance().IsInPlay())
        {
            SoundManager.Instance().PlaySound2D(9, 1);
        }
        Debug.Log(" ----- on switch player -------");
        PoolData pData = GameData.Instance().poolData;
        if (!pData.isNetVs)
        {
            _SwitchPlayer();
            ChangeState(g_Round_WaittingState);
            return;
        }
        else
        {
            VSRule.GameRoundState rs = GameRoundState;
            if (IsSelfTurn)
            {
                int shootid = PData.selfShootData.shootId;
                int isFreeball = rs.isFreeBall ? 1 : -1;
                int campstate = rs.campstate;
                int pot = rs.potcount;
                NetMgr.Instance().ExchangeTurn(m_PoolTable.balls, campstate, shootid, isFreeball, pot, false);
            }
            else
            {
                if (PData.isOpponentAI)
                {
                    int shootid = PData.oppoShootData.shootId;
                    int isFreeball = rs.isFreeBall ? 1 : -1;
                    int campstate = rs.campstate;
                    int pot = rs.potcount;
                    NetMgr.Instance().ExchangeTurn(m_PoolTable.balls, campstate, shootid, isFreeball, pot, true);
                }
            }
            if (IsReplayingState)
            {
                ChangeState(g_ResumeSyncState);
            }
            else
            {
                ChangeState(g_WaitExchangeTurnState);
            }
        }
        if (IsSelfTurn)
        {
            // A turn lost on a free ball does not count the shot toward the achievement.
            if (IsFreeBall())
            {
                validShootCount = 0;
            }
            AchievementMgr.Instance().CheckUnlock(7, validShootCount);
            validShootCount = 0;
            VSStatisData vs = PData.vsStatisData;
            vs.pottedCountInOneTurn = 0;
            HandleHelpTipOnSelfExchangeTurn();
        }
    }
    /// <summary>
    /// 是否是自己的轮次
    /// </summary>
    public bool IsSelfTurn
    {
        get
        {
            return (m_PoolTable.getRoundState().currentPlayer == 0);
        }
    }
    public int CurPlayId
    {
        get
        {
            return m_PoolTable.getRoundState().currentPlayer;
        }
    }
    public bool IsNet
    {
        get
        {
            return GameData.Instance().poolData.isNetVs;
        }
    }
    /// <summary>
    /// 获胜的时候
    /// </summary>
    public void OnWin(int playId)
    {
        RunningData runData = GameData.Instance().runningData;
        runData.winId = playId;
        if (playId == 0)
        {
            runData.play1Score++;
        }
        else
        {
            runData.play2Score++;
        }
        if (!PData.isNetVs)
        {
            playSceneCtr.ShowGameReulst();
            if (PData.isOpponentAI)
            {
                AchievementMgr.Instance().CheckUnlock(29, 1);
            }
            else
            {
                AchievementMgr.Instance().CheckUnlock(30, 1);
            }
        }
        else
        {
            if (IsSelfTurn)
            {
                NetMgr.Instance().Win(playId);
            }
            else
            {
                if (PData.isOpponentAI)
                {
                    Debug.Log(" win play id=" + playId);
                    NetMgr.Instance().Win(playId);
                }
            }
        }
        playSceneCtr.PPanelCtr.ballSlotMgr.ClearSlot();
        ChangeState(g_Game_EndState);
    }
    public void Tip(string dsp)
    {
        playSceneCtr.PPanelCtr.playTip.AddTip(string.Empty, dsp);
    }
    /// <summary>
    /// Input is accepted only in the waiting state, never on a local AI's turn, and in net games
    /// only on the local player's turn.
    /// </summary>
    public bool CanResponsePlayUIEvent()
    {
        if (PData.isOpponentAI)
        {
            if (!IsSelfTurn)
            {
                return false;
            }
        }
        if (IsNet)
        {
            return IsSelfTurn && IsCanResponseUIState;
        }
        return IsCanResponseUIState;
    }
    /// <summary>
    /// Last touch point, used by AdjustCueDir_2D to measure each drag step.
    /// </summary>
    Vector2 touchPot;
    /// <summary>
    /// True between touch-down and touch-up. While set, Update keeps the free-ball icon on the cue
    /// ball.
    /// </summary>
    bool isPlayDragPanelTouchDown = false;
    /// <summary>
    /// A touch on the move box starts a cue-ball drag: it shows the break area, shows the move
    /// icon, hides the cue and tells the server. Any other touch stops a 3D camera fling. Pocket
    /// picking always sees the touch.
    /// </summary>
    public void OnPlayDragPanel_TouchDown(Vector2 pot)
    {
        if (!CanResponsePlayUIEvent())
        {
            return;
        }
        touchPot = pot;
        if (CheckSelectedCueBall(pot))
        {
            ShowBreakOffAreaAnimation();
            playSceneCtr.PPanelCtr.SetMoveBallVisible(true);
            HideCue();
            if (IsNet)
            {
                NetMgr.Instance().Pvp((int) PT.SHOW_BREAK_OFF, -1, -1f, -1f, -1f, -1f, null);
            }
            UIMgr2D.Instance().playPanelCtr.SetFreeBallHandVisible(false, Vector3.zero);
        }
        else
        {
            if (!playSceneCtr.IsView2D())
            {
                playSceneCtr.CameraSF.EndFling();
            }
        }
        pocketPickCtr.CheckPocketPickDown(pot);
        playSceneCtr.CameraSF.isOnDrageScreen = false;
        isPlayDragPanelTouchDown = true;
    }
    /// <summary>
    /// Ends every pending aim and free-ball event before the input check, so none stay open when
    /// the turn is lost. Then it ends a cue-ball drag, applies any pocket pick and turns camera
    /// smoothing back on.
    /// </summary>
    public void OnPlayDragPanel_TouchUp(Vector2 pot)
    {
        m_PvpEventMgr.adjustAngle.Exit();
        m_PvpEventMgr.fineAdjustAngle.Exit();
        m_PvpEventMgr.adjustAngle3D.Exit();
        m_PvpEventMgr.fineAdjustAngle3D.Exit();
        m_PvpEventMgr.moveFreeBall.Exit();
        if (!CanResponsePlayUIEvent())
        {
            return;
        }
        if (isSelectedCueBall)
        {
            ShowCue();
            playSceneCtr.PPanelCtr.SetMoveBallVisible(false);
            if (IsNet)
            {
                NetMgr.Instance().Pvp((int) PT.CLOSE_SHOW_BREAK_OFF, -1, -1f, -1f, -1f, -1f, null);
            }
        }
        int pickrsp = pocketPickCtr.CheckPocketPickUp(pot);
        if (pickrsp != -1)
        {
            PickTargetPocket(pickrsp);
        }
        isSelectedCueBall = false;
        playSceneCtr.CameraSF.isOnDrageScreen = false;
        isPlayDragPanelTouchDown = false;
        playSceneCtr.CameraSF.smoothPosition = true;
    }
    /// <summary>
    /// Drags move the cue ball while it is selected, and aim the cue otherwise.
    /// </summary>
    public void OnPlayDragPanel_Drag(Vector2 delta)
    {
        if (!CanResponsePlayUIEvent())
        {
            return;
        }
        if (isSelectedCueBall)
        {
            MoveCueBall(delta);
        }
        else
        {
            AdjustCueDir(delta);
        }
    }
    /// <summary>
    /// Quick taps aim only in 2D and never during a cue-ball drag.
    /// </summary>
    public void OnPlayDragPanel_QuickTap(Vector2 pot)
    {
        if (!CanResponsePlayUIEvent())
        {
            return;
        }
        if (isSelectedCueBall)
        {
            return;
        }
        if (playSceneCtr.IsView2D())
        {
            QuickAjustCueDir(pot);
        }
    }
    /// <summary>
    /// Flings spin the 3D camera only.
    /// </summary>
    public void OnPlayDragPanel_OnFling(float velocityX, float velocityY)
    {
        if (!CanResponsePlayUIEvent())
        {
            return;
        }
        if (isSelectedCueBall)
        {
            return;
        }
        if (!playSceneCtr.IsView2D())
        {
            playSceneCtr.CameraSF.OnFling(velocityX, velocityY);
        }
    }
    bool isSelectedCueBall = false;
    Ray ray;
    /// <summary>
    /// Hits only the MoveSelectBox layer, where the move box sits on the cue ball. The ray is kept
    /// for DebugDraw.
    /// </summary>
    private bool CheckSelectedCueBall(Vector2 pot)
    {
        isSelectedCueBall = false;
        Camera currenctCar = playSceneCtr.CurrentCamera;
        ray = currenctCar.ScreenPointToRay(pot);
        float rayLength = 1000f;
        int layerId = 1 << LayerMask.NameToLayer(MLayer.MoveSelectBox);
        if (Physics.Raycast(ray, rayLength, layerId))
        {
            isSelectedCueBall = true;
        }
        return isSelectedCueBall;
    }
    Vector2 curTouchPos = Vector2.zero;
    /// <summary>
    /// Works from the current absolute touch position rather than from delta.
    /// </summary>
    private void MoveCueBall(Vector2 delta)
    {
        curTouchPos = UICamera.currentTouch.pos;
        MoveBall();
    }
    /// <summary>
    /// Moves the cue ball by a camera-relative delta flattened onto the table and halved. The move
    /// is undone if it leaves the allowed area or overlaps another ball.
    /// </summary>
    void MoveOO(Vector2 delta)
    {
        Camera currenctCar = playSceneCtr.CurrentCamera;
        Vector3 v1 = currenctCar.transform.up * delta.y;
        Vector3 v0 = currenctCar.transform.right * delta.x;
        Vector3 forceVec = v1 + v0;
        Vector3 newVec = forceVec - Vector3.Project(forceVec, Vector3.up);
        PoolBall ball = m_PoolTable.balls[0];
        Vector3 targetPot = PoolEngineMiddleware.Real2Engine_Pot(newVec);
        float x = targetPot.x * 0.5f;
        float y = targetPot.y * 0.5f;
        ball.x += x;
        ball.y += y;
        bool isInBreakOffArea = m_PoolRule.checkFreeballArea(m_PoolTable.getRoundState(), ball);
        if (!isInBreakOffArea || !m_PoolRule.canPut(m_PoolTable.balls, ball.id, ball.x, ball.y))
        {
            ball.x -= x;
            ball.y -= y;
        }
        if (!isInBreakOffArea)
        {
            ShowBreakOffAreaAnimation();
        }
    }
    Vector3 testVec = Vector3.zero;
    /// <summary>
    /// Projects the cue ball through the play camera into the UI camera's world space, at z 0.
    /// </summary>
    private Vector3 CueBallWorldPosOnUIScreen()
    {
        Vector3 v = CueBallCtr.transform.position;
        Vector3 newCurScreen2 = playSceneCtr.CurrentCamera.WorldToScreenPoint(v);
        Vector3 newCurWorld2 = UICamera.currentCamera.ScreenToWorldPoint(newCurScreen2);
        newCurWorld2.z = 0;
        return newCurWorld2;
    }
    /// <summary>
    /// Moves the cue ball under the finger. The touch is projected at the ball's screen depth and
    /// converted to table coordinates. X and y are tried one after the other, each reverted on its
    /// own if the rule rejects it, so the ball slides along an edge instead of stopping.
    /// </summary>
    void MoveBall()
    {
        Vector3 newCurScreen = curTouchPos;
        //得到球世界坐标
        Vector3 screenBall = playSceneCtr.CurrentCamera.WorldToScreenPoint(CueBallCtr.transform.position);
        //使用球世界坐标修正其z
        newCurScreen.z = screenBall.z;
        //将当前屏幕坐标转换为世界坐标
        Vector3 newCurWorld = playSceneCtr.CurrentCamera.ScreenToWorldPoint(newCurScreen);
        //将新坐标与球的坐标统一为同一纬度
        newCurWorld.y = CueBallCtr.transform.position.y;
        //坐标转换（编辑器坐标->物理引擎坐标）
        Vector3 engin_pot = PoolEngineMiddleware.Real2Engine_Pot(newCurWorld);
        PoolBall ball = m_PoolTable.balls[0];
        float oldX = ball.x;
        float oldY = ball.y;
        ball.x = engin_pot.x;
        bool isInBreakOffArea = m_PoolRule.checkFreeballArea(m_PoolTable.getRoundState(), ball);
        if (!isInBreakOffArea || !m_PoolRule.canPut(m_PoolTable.balls, ball.id, ball.x, ball.y))
        {
            ball.x = oldX;
        }
        if (!isInBreakOffArea)
        {
            ShowBreakOffAreaAnimation();
        }
        // The y test runs with the x already accepted or reverted.
        ball.y = engin_pot.y;
        isInBreakOffArea = m_PoolRule.checkFreeballArea(m_PoolTable.getRoundState(), ball);
        if (!isInBreakOffArea || !m_PoolRule.canPut(m_PoolTable.balls, ball.id, ball.x, ball.y))
        {
            ball.y = oldY;
        }

        testVec = newCurWorld;
        if (!isInBreakOffArea)
        {
            ShowBreakOffAreaAnimation();
        }
        if (IsNet)
        {
            m_PvpEventMgr.moveFreeBall.Start();
        }
    }
    /// <summary>
    /// The icon follows the cue ball only while a touch is down.
    /// </summary>
    void UpdateFreeBallMoveIcon()
    {
        if (isPlayDragPanelTouchDown)
        {
            _UpdateFreeBallMoveIcon();
        }
    }
    void _UpdateFreeBallMoveIcon()
    {
        Vector3 v = CueBallCtr.transform.position;
        Vector3 newCurScreen2 = playSceneCtr.CurrentCamera.WorldToScreenPoint(v);
        Vector3 newCurWorld2 = UICamera.currentCamera.ScreenToWorldPoint(newCurScreen2);
        newCurWorld2.z = 0;
        playSceneCtr.PPanelCtr.UpdateMoveBallPos(newCurWorld2);
    }
    /// <summary>
    /// Built once with auto-kill off, so it can be restarted on later calls.
    /// </summary>
    Tweener areaTweener;
    Renderer breakOffAreaRenderer;
    /// <summary>
    /// Hides the area again when the flash ends.
    /// </summary>
    void OnAreaTweenCompleted()
    {
        breakOffAreaRenderer.enabled = false;
    }
    /// <summary>
    /// Works only while breaking. It shows the area and flashes it toward white for 2 seconds. A
    /// flash already playing is not restarted, so repeated calls during a drag do not stutter. On
    /// the local player's turn in net games the flash is also sent to the opponent.
    /// </summary>
    void ShowBreakOffAreaAnimation()
    {
        if (!IsShowBreakOffArea())
        {
            return;
        }
        breakOffArea.SetActiveRecursively(true);
        if (breakOffAreaRenderer == null)
        {
            breakOffAreaRenderer = breakOffArea.GetComponentInChildren<Renderer>();
        }
        if (areaTweener == null)
        {
            breakOffAreaRenderer.enabled = true;
            areaTweener = breakOffAreaRenderer.material.DOColor(Color.white, 2f).SetEase(Ease.Flash, 4f, -1f).SetAutoKill(false).OnComplete(OnAreaTweenCompleted);
        }
        else
        {
            if (!areaTweener.IsPlaying())
            {
                breakOffAreaRenderer.enabled = true;
                areaTweener.Restart();
            }
        }
        if (IsNet)
        {
            if (IsSelfTurn)
            {
                NetMgr.Instance().Pvp((int) PT.SHOW_BREAK_OFF_ANIMATION, -1, -1f, -1f, -1f, -1f, null);
            }
        }
    }
    //处理交换轮次
    public void HandleExchangeTurnResponse()
    {
        SyncData data = GameData.Instance().netData.exchangeTurn_SyncData;
        if (!data.isValid)
        {
            return;
        }
        CheckAndSyncShootId(data);
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        rs.currentPlayer = data.turn;
        rs.isFreeBall = data.foul > 0;
        SetCamp(data.camp);
        SetPoolBalls(data.ccballs);
        rs.combo = 0;
        data.isValid = false;
        data.ComputeRoundLeftTime();
        PData.selfTargetPocketId = data.slefTargetPocketId;
        if (!PData.isOpponentAI)
        {
            PData.oppoTargetPocketId = data.oppoTargetPocketId;
        }
        ChangeState(g_Round_WaittingState);
        DebuggerUtil.Log(" **** handle exchange turn turn=" + rs.currentPlayer);
    }
    /// <summary>
    /// Logs when the local shoot counter is ahead of the server's, then always takes the server
    /// values. Setting shootOverResponseId equal to shootId means HandleOppoShootResponse rejects
    /// shots until a newer response arrives.
    /// </summary>
    public void CheckAndSyncShootId(SyncData syncData)
    {
        ShootData pd = GameData.Instance().poolData.selfShootData;
        ShootData oppo = GameData.Instance().poolData.oppoShootData;
        if (IsSelfTurn)
        {
            if (pd.shootId > syncData.selfShootId)
            {
                DebuggerUtil.Log("*** [ Check and sync shoot id ] *** the shoot is invalid");
            }
        }
        else
        {
            if (oppo.shootId > syncData.oppoShootId)
            {
                DebuggerUtil.Log("*** [ Check and sync shoot id ] *** the oppo shoot is invalid");
            }
        }
        pd.shootId = syncData.selfShootId;
        pd.shootOverResponseId = syncData.selfShootId;
        oppo.shootId = syncData.oppoShootId;
        oppo.shootOverResponseId = syncData.oppoShootId;
    }
    /// <summary>
    /// Ignored in 9-ball. Only 2 and 3 are taken, so a server value of 0 or 1 never clears a
    /// settled camp.
    /// </summary>
    public void SetCamp(int camp)
    {
        if (PData.poolType == 1)
        {
            return;
        }
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        if (camp == 2 || camp == 3)
        {
            rs.campstate = camp;
        }
    }
    /// <summary>
    /// Sets position and availability by each entry's BallId, with visibility matching
    /// availability. Sync is called on the controller at list position i, which is the same ball
    /// when the list is in id order.
    /// </summary>
    public void SetPoolBalls(IList<CCBall> ccballs)
    {
        PoolBall ball;
        for (int i = 0; i < ccballs.Count; i++)
        {
            ball = m_PoolTable.balls[ccballs[i].BallId];
            ball.SetPosition(ccballs[i].PosX, ccballs[i].PosY);
            ball.isAvailable = ccballs[i].IsAvailable;
            ball.visible = ball.isAvailable;
            m_BallCtr[i].Sync();
        }
    }
    /// <summary>
    /// The server confirmed the exchange, so the turn passes locally and a round starts.
    /// </summary>
    public void HandleExchangeTurnOKResposne()
    {
        _SwitchPlayer();
        ChangeState(g_Round_WaittingState);
    }
    /// <summary>
    /// Same as HandleExchangeTurnResponse but without the combo and target-pocket updates, since
    /// the same player continues.
    /// </summary>
    public void HandleNewRoundStartResponse()
    {
        SyncData data = GameData.Instance().netData.newRoundStart_SyncData;
        if (!data.isValid)
        {
            return;
        }
        CheckAndSyncShootId(data);
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        rs.currentPlayer = data.turn;
        rs.isFreeBall = data.foul > 0;
        SetCamp(data.camp);
        SetPoolBalls(data.ccballs);
        data.isValid = false;
        data.ComputeRoundLeftTime();
        ChangeState(g_Round_WaittingState);
    }
    /// <summary>
    /// Replays the opponent's shot once. The shot is applied only when its response id is newer
    /// than the last applied shootId: shootId 4 and response 5 apply, and shootId becomes 5, so a
    /// second call with response 5 is rejected. Applying places the balls, plays the shot, starts
    /// running, eases the camera and records the shot for replay.
    /// </summary>
    public bool HandleOppoShootResponse()
    {
        playSceneCtr.PPanelCtr.forceCtr.OnNetResponseOver();
        ShootData spd = GameData.Instance().poolData.oppoShootData;
        if (!spd.valid)
        {
            return false;
        }
        spd.valid = false;
        // Any free-ball glide is stopped so the shot starts from the server's ball positions.
        smoothFreeBall = false;
        if (spd.shootId < spd.shootOverResponseId)
        {
            SetPoolBalls(spd.ccballs);
            HideCue();
            m_PoolTable.click(spd.strength, spd.spx, spd.spy, spd.aimAngle);
            spd.shootId = spd.shootOverResponseId;
            ChangeState(g_Round_RunningState);
            DOTween.To(() =>
            {
                return CSf.IdealPitch;
            }, x =>
            {
                CSf.IdealPitch = x;
            }, 50, 4f).SetEase(Ease.InSine);
            RecordLastShootData(spd.strength, spd.spx, spd.spy, spd.aimAngle);
            playSceneCtr.PPanelCtr.leftTimeTipCtr.Hide();
            return true;
        }
        else
        {
            DebuggerUtil.Log(" *** [ handle opposhoot] *** shoot is invalid, shootId=" + spd.shootId + " responseId=" + spd.shootOverResponseId);
            return false;
        }
    }
    /// <summary>
    /// Saves what ReplayShoot and SetToRecordShootState need to redo this shot after a reconnect.
    /// </summary>
    public void RecordLastShootData(float strength, float spx, float spy, float aimAngle)
    {
        RecordShootData rd = GameData.Instance().poolData.recordShootData;
        rd.Update(strength, spx, spy, aimAngle, m_PoolTable.balls);
        rd.comb = m_PoolTable.getRoundState().combo;
    }
    /// <summary>
    /// Target of the remote aim smoothing, set by OnNetResponse_SetAimAngle.
    /// </summary>
    float targetAimAngle;
    bool smoothToTargetAimAngle;
    bool isFineAdjust;
    /// <summary>
    /// The target is set to the current angle so no glide starts on its own; free-ball smoothing
    /// and a pending cancel are cleared too.
    /// </summary>
    void ResetSmoothData()
    {
        smoothToTargetAimAngle = false;
        isFineAdjust = false;
        CSf.IsFineAdjust = false;
        targetAimAngle = aimAngle;
        smoothFreeBall = false;
        freeBallSelectedCancle = false;
    }
    /// <summary>
    /// 平滑对方的角度变化
    /// </summary>
    void Update_Smooth_AimAngle()
    {
        if (!PData.isNetVs)
        {
            return;
        }
        if (!smoothToTargetAimAngle)
        {
            return;
        }
        if (IsSelfTurn)
        {
            return;
        }
        if (!playSceneCtr.IsView2D())
        {
            return;
        }
        float oldAngle = aimAngle;
        aimAngle = Mathf.LerpAngle(aimAngle, targetAimAngle, Time.deltaTime * 4);
        if (isFineAdjust)
        {
            UIMgr2D.Instance().playPanelCtr.fineAdjustCtr.OnNetResponse((aimAngle - oldAngle) * 40f);
        }
        cueDir = Quaternion.Euler(0, aimAngle, 0) * Vector3.forward;
        SetCuePosition();
        SetCueRotation();
        if (Mathf.Abs(aimAngle - targetAimAngle) < 0.001f)
        {
            smoothToTargetAimAngle = false;
            aimAngle = targetAimAngle;
        }
    }
    /// <summary>
    /// With no glide active, a cancel received earlier is applied now. Otherwise the cue ball moves
    /// 10 * Time.deltaTime of the way to the remote position and snaps once both axes are within 1
    /// table unit. Because the cancel waits until the glide ends, the ball reaches its final spot
    /// before the cue returns.
    /// </summary>
    void Update_Smooth_FreeBall()
    {
        if (!smoothFreeBall)
        {
            if (freeBallSelectedCancle)
            {
                _OnNetResponse_FreeBallSelected_Cancle();
                freeBallSelectedCancle = false;
            }
            return;
        }
        curFreeBallPot.Set(m_PoolTable.balls[0].x, m_PoolTable.balls[0].y);
        curFreeBallPot = Vector2.Lerp(curFreeBallPot, targetFreeBallPot, Time.deltaTime * 10);
        float x = Mathf.Abs(curFreeBallPot.x - targetFreeBallPot.x);
        float y = Mathf.Abs(curFreeBallPot.y - targetFreeBallPot.y);
        if (x < 1 && y < 1)
        {
            smoothFreeBall = false;
            curFreeBallPot = targetFreeBallPot;
        }
        m_PoolTable.balls[0].SetPosition(curFreeBallPot.x, curFreeBallPot.y);
        _UpdateFreeBallMoveIcon();
    }
    /// <summary>
    /// Runs each waiting frame; the hand hint follows the cue ball only while it is visible.
    /// </summary>
    void Update_Smooth()
    {
        Update_Smooth_AimAngle();
        Update_Smooth_FreeBall();
        if (playSceneCtr.PPanelCtr.freeBallHandTip_UIWidget.isVisible)
        {
            Vector3 v = CueBallWorldPosOnUIScreen();
            playSceneCtr.PPanelCtr.SetFreeBallHandPos(v);
        }
    }
    /// <summary>
    /// 同步瞄准角度
    /// </summary>
    public void Pvp_AdjustAngle()
    {
        NetMgr.Instance().Pvp((int) PT.ADJUST_ANGLE, m_PoolTable.roundstate.state, spx, spy, 1, ComputeAngle(), m_PoolTable.balls);
    }
    /// <summary>
    /// 精确调整角度
    /// </summary>
    public void Pvp_FineAdjustAngle()
    {
        NetMgr.Instance().Pvp((int) PT.FINE_ADJUST_MOVE, m_PoolTable.roundstate.state, spx, spy, 0, ComputeAngle(), m_PoolTable.balls);
    }
    /// <summary>
    /// 同步瞄准力量
    /// </summary>
    public void Pvp_AdjustStrength()
    {
        NetMgr.Instance().Pvp((int) PT.LOCK_WAIT, m_PoolTable.roundstate.state, spx, spy, m_ShootStrength, aimAngle, m_PoolTable.balls);
    }
    /// <summary>
    /// 同步 3D 镜头
    /// </summary>
    public void Pvp_AdjustAngle3D(bool isFine)
    {
        if (isFine)
        {
            NetMgr.Instance().Pvp((int) PT.CAMERA_3D_FINE_ADJUSTT, -1, -1f, -1f, -1f, -1f, null, -1, CSf.IdealPitch, CSf.IdealYaw, -1, -1, false);
        }
        else
        {
            NetMgr.Instance().Pvp((int) PT.CAMERA_3D_ADJUSTT, -1, -1f, -1f, -1f, -1f, null, -1, CSf.IdealPitch, CSf.IdealYaw, -1, -1, false);
        }
    }
    /// <summary>
    ///  同步旋球
    /// </summary>
    public void Pvp_AdjustSpin()
    {
        NetMgr.Instance().Pvp((int) PT.ADJUST_SPIN, -1, spx, -spy, -1, -1, null);
    }
    public void Pvp_MoveFreeBall()
    {
        NetMgr.Instance().Pvp((int) PT.FREE_BALL_MOVE, -1, -1f, -1f, -1f, -1f, m_PoolTable.balls);
    }
    /// <summary>
    /// Ignored on the local player's turn. Otherwise it starts a glide toward the remote angle.
    /// </summary>
    public void OnNetResponse_SetAimAngle(float aimAngle, bool isFineAdjust)
    {
        if (IsSelfTurn)
        {
            return;
        }
        this.isFineAdjust = isFineAdjust;
        smoothToTargetAimAngle = true;
        targetAimAngle = aimAngle;
    }
    /// <summary>
    /// Jumps straight to the remote angle and cancels any glide.
    /// </summary>
    public void OnNetResponse_QuickSetAimAngle(float aimAngle)
    {
        smoothToTargetAimAngle = false;
        this.aimAngle = aimAngle;
        cueDir = Quaternion.Euler(0, this.aimAngle, 0) * Vector3.forward;
        SetCuePosition();
        SetCueRotation();
    }
    /// <summary>
    /// Stores the shot for HandleOppoShootResponse and stops aim smoothing so the cue stays put.
    /// </summary>
    public void OnNetResponse_OppoShoot(CCGameData data)
    {
        GameData.Instance().poolData.oppoShootData.Update(data);
        smoothToTargetAimAngle = false;
    }
    public void OnNetResponse_FreeBallShow(IList<CCBall> ccballs)
    {
    }
    public void OnNetResponse_FreeBallSelected()
    {
        ShowBreakOffAreaAnimation();
        playSceneCtr.PPanelCtr.SetMoveBallVisible(true);
        HideCue();
        freeBallSelectedCancle = false;
    }
    Vector2 targetFreeBallPot = Vector2.zero;
    Vector2 curFreeBallPot = Vector2.zero;
    bool smoothFreeBall = false;
    /// <summary>
    /// Only the cue-ball entry sets the glide target; if several appear, the last one wins.
    /// </summary>
    public void OnNetResponse_FreeBallMove(IList<CCBall> ccballs)
    {
        if (ccballs == null)
        {
            return;
        }
        for (int i = 0; i < ccballs.Count; i++)
        {
            if (ccballs[i].BallId == 0)
            {
                smoothFreeBall = true;
                targetFreeBallPot.Set(ccballs[i].PosX, ccballs[i].PosY);
            }
        }
    }
    bool freeBallSelectedCancle = false;
    /// <summary>
    /// Only flags the cancel; Update_Smooth_FreeBall applies it once any glide ends.
    /// </summary>
    public void OnNetResponse_FreeBallSelected_Cancle()
    {
        freeBallSelectedCancle = true;
    }
    void _OnNetResponse_FreeBallSelected_Cancle()
    {
        ShowCue();
        playSceneCtr.PPanelCtr.SetMoveBallVisible(false);
    }
    public void OnNetResponse_ShowBreakOff_Animation()
    {
        ShowBreakOffAreaAnimation();
    }
    public void OnNetResponse_ExchangeTurn(bool isMyTurn, IList<CCBall> ccballs)
    {
        if (ccballs == null)
        {
            DebuggerUtil.LogError("[ *** poolctr ***]: net response_exchange turn ball is null");
            return;
        }
    }
    public void OnNetResponse_ExchangeTurnOK()
    {
    }
    public void OnNetResponse_ConfirmCamp(int camp)
    {
    }
    /// <summary>
    /// Like SetCamp but without the 9-ball check.
    /// </summary>
    public void OnNetResponse_SetCamp(int camp)
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        if (camp == 2 || camp == 3)
        {
            rs.campstate = camp;
        }
    }
    bool isWin;
    bool isChampion;
    /// <summary>
    /// Records a net result (win means local player id 0), adds to the score and ends the game. A
    /// tip shows at once, and sharing, results, tasks and achievements run 2 seconds later.
    /// </summary>
    public void OnNetResponse_Win(bool isWin, bool isChampion)
    {
        DebuggerUtil.Log(" [ ********************  onnetResponse_win ****]: isWin=" + isWin);
        PData.isWin = isWin;
        int pid;
        if (isWin)
        {
            pid = 0;
        }
        else
        {
            pid = 1;
        }
        RunningData runData = GameData.Instance().runningData;
        runData.winId = pid;
        if (pid == 0)
        {
            runData.play1Score++;
        }
        else
        {
            runData.play2Score++;
        }
        ChangeState(g_Game_EndState);
        this.isWin = isWin;
        this.isChampion = isChampion;
        DOVirtual.DelayedCall(2, DelayHandle_NetResponseWin);
        string endTip = isWin ? "You win" : "You lose";
        UIMgr2D.Instance().infPanelCtr.playStrenghtenTip.AddTip(string.Empty, endTip);
    }
    /// <summary>
    /// When the share dialog opens, it replaces the result screen.
    /// </summary>
    void DelayHandle_NetResponseWin()
    {
        if (!CheckShareContent(isWin, isChampion))
        {
            playSceneCtr.ShowGameReulst();
        }
        CheckDailyTask_OnNet(isWin, isChampion);
        CheckAch_OnNet(isWin, isChampion);
        Flurry.Statis_Mode_Result_OnLine(PData);
    }
    /// <summary>
    /// Updates the win streak first, so it changes even when nothing is shared. In a tournament
    /// only the champion may share. Otherwise the dialog opens when either share id differs from
    /// -1.
    /// </summary>
    bool CheckShareContent(bool isWin, bool isChampion)
    {
        if (isWin)
        {
            PData.selfData.winStreak++;
        }
        else
        {
            PData.selfData.winStreak = 0;
        }
        if (PData.isTour)
        {
            if (!isChampion)
            {
                return false;
            }
        }
        int[] shareIds = ShareData.GetSharedIds(PData);
        if (shareIds[0] == -1 && shareIds[1] == -1)
        {
            return false;
        }
        else
        {
            UIMgr2D.Instance().dlgPanelCtr.shareDlgCtr.ShowIn(0.5f);
            return true;
        }
    }
    //比赛任务奖励
    void CheckDailyTask_OnNet(bool isWin, bool isChampion)
    {
        int poolType = PData.poolType;
        bool isTour = PData.isTour;
        switch (poolType)
        {
            case 0:
                if (isTour)
                {
                    if ((!isWin) || (isWin && isChampion))
                    {
                        DailyTaskMgr.Instance().CheckUnlock(1, 1);
                    }
                    if (isWin && isChampion)
                    {
                        DailyTaskMgr.Instance().CheckUnlock(4, 1);
                    }
                }
                else
                {
                    DailyTaskMgr.Instance().CheckUnlock(0, 1);
                    if (isWin)
                    {
                        DailyTaskMgr.Instance().CheckUnlock(3, 1);
                    }
                }
                break;
            case 1:
                if (!isTour)
                {
                    Debug.Log("************   vs 9ball 1v1");
                    DailyTaskMgr.Instance().CheckUnlock(2, 1);
                    if (isWin)
                    {
                        DailyTaskMgr.Instance().CheckUnlock(5, 1);
                    }
                }
                break;
        }
    }
    //任务成就系统
    void CheckAch_OnNet(bool isWin, bool isChampion)
    {
        int poolType = PData.poolType;
        bool isTour = PData.isTour;
        int vsModeId = PData.vsModeData.m_Id;
        int offset = 0;
        switch (poolType)
        {
            case 0:
                if (isTour)
                {
                    if ((!isWin) || (isWin && isChampion))
                    {
                        AchievementMgr.Instance().CheckUnlock(1, 1);
                        offset = vsModeId - 200;
                        AchievementMgr.Instance().CheckUnlock(26 + offset, 1);
                    }
                    if (isWin && isChampion)
                    {
                        AchievementMgr.Instance().CheckUnlock(4, 1);
                    }
                }
                else
                {
                    AchievementMgr.Instance().CheckUnlock(0, 1);
                    if (isWin)
                    {
                        AchievementMgr.Instance().CheckUnlock(3, 1);
                    }
                    offset = vsModeId;
                    AchievementMgr.Instance().CheckUnlock(10 + offset, 1);
                }
                break;
            case 1:
                if (!isTour)
                {
                    AchievementMgr.Instance().CheckUnlock(2, 1);
                    if (isWin)
                    {
                        AchievementMgr.Instance().CheckUnlock(5, 1);
                    }
                    offset = vsModeId - 100;
                    AchievementMgr.Instance().CheckUnlock(20 + offset, 1);
                }
                break;
        }
        if (isWin)
        {
            //连胜3次
            AchievementMgr.Instance().CheckUnlock(6, 1);
            PData.selfData.isLastWin = true;
        }
        else
        {
            AchievementMgr.Instance().CheckUnlock(6, 0);
            PData.selfData.isLastWin = false;
        }
    }
    /// <summary>
    /// When the opponent leaves the room, it counts as a local win with reason 1.
    /// </summary>
    public void OnNetResponse_LeaveRoom()
    {
        GameData.Instance().poolData.winReason = 1;
        DebuggerUtil.Log(" [ *** onnetResponse_leave room ****]");
        OnNetResponse_Win(true, false);
    }
    public void OnNetResponse_SwitchViewBtn()
    {
        playSceneCtr.OnSwitchView();
    }
    public void OnNetResponse_AdjustAngle_3d(float idealPitch, float idealYaw)
    {
        playSceneCtr.CameraSF.SetAngle(idealPitch, idealYaw, false);
    }
    public void OnNetResponse_FineAdjustAngle_3d(float idealYaw)
    {
        CSf.SetAngle(CSf.IdealPitch, idealYaw, true);
    }
    /// <summary>
    /// Rebuilds the direction from the cue's present position, then applies the same pull offset as
    /// PullCue.
    /// </summary>
    public void OnNetResponse_PullCue(float strength)
    {
        cueDir = CueBallCtr.transform.position - cueCtr.transform.position;
        cueDir.Normalize();
        Vector3 pos = CueBallCtr.transform.position - (cueLength * 0.5f + 5 + strength * cuePullMaxDistance) * cueDir;
        cueCtr.transform.position = pos;
    }
    /// <summary>
    /// Changes the opponent's cue and the cue icon for whoever is playing.
    /// </summary>
    public void OnNetResponse_ChangeStick(int id)
    {
        PData.opponentData.cue_id = id;
        cueCtr.UpdateOppoCue(id, IsSelfTurn);
        UpdateCueIcon(IsSelfTurn);
    }
    public void ChangeStick(int id)
    {
        PData.selfData.cue_id = id;
        cueCtr.UpdateSelfCue(id, IsSelfTurn);
    }
    public void OnNetResponse_PickPocketStart()
    {
    }
    /// <summary>
    /// Marks the opponent's called pocket from the server.
    /// </summary>
    public void OnNetResponse_PickPocketEnd(int pocketId)
    {
        PData.oppoTargetPocketId = pocketId;
        ((VSRule.GameRoundState) m_PoolTable.getRoundState()).callPocket_HoleId = pocketId;
        pocketPickCtr.MarkPick(pocketId);
    }
    public void OnNetResponse_PushOut()
    {
        _OnPushOut();
    }
    public void OnNetResponse_GiveUpStroke()
    {
        _OnGiveUp();
    }
    /// <summary>
    /// Follows the AI's aim. In 2D the cue turns directly; in 3D the camera yaw is set, and the cue
    /// follows when Update rebuilds cueDir.
    /// </summary>
    public void AIAimming()
    {
        aimAngle = m_PoolAI.aimAngle;
        if (playSceneCtr.IsView2D())
        {
            cueDir = Quaternion.Euler(0, aimAngle, 0) * Vector3.forward;
            SetCuePosition();
            SetCueRotation();
        }
        else
        {
            CSf.IdealYaw = aimAngle;
            CSf.smoothPosition = true;
        }
    }
    /// <summary>
    /// Gives the AI the current angle as its starting aim and chooses its pitch.
    /// </summary>
    public void AIStartAim()
    {
        ComputeAngle();
        m_PoolAI.aimAngle = aimAngle;
        AIAdjustPitch();
    }
    /// <summary>
    /// Pitch from the distance between the cue ball and the AI's target pocket, with W the table
    /// width. At 0.4W or less the current pitch stays. Beyond W it is the minimum pitch. In between
    /// it falls linearly from 40 at 0.4W to the minimum at W: at 0.7W the factor is 1 - 0.3/0.6 =
    /// 0.5, so with a minimum of 10 the pitch is 25. The result is clamped to the camera's range.
    /// </summary>
    public void AIAdjustPitch()
    {
        int targetId = m_PoolAI.GetTargetPocketId();
        if (targetId != -1)
        {
            float targetX = m_PoolTable.holes[targetId].GetX();
            float targetY = m_PoolTable.holes[targetId].GetY();
            PoolBall ball = m_PoolTable.balls[0];
            float dx = targetX - ball.x;
            float dy = targetY - ball.y;
            float distance = Mathf.Sqrt(dx * dx + dy * dy);
            float distanceUnits = distance - PoolRule.TABLE_WIDTH * 0.4f;
            if (distanceUnits > 0)
            {
                if (distance > PoolRule.TABLE_WIDTH)
                {
                    m_PoolAI.targetPitch = CSf.minPitch;
                }
                else
                {
                    m_PoolAI.targetPitch = CSf.minPitch + (40 - CSf.minPitch) * (1 - distanceUnits / (PoolRule.TABLE_WIDTH * 0.6f));
                }
            }
            else
            {
                m_PoolAI.targetPitch = CSf.Pitch;
            }
        }
        else
        {
            m_PoolAI.targetPitch = CSf.Pitch;
        }
        m_PoolAI.targetPitch = Mathf.Clamp(m_PoolAI.targetPitch, CSf.minPitch, CSf.maxPitch);
        m_PoolAI.pitch = CSf.Pitch;
    }
    public void AIPitch()
    {
        CSf.IdealPitch = m_PoolAI.pitch;
    }
    /// <summary>
    /// Shows the AI picking up the cue ball the same way a player's touch does.
    /// </summary>
    public void AI_StartMoveBall()
    {
        ShowBreakOffAreaAnimation();
        playSceneCtr.PPanelCtr.SetMoveBallVisible(true);
        HideCue();
    }
    /// <summary>
    /// Moves the cue ball 10 table units per call toward the AI's target. When closer than 10 it
    /// snaps and hands over to aiming. From 25 away it steps to 15, then 5, then snaps.
    /// </summary>
    public void AI_MoveBall()
    {
        float targetX = m_PoolAI.getTarX();
        float targetY = m_PoolAI.getTarY();
        PoolBall cueBall = m_PoolTable.balls[0];
        float dx = targetX - cueBall.x;
        float dy = targetY - cueBall.y;
        float dis = Mathf.Sqrt(dx * dx + dy * dy);
        float moveDt = 10;
        if (dis < moveDt)
        {
            cueBall.x = targetX;
            cueBall.y = targetY;
            m_PoolAI.m_AIStateMgr.ChangeState(AIStateMgr.g_AimState);
            AI_EndMoveBall();
        }
        else
        {
            moveDt = moveDt / dis;
            cueBall.x = cueBall.x + dx * moveDt;
            cueBall.y = cueBall.y + dy * moveDt;
            _UpdateFreeBallMoveIcon();
        }
    }
    public void AI_EndMoveBall()
    {
        ShowCue();
        playSceneCtr.PPanelCtr.SetMoveBallVisible(false);
        Debug.Log(" show cue");
    }
    /// <summary>
    /// Takes the AI's shot with its own strength and angle, no spin, and records it for replay.
    /// Unlike Shoot, it sends nothing to the server.
    /// </summary>
    public void AIShoot()
    {
        float strength = m_PoolAI.getStrength();
        float spx = 0;
        float spy = 0;
        float aimAngle = m_PoolAI.getAngle();
        HideCue();
        m_PoolTable.click(strength, spx, spy, aimAngle);
        ChangeState(g_Round_RunningState);
        DOTween.To(() =>
        {
            return CSf.IdealPitch;
        }, x =>
        {
            CSf.IdealPitch = x;
        }, 50, 4f).SetEase(Ease.InSine);
        RecordLastShootData(strength, spx, spy, aimAngle);
    }
    public void AI_PushOut()
    {
        _OnPushOut();
    }
    public void AI_GiveUp()
    {
        _OnGiveUp();
    }
    /// <summary>
    /// Clears the push-out UI, then, in 9-ball, offers push-out once when the rule allows it. After
    /// a push-out, when the other player is to play, it shows option 2 and clears the push-out
    /// flag.
    /// </summary>
    public void CheckShowPushOut()
    {
        UIMgr2D.Instance().playPanelCtr.pushOutCtr.UpdateUI(-1);
        if (PData.poolType == 1)
        {
            VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
            if (rs.canPushout)
            {
                UIMgr2D.Instance().playPanelCtr.pushOutCtr.UpdateUI(1);
                rs.canPushout = false;
            }
            if (rs.pushout)
            {
                if (rs.currentPlayer != rs.pushoutPlayerId)
                {
                    UIMgr2D.Instance().playPanelCtr.pushOutCtr.UpdateUI(2);
                    Debug.Log(" give up ");
                    rs.pushout = false;
                }
            }
        }
    }
    public bool IsCanPushOut()
    {
        return UIMgr2D.Instance().playPanelCtr.pushOutCtr.IsPushOut();
    }
    public bool IsCanGiveUp()
    {
        return UIMgr2D.Instance().playPanelCtr.pushOutCtr.IsGiveUp();
    }
    /// <summary>
    /// The local push-out goes to the rule. In a 9-ball net game against a human it is also sent to
    /// the server.
    /// </summary>
    public void OnPushOut()
    {
        if (CanResponsePlayUIEvent())
        {
            _OnPushOut();
            if (PData.isNetVs)
            {
                if (PData.poolType == 1)
                {
                    if (!PData.isOpponentAI)
                    {
                        NetMgr.Instance().Pvp((int) PT.PUSH_OUT, 1);
                    }
                }
            }
        }
    }
    void _OnPushOut()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        ((VSRule) m_PoolRule).onPushOut(rs);
        UIMgr2D.Instance().playPanelCtr.pushOutCtr.UpdateUI(0);
    }
    /// <summary>
    /// Same pattern as OnPushOut, for giving up the stroke.
    /// </summary>
    public void OnGiveUp()
    {
        if (CanResponsePlayUIEvent())
        {
            _OnGiveUp();
            if (PData.isNetVs)
            {
                if (PData.poolType == 1)
                {
                    if (!PData.isOpponentAI)
                    {
                        NetMgr.Instance().Pvp((int) PT.GIVE_UP, 1);
                    }
                }
            }
        }
    }
    void _OnGiveUp()
    {
        VSRule.GameRoundState rs = (VSRule.GameRoundState) m_PoolTable.getRoundState();
        ((VSRule) m_PoolRule).giveUpStrick(rs, m_PoolTable.balls);
    }
    /// <summary>
    /// Creates the machine with this controller as its owner and no starting state.
    /// </summary>
    public void Init_StateMachine()
    {
        m_StateMachine = new StateMachine<PoolCtr>();
        m_StateMachine.Init(this, null, null, null);
    }
    /// <summary>
    /// Sets the machine up again, then starts in the waiting state.
    /// </summary>
    public void Reset_StateMachine()
    {
        m_StateMachine.Init(this, null, null, null);
        m_StateMachine.ChangeState(g_Round_WaittingState);
    }
    public void ChangeState(State<PoolCtr> state)
    {
        m_StateMachine.ChangeState(state);
    }
    public void SetState(State<PoolCtr> state)
    {
        m_StateMachine.SetState(state);
    }
    StateMachine<PoolCtr> m_StateMachine;
    /// <summary>
    /// UI input is accepted only in the waiting state; CanResponsePlayUIEvent builds on this.
    /// </summary>
    public bool IsCanResponseUIState
    {
        get
        {
            return m_StateMachine.CurState == g_Round_WaittingState;
        }
    }
    public bool IsRunningState
    {
        get
        {
            return m_StateMachine.CurState == g_Round_RunningState;
        }
    }
    public bool IsReplayingState
    {
        get
        {
            return m_StateMachine.CurState == g_ShootReplayingState;
        }
    }
    public bool IsGameEndState
    {
        get
        {
            return m_StateMachine.CurState == g_Game_EndState;
        }
    }
    /// <summary>
    /// Static state instances are shared by every PoolCtr. Comparisons such as IsRunningState
    /// depend on these exact objects.
    /// </summary>
    public static WaitNewRoundStartState g_WaitNewRoundStartState = new WaitNewRoundStartState();
    public static Round_WaittingState g_Round_WaittingState = new Round_WaittingState();
    public static Round_RunningState g_Round_RunningState = new Round_RunningState();
    public static Game_EndState g_Game_EndState = new Game_EndState();
    public static WaitExchangeTurnState g_WaitExchangeTurnState = new WaitExchangeTurnState();
    public static WaitExchangeTurnOKState g_WaitExchangeTurnOKState = new WaitExchangeTurnOKState();
    public static ShootReplayingState g_ShootReplayingState = new ShootReplayingState();
    public static ResumeSyncState g_ResumeSyncState = new ResumeSyncState();
    public static ReLoginState g_ReLoginState = new ReLoginState();
    public static EmptyState g_EmptyState = new EmptyState();
    /// <summary>
    /// Leaving the scene hides the cue, aim objects and ball lights.
    /// </summary>
    public void ExitPlayScene()
    {
        HideCue();
        aimBallCtr.gameObject.SetActiveRecursively(false);
        HideBallLight();
    }
    /// <summary>
    /// 球杆长度
    /// </summary>
    private float cueLength = 145;
    /// <summary>
    /// 瞄准点的方向
    /// </summary>
    private Vector3 cueDir = new Vector3(0, 0, 1);
    /// <summary>
    /// 球杆拉伸最大距离
    /// </summary>
    private float cuePullMaxDistance = 20;
    /// <summary>
    /// Spin fields start at 1, but every waiting-state entry resets them to 0; spy is stored
    /// negated by AdjustSpin.
    /// </summary>
    private float spx = 1;
    private float spy = 1;
    /// <summary>
    /// Chooses the capsule cast over a thin ray in IsRayCastHit.
    /// </summary>
    bool useCapusleRay = true;
}
