/*
 * Applies eight-ball rules for two players on top of PoolRule. During a shot, the callbacks
 * onHitBall, onPotBall and onHitBlocker record the first ball hit, the potted balls and the
 * blocker contacts in a GameRoundState. onRoundOver then dispatches on campstate (0 break, 1 open
 * table, 2 or 3 groups assigned) to decide game end, fouls, group assignment and whether the turn
 * passes, and SetStateToNextRound clears the per-shot fields afterwards. Results reach the player
 * through m_Listener callbacks and text tips built by OnTip, while bit flags in rule toggle
 * call-pocket, 3D-only view and the guide line.
 */
using com.zenradex.proto;
using System.Collections.Generic;
using UnityEngine;

public class VSRule : PoolRule
{
    //tip id
    //0-10      common tip
    public const int TIP_FREEBALL = 0;
    public const int TIP_BREAKING = 1;
    public const int TIP_BREAKING_ILLEGEN = 2;
    public const int TIP_BREAKING_RESTART = 3;
    public const int TIP_FOUL_BADHIT_STRIP = 4;
    public const int TIP_FOUL_BADHIT_SLOID = 5;
    public const int TIP_FOUL_CUE_POT = 6;
    public const int TIP_FOUL_CUE_NOHIT = 7;
    public const int TIP_FOUL_BADSTROCKE = 8;
    public const int TIP_FOUL_TIMEOVER = 9;

    //100       turn
    public const int TIP_TURN = 100;
    public const int TIP_GIVEUP_STRICK = 101;
    public const int TIP_PUSHOUT = 102;
    public bool isBallPosFromNet = false;
    /// <summary>
    /// Maps each ball id to its CCBall; filled only by SetCCBalls.
    /// </summary>
    public Dictionary<int, CCBall> ccballs;
    /// <summary>
    /// Foul tip waiting to be shown: onHitBall or CheckFoul set it, and CheckFoul shows it and
    /// resets it to -1, which OnTip ignores.
    /// </summary>
    protected int foulTipId = -1;
    public VSRule()
    {

    }
    /// <summary>
    /// Player ids below this count are human in getPlayerType; at 2 both players are human, and at
    /// 1 resetRoundState picks the first player at random.
    /// </summary>
    public static int not_ai_player_count = 2;
    /// <summary>
    /// Match and per-shot state; as isAvailableTarget reads it, campstate 2 gives player 0 solids 1
    /// to 7 and player 1 stripes 9 to 15, and campstate 3 is the reverse.
    /// </summary>
    public class GameRoundState : RoundState
    {
        //status
        public int campstate;	// 0-break 1-open  2-setted play1 solid3  3-setted play2 strip
        public bool fouled;		// is foul

        /// <summary>
        /// Id of the first ball the cue ball touched this shot, -1 if none yet.
        /// </summary>
        public int firsthit;

        public int firstpot;
        /// <summary>
        /// Legal target balls potted this shot; the eight counts only when it was a legal target.
        /// </summary>
        public int potcount;
        /// <summary>
        /// Blocker contacts this shot; a break that pots nothing needs at least three.
        /// </summary>
        public int blockcount;

        public bool pooledball8;
        public bool pooledball9;
        public bool pushout;//是否进行pushout
        public int pushoutPlayerId;//pushout playerid
        public bool canPushout;//下一轮是否进行推杆
        public int[] foulCount;

        /// <summary>
        /// Bit flags: 0x1 call pocket on the eight, 0x2 3D view only, 0x4 guide line; for example,
        /// 5 enables call pocket and guide line.
        /// </summary>
        public int rule;

        /// <summary>
        /// Pocket called for the eight; CheckOver compares it with targetPocket_HoleId, the pocket
        /// the eight actually entered.
        /// </summary>
        public int callPocket_HoleId;
        public int targetPocket_HoleId;
    }

    /// <summary>
    /// Replaces the map contents with the given list; a repeated BallId makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    public void SetCCBalls(IList<CCBall> bs)
    {
        if (ccballs == null)
        {
            ccballs = new Dictionary<int, CCBall>();
        }
        ccballs.Clear();
        for (int i = 0; i < bs.Count; i++)
        {
            ccballs.Add(bs[i].BallId, bs[i]);
        }
    }

    public override int getPlayerCount()
    {
        return 2;
    }
    public override int getPlayerType(int playerid)
    {
        if (playerid < not_ai_player_count)
        {
            return 0; // human
        }
        return 1;// ai 
    }
    /// <summary>
    /// Ends the game with state 4 and the other player winning; 1 - currentPlayer maps 0 to 1 and 1
    /// to 0.
    /// </summary>
    public override void setLose(RoundState rs)
    {
        rs.state = 4;
        rs.winner = 1 - rs.currentPlayer;
        if (m_Listener != null)
        {
            m_Listener.OnWin(rs.winner);
        }
    }
    public override void setWin(RoundState rs)
    {
        rs.state = 4;
        rs.winner = rs.currentPlayer;
        if (m_Listener != null)
        {
            m_Listener.OnWin(rs.winner);
        }
    }
    /// <summary>
    /// Does not change currentPlayer; it notifies the listener and sets isSwitchPlayer, which
    /// onRoundOver checks before offering a continued turn.
    /// </summary>
    public void switchPlayer(RoundState rs, PoolBall[] balls)
    {
        if (m_Listener != null)
        {
            m_Listener.SwitchPlayer();
        }
        rs.isSwitchPlayer = true;
    }

    public override void setCurrentPlayer(RoundState rs, int player)
    {
        rs.currentPlayer = player;
    }

    // 是否为目标球
    public override bool showTargetSign(RoundState state)
    {
        GameRoundState rs = (GameRoundState)state;
        // Target markers appear only once groups are assigned, that is, when campstate is neither
        // 0 nor 1.
        if (rs.campstate != 0 && rs.campstate != 1)
            return true;

        return false;
    }

    public override int getBallCount()
    {
        return 16;
    }

    public override void resetBalls(PoolBall[] balls, PoolHole[] holes)
    {
    }
    /// <summary>
    /// True when ball id is a legal target for the current player. On the break any object ball
    /// counts. On an open table the 8 counts only when balls 1 to 15 except 8 are gone.
    /// </summary>
    public override bool isAvailableTarget(RoundState state, PoolBall[] balls, int id)
    {
        GameRoundState rs = (GameRoundState)state;
        bool bs = false;
        switch (rs.campstate)
        {
            case 0:
                return id != 0;
            case 1:
                if (id == 8)
                {
                    for (int i = 1; i <= 15; i++)
                    {
                        if (i == 8) continue;
                        if (balls[i].isAvailable)
                            return false;
                    }
                    return true;
                }
                return id != 0;
            case 2:
                // bs true means the current player owns the solids.
                bs = rs.currentPlayer == 0;
                break;
            case 3:
                bs = rs.currentPlayer == 1;
                break;
        }

        if (id == 8)
        {
            // Checks the seven balls of the player's own group, where sb 1 scans 1 to 7 and sb 9
            // scans 9 to 15. For example, campstate 3 with player 0 to shoot gives bs false, so
            // the eight is legal only once 9 to 15 are all gone.
            int sb = bs ? 1 : 9;
            for (int i = 0; i < 7; i++)
            {
                if (balls[sb + i].isAvailable)
                    return false;
            }
        }
        else
        {
            if (bs)
            {
                return id >= 1 && id <= 7;
            }
            return id >= 9 && id <= 15;
        }
        // Reached only for the eight once its owner's group is cleared.
        return id != 0;
    }
    public override RoundState createRoundState() {

        // Both arrays are sized by getPlayerCount, so each has two entries.
        return new GameRoundState() { playerScore = new int[getPlayerCount()], foulCount = new int[getPlayerCount()] };
    }
    public override void resetRoundState(RoundState state)
    {
        // State values in this class: 1 after setup or a finished shot, 2 once onClick takes the
        // shot, 4 when setWin or setLose decides the game.
        state.state = 1;
        state.roundCount = 0;//记录当前该更换的玩家
        state.currentPlayer = (not_ai_player_count == 1) ? Random.Range(0, 2) : 0;
        state.winner = -1;
        state.combo = 0;
        for (int i = 0; i < state.playerScore.Length; i++)
        {
            state.playerScore[i] = 0;
        }
        state.counttime = false;
        state.totalGameTime = 0;
        state.roundTime = 0;
        state.combo = 0;
        state.potInOneBreak = 0;
        state.matchCount = 0;
        state.lastFouledPlayer = -1;
        state.isFreeBall = false;

        // The match starts in break state with no record of hits, pots, pushout, called pockets or
        // fouls.
        GameRoundState rs = (GameRoundState)state;
        rs.campstate = 0;
        rs.fouled = false;
        rs.firsthit = -1;
        rs.firstpot = -1;
        rs.potcount = 0;
        rs.blockcount = 0;
        rs.pooledball8 = false;
        rs.pooledball9 = false;
        rs.pushout = false;
        rs.pushoutPlayerId = -1;
        rs.canPushout = false;
        rs.isSwitchPlayer = false;
        rs.callPocket_HoleId = -1;
        rs.targetPocket_HoleId = -1;//击打目标球落袋的袋口
        for (int i = 0; i < rs.foulCount.Length; i++)
        {
            rs.foulCount[i] = 0;
        }

    }
    // 球出界处理
    protected void HandDestage(PoolBall[] balls)
    {
        // Only logs balls whose centre lies outside the inner table rectangle, with corners read
        // as [0] min x, [1] max x, [2] max y, [3] min y.
        for (int i = 0; i < balls.Length; i++)
        {
            if (balls[i].x < insideTableCorners[0] || balls[i].x > insideTableCorners[1] ||
                balls[i].y < insideTableCorners[3] || balls[i].y > insideTableCorners[2])
            {
                Debug.Log(" ********************  handDestage ball id=" + i);
            }
        }
    }


    /// <summary>
    /// Re-racks through the overridable resetBalls and clears the shot record; campstate is left at
    /// 0, so the next shot is again a break.
    /// </summary>
    protected void Restart(GameRoundState rs, PoolBall[] balls)
    {
        OnTip(TIP_BREAKING_RESTART, rs.currentPlayer);
        resetBalls(balls, null);
        rs.fouled = false;	// is foul
        rs.firsthit = -1;
        rs.firstpot = -1;
        rs.potcount = 0;
        rs.blockcount = 0;
        rs.combo = 0;
        rs.pooledball8 = false;
        rs.pooledball9 = false;
        rs.pushout = false;
        rs.isSwitchPlayer = false;
        rs.callPocket_HoleId = -1;
        rs.targetPocket_HoleId = -1;
    }
    /// <summary>
    /// Returns true when the game is decided. Potting the eight loses if the shot fouled, if
    /// another legal ball also dropped, or, under the call-pocket rule, if the eight entered a
    /// pocket other than the called one; otherwise it wins. The eight being gone without a pot this
    /// shot also loses.
    /// </summary>
    private bool CheckOver(GameRoundState rs, PoolBall[] balls)
    {
        // 游戏结束
        if (rs.pooledball8)
        {
            // potcount above 1 means another legal ball dropped along with the eight, which loses
            // even without a foul.
            if (rs.potcount > 1 || rs.fouled)
            {
                rs.lastFouledPlayer = rs.currentPlayer;
                setLose(rs);
            }
            else
            {
                if (IsCallPocketBall(rs) && rs.targetPocket_HoleId != rs.callPocket_HoleId)
                {
                    setLose(rs);
                    return true;
                }
                setWin(rs);
            }
            return true;
        }
        else if (!balls[8].isAvailable)
        {
            rs.lastFouledPlayer = rs.currentPlayer;
            setLose(rs);
            return true;
        }
        return false;
    }
    private void CheckCamp(GameRoundState rs)
    {
        if (rs.potcount > 0 && !rs.fouled)
        {
            // Groups are assigned from the first ball potted, and only after an unfouled shot with
            // a legal pot. For example, if player 0 pots ball 11 first, camptype 2 becomes 5 - 2 =
            // 3, giving player 1 the solids and player 0 the stripes.
            int camptype = rs.currentPlayer == 0 ? 2 : 3;
            Debug.Log("Pool:rs.currentPlayer=" + rs.currentPlayer + ", rs.firstpot=" + rs.firstpot);
            if (rs.firstpot > 8) camptype = 5 - camptype;
            Debug.Log("Pool:Camp decided, " + (camptype == 2 ? "player" : "ai") + " pot color balls");
            rs.campstate = camptype;
            if (m_Listener != null)
            {
                m_Listener.ConfirmCamp();
            }
        }
    }
    /// <summary>
    /// Returns true only when the eight drops on the break, which re-racks and passes the break to
    /// the other player.
    /// </summary>
    private bool OnRoundOver_BreakOff(GameRoundState rs, PoolBall[] balls)
    {
        if (!balls[8].isAvailable)
        {
            Restart(rs, balls);
            switchPlayer(rs, balls);
            return true;
        }
        else if (!balls[0].isAvailable || (rs.potcount == 0 && rs.blockcount < 3))
        {
            OnTip(TIP_BREAKING_ILLEGEN, rs.currentPlayer);
            rs.fouled = true;
            putBall(rs, balls, 0, -705, 0, true);
        }
        else
        {
            // A legal break opens the table; groups are chosen on a later shot.
            rs.campstate = 1;
        }
        CheckSwitchPlayer(rs, balls);

        return false;
    }
    private bool OnRoundOver_OpenCamp(GameRoundState rs, PoolBall[] balls)
    {
        if (CheckOver(rs, balls))
            return true;

        // The order matters: CheckFoul must mark fouls before CheckCamp, which assigns groups only
        // after an unfouled shot, and CheckSwitchPlayer reads the final fouled flag.
        CheckFoul(rs, balls);
        CheckCamp(rs);
        // 切换人员
        CheckSwitchPlayer(rs, balls);


        return false;
    }

    /// <summary>
    /// Later checks overwrite foulTipId, so a potted cue ball outranks a missed hit, which outranks
    /// a shot with no pot and no contact, and each of these also overwrites a bad-hit tip from
    /// onHitBall. For example, if the cue ball touches nothing and drops, the tip shown is
    /// TIP_FOUL_CUE_POT.
    /// </summary>
    protected void CheckFoul(GameRoundState rs, PoolBall[] balls)
    {
        if (rs.potcount == 0 && rs.blockcount == 0)
        {
            rs.fouled = true;
            foulTipId = TIP_FOUL_BADSTROCKE;
        }
        if (rs.firsthit == -1)
        {
            rs.fouled = true;
            foulTipId = TIP_FOUL_CUE_NOHIT;
        }
        if (!balls[0].isAvailable)
        {
            // The pocketed cue ball is put back at (0, 0) before ball in hand is granted.
            putBall(rs, balls, 0, 0, 0, false);
            rs.fouled = true;
            foulTipId = TIP_FOUL_CUE_POT;
        }
        OnTip(foulTipId, rs.currentPlayer);
        foulTipId = -1;
        // Any foul recorded this shot, including those set in onHitBall or onPotBall, gives the
        // opponent ball in hand.
        rs.isFreeBall = rs.fouled;
        if (rs.isFreeBall)
        {
            OnTip(TIP_FREEBALL, 1 - rs.currentPlayer);
        }

    }

    private void CheckSwitchPlayer(GameRoundState rs, PoolBall[] balls)
    {
        // The turn passes after a foul or when no legal ball was potted, so only an unfouled shot
        // with a legal pot keeps the shooter at the table.
        if (rs.fouled)
        {
            switchPlayer(rs, balls);
        }
        else
        {
            if (rs.potcount == 0)
            {
                switchPlayer(rs, balls);
            }
        }
    }
    private bool OnRoundOver_SureCamp(GameRoundState rs, PoolBall[] balls)
    {
        if (CheckOver(rs, balls))
            return true;
        // 犯规逻辑
        CheckFoul(rs, balls);


        // 切换人员
        CheckSwitchPlayer(rs, balls);



        return false;
    }
    /// <summary>
    /// Clears only per-shot fields; campstate, combo, pushout and the pocket ids carry over.
    /// </summary>
    protected void SetStateToNextRound(GameRoundState rs)
    {
        rs.fouled = false;	// is foul
        rs.firsthit = -1;
        rs.firstpot = -1;
        rs.potcount = 0;
        rs.blockcount = 0;
        rs.pooledball8 = false;
        rs.pooledball9 = false;
        rs.isSwitchPlayer = false;
    }
    /// <summary>
    /// Every shot ends here. A true result from a branch means the game ended or the break was
    /// restarted, so the continuation notice and per-shot reset are skipped; on a restart, Restart
    /// has already cleared those fields.
    /// </summary>
    public override void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes)
    {
        state.state = 1;
        HandDestage(balls);
        GameRoundState rs = (GameRoundState)state;
        if (rs.campstate == 0)//break
        {
            if (OnRoundOver_BreakOff(rs, balls))
                return;
        }
        else if (rs.campstate == 1)//open camp
        {
            if (OnRoundOver_OpenCamp(rs, balls))
                return;
        }
        else
        {
            if (OnRoundOver_SureCamp(rs, balls))
                return;
        }
        // switchPlayer sets isSwitchPlayer during this call, so the listener hears OnContinueTurn
        // only when the shooter keeps the table.
        if (!rs.isSwitchPlayer && m_Listener != null)
        {
            m_Listener.OnContinueTurn();//继续上一轮
        }
        SetStateToNextRound(rs);
    }
    // 提示
    public void OnTip(int tipId, int playId)
    {
        // Negative ids, such as the -1 meaning no pending foul, show nothing.
        if (tipId < 0)
            return;
        string str = string.Empty;
        string curPlayerName = GameData.Instance().poolData.GetCurPlayerDspName(playId);
        switch (tipId)
        {
            case TIP_FREEBALL:
                str = "XXX has the ball in hand".Replace("XXX", curPlayerName);
                break;
            case TIP_BREAKING:
                // A display name equal to "You" gets second-person wording.
                if (curPlayerName == "You")
                {
                    str = "You are breaking";
                }
                else
                {
                    str = "XXX's breaking".Replace("XXX", curPlayerName);
                }
                break;
            case TIP_BREAKING_ILLEGEN:
                str = "XXX made an illegal break".Replace("XXX", curPlayerName);
                break;
            case TIP_BREAKING_RESTART:
                str = "The game was restarted due to the illegal break".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_BADHIT_STRIP:
                str = "XXX failed to hit a striped ball".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_BADHIT_SLOID:
                str = "XXX failed to hit a solid-colored ball".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_CUE_POT:
                str = "XXX potted the cue ball".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_CUE_NOHIT:
                str = "The cue ball did not strike another ball".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_BADSTROCKE:
                str = "Illegal break".Replace("XXX", curPlayerName);
                break;
            case TIP_FOUL_TIMEOVER:
                str = "Time is out";
                break;
            case TIP_TURN:
                if (curPlayerName == "You")
                {
                    str = "Your turn";
                }
                else
                {
                    str = "XXX's turn".Replace("XXX", curPlayerName);
                }
                break;
            case TIP_GIVEUP_STRICK:
                str = "XXX give up the turn".Replace("XXX", curPlayerName);
                break;
            case TIP_PUSHOUT:
                str = "XXX push-out!".Replace("XXX", curPlayerName);
                break;
        }
        // An id with no matching case still sends an empty string to the listener.
        if (m_Listener != null)
        {
            m_Listener.Tip(str);
        }
    }

    /// <summary>
    /// 手放球
    /// </summary>
    public override void onPutFreeball(RoundState state, PoolBall[] balls, int ballid)
    {
        GameRoundState rs = (GameRoundState)state;

        // Placing the cue ball while still in break state opens the table.
        if (rs.campstate == 0)
        {
            rs.campstate = 1;
        }

        Debug.LogError(" on put free ball");
    }
    /// <summary>
    /// 放球
    /// 只有放球时的检查
    /// </summary>
    public override bool checkFreeballArea(RoundState state, PoolBall ball0)
    {
        // The whole ball, its centre plus or minus BALL_RADIUS, must lie inside freeAreaCorners
        // during the break and inside the table rectangle otherwise; touching an edge exactly
        // still passes.
        float radius = BALL_RADIUS;
        float px = ball0.x;
        float py = ball0.y;
        GameRoundState rs = (GameRoundState)state;
        if (rs.campstate == 0)
        {
            if (px - radius < freeAreaCorners[0] || px + radius > freeAreaCorners[1] ||
                py + radius > freeAreaCorners[2] || py - radius < freeAreaCorners[3])
            {
                return false;
            }
        }
        else if (px - radius < insideTableCorners[0] || px + radius > insideTableCorners[1] ||
                 py + radius > insideTableCorners[2] || py - radius < insideTableCorners[3])
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Pushes a ball that crosses a cushion back so it just touches it, but only where the ball
    /// lies wholly within a straight span from insideBorder: [0] and [1] bound y for the x-edge
    /// cushions, and [2] to [5] give two x spans for the y-edge ones. For example, a ball past the
    /// min-x edge with its y span inside those limits gets x = insideTableCorners[0] + radius.
    /// </summary>
    public override void checkBallPosition(PoolBall ball)
    {
        float radius = BALL_RADIUS;
        float x = ball.x;
        float y = ball.y;
        if (x - radius < insideTableCorners[0])
        {
            if (y + radius < insideBorder[0] && y - radius > insideBorder[1])
            {
                ball.x = radius + insideTableCorners[0];
            }
        }
        else if (x + radius > insideTableCorners[1])
        {
            if (y + radius < insideBorder[0] && y - radius > insideBorder[1])
            {
                ball.x = -radius + insideTableCorners[1];
            }
        }

        if (y + radius > insideTableCorners[2])
        {
            if (x - radius > insideBorder[2] && x + radius < insideBorder[3] ||
                x - radius > insideBorder[4] && x + radius < insideBorder[5])
            {
                ball.y = -radius + insideTableCorners[2];
            }
        }
        else if (y - radius < insideTableCorners[3])
        {
            if (x - radius > insideBorder[2] && x + radius < insideBorder[3] ||
                x - radius > insideBorder[4] && x + radius < insideBorder[5])
            {
                ball.y = radius + insideTableCorners[3];
            }
        }
    }

    /// <summary>
    /// Returns true only for a legal target. firstpot keeps the first non-cue ball potted even if
    /// it was illegal, and CheckCamp picks groups from it; a pocketed cue ball or an illegal eight
    /// is a foul.
    /// </summary>
    public override bool onPotBall(RoundState state, int ballid, PoolBall[] balls, PoolHole hole)
    {
        GameRoundState rs = (GameRoundState)state;
        bool ksb = false;
        if (ballid != 0)
        {
            if (rs.firstpot < 0)
            {
                rs.firstpot = ballid;
            }
            if (isAvailableTarget(state, balls, ballid))
            {
                rs.potcount++;
                rs.combo++;
                ksb = true;
            }

            if (ballid == 8)
            {
                if (!isAvailableTarget(state, balls, 8))
                {
                    rs.fouled = true;
                }
                rs.pooledball8 = true;
                // Pocket the eight entered, checked against the called pocket in CheckOver.
                rs.targetPocket_HoleId = hole.id;
            }
        }
        else
        {
            rs.fouled = true;
        }

        if (m_Listener != null)
        {
            m_Listener.OnPotBall(balls[ballid]);
        }
        return ksb;
    }

    /// <summary>
    /// Resets the rule fields as resetRoundState does, but leaves currentPlayer, scores, timers and
    /// the base RoundState fields untouched.
    /// </summary>
    public override void newMatch(RoundState state, PoolBall[] balls, PoolHole[] holes)
    {
        GameRoundState rs = (GameRoundState)state;
        rs.campstate = 0;						// 0-break 1-open  2-setted play1 solid3  3-setted play2 strip
        rs.fouled = false;	// is foul

        rs.firsthit = -1;
        rs.firstpot = -1;
        rs.potcount = 0;
        rs.blockcount = 0;
        rs.pooledball8 = false;
        rs.pooledball9 = false;
        rs.pushout = false;
        rs.pushoutPlayerId = -1;
        rs.canPushout = false;
        for (int i = 0; i < rs.foulCount.Length; i++)
        {
            rs.foulCount[i] = 0;
        }
    }

    public override void onHitBall(RoundState state, int ballid1, int ballid2, PoolBall[] balls)
    {
        if (ballid1 != 0 && ballid2 != 0)
            return;
        GameRoundState rs = (GameRoundState)state;
        // Only collisions involving the cue ball pass the check above, so firstHitInt becomes the
        // other ball's id.
        int firstHitInt = ballid1;
        if (firstHitInt == 0)
        {
            firstHitInt = ballid2;
        }
        // Only the first contact of the shot is judged; firsthit starts at -1.
        if (rs.firsthit <= 0)//第一次击打目标球
        {
            rs.firsthit = firstHitInt;//记录击打了哪个球1
            if (!isAvailableTarget(state, balls, firstHitInt))//击打非目标球
            {
                rs.fouled = true;
                // The tip names the group the shooter should have hit: in campstate 2 player 0
                // owns the solids, and in 3 player 1 does.
                if (rs.campstate == 2)
                {
                    foulTipId = rs.currentPlayer == 0 ? TIP_FOUL_BADHIT_SLOID : TIP_FOUL_BADHIT_STRIP;
                }
                else if (rs.campstate == 3)
                {
                    foulTipId = rs.currentPlayer == 1 ? TIP_FOUL_BADHIT_SLOID : TIP_FOUL_BADHIT_STRIP;
                }
                else
                {
                    foulTipId = TIP_FOUL_BADSTROCKE;
                }
            }
        }
    }
    public override void onHitBlocker(RoundState roundstate, int ballid, int blockerid, PoolBall[] balls, PoolBlocker[] blockers)
    {
        GameRoundState rs = (GameRoundState)roundstate;
        // Every contact counts, including repeated hits by the same ball.
        rs.blockcount++;
    }

    public bool isUnderlineFreeball(RoundState state)
    {
        GameRoundState rs = (GameRoundState)state;
        // Ball in hand is limited to the break area only in break state, the same state in which
        // checkFreeballArea uses freeAreaCorners.
        return rs.campstate == 0;
    }

    public override void onClick(RoundState state, PoolBall[] balls)
    {
        // Taking the shot moves state to 2 and ends any ball in hand.
        state.state = 2;
        state.isFreeBall = false;
    }
    public override void onTimeOver(RoundState state, PoolBall[] balls)
    {
        // Passes the turn without going through onRoundOver, so no foul or ball in hand is
        // recorded; if the table is still in break state, the opponent is told it is their break.
        GameRoundState rs = (GameRoundState)state;
        OnTip(TIP_FOUL_TIMEOVER, state.currentPlayer);
        if (rs.campstate == 0)
        {
            OnTip(TIP_BREAKING, 1 - state.currentPlayer);
        }
        switchPlayer(state, balls);
        SetStateToNextRound(rs);
    }

    /// <summary>
    /// push out
    /// </summary>
    public void onPushOut(RoundState state)
    {
        // Records who pushed out and shows the tip; it neither switches player nor ends the shot.
        GameRoundState rs = (GameRoundState)state;
        rs.pushout = true;
        rs.pushoutPlayerId = rs.currentPlayer;
        OnTip(TIP_PUSHOUT, state.currentPlayer);
    }

    /// <summary>
    /// give up strike and restart
    /// </summary>
    /// <param name="state"></param>
    /// <param name="balls"></param>
    public virtual void giveUpStrick(RoundState state, PoolBall[] balls)
    {
        GameRoundState rs = (GameRoundState)state;
        // Passes the turn and clears the shot record, as onTimeOver does but without the break
        // tip.
        OnTip(TIP_GIVEUP_STRICK, state.currentPlayer);
        switchPlayer(state, balls);
        SetStateToNextRound(rs);
    }
    /// <summary>
    /// 是否有辅助线
    /// </summary>
    public bool IsHasGuidLine(RoundState state)
    {
        GameRoundState rs = (GameRoundState)state;

        int rule = rs.rule;
        return (rule & 0x0004) > 0;
    }
    /// <summary>
    /// 是否只能3D视图
    /// </summary>
    public bool IsOnlyIn3dView(RoundState state)
    {
        GameRoundState rs = (GameRoundState)state;

        int rule = rs.rule;
        return (rule & 0x0002) > 0;
    }
    /// <summary>
    /// 是否打叫袋球
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public bool IsCallPocketBall(RoundState state)
    {
        GameRoundState rs = (GameRoundState)state;

        int rule = rs.rule;
        return (rule & 0x0001) > 0;
    }

    /// <summary>
    /// The static forms read the same bits from a raw rule value, without a round state.
    /// </summary>
    public static bool IsOnlyIn3dView(int rule)
    {
        return (rule & 0x0002) > 0;
    }

    public static bool IsCallPocketBall(int rule)
    {
        return (rule & 0x0001) > 0;
    }
    public static bool IsHasGuidLine(int rule)
    {
        return (rule & 0x0004) > 0;
    }
    public static string Get_RuleDsp(int rule)
    {
        // Only the call-pocket bit changes the text, so rule 2 or rule 4 both yield Standard.
        if (IsCallPocketBall(rule))
        {
            return "Call pocket on 8-ball";
        }
        else
        {
            return "Standard";
        }
    }
}
