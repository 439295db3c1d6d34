using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Headless play: the table, a rule and an AI joined as PoolCtr.StartGame joins them, with the
/// physics stepped until the balls stop and the rule has decided the turn.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Stands where PoolCtr listens to the rule; an offline switch hands the table over as
    /// PoolCtr._SwitchPlayer does.
    /// </summary>
    class Listener : RuleListener
    {
        public RoundState rs;
        public int switches;
        public int continues;
        public void OnPotBall(PoolBall ball) { }
        public void OnRoundOver() { }
        public void ConfirmCamp() { }
        public void SwitchPlayer() { switches++; rs.currentPlayer = 1 - rs.currentPlayer; rs.combo = 0; }
        public void OnWin(int playId) { }
        public void Tip(string dsp) { }
        public void OnContinueTurn() { continues++; }
    }

    PoolTable table = new PoolTable();
    Listener listener = new Listener();

    VSRule.GameRoundState Rs
    {
        get { return (VSRule.GameRoundState)table.getRoundState(); }
    }

    /// <summary>
    /// StartGame's order: the rule gets its listener, the table the rule, then the rack.
    /// </summary>
    void Start(PoolRule rule)
    {
        GameData.Load();
        rule.SetListener(listener);
        table.setRule(rule);
        table.reset();
        listener.rs = table.getRoundState();
    }

    /// <summary>
    /// An open table with only the given balls left, each at its x,y.
    /// </summary>
    void SetUp(params float[] idXY)
    {
        for (int i = 1; i < table.balls.Length; i++)
        {
            table.balls[i].isAvailable = false;
            table.balls[i].SetVisible(false);
        }
        for (int k = 0; k < idXY.Length; k += 3)
        {
            PoolBall ball = table.balls[(int)idXY[k]];
            ball.isAvailable = true;
            ball.SetVisible(true);
            ball.SetPosition(idXY[k + 1], idXY[k + 2]);
        }
        Rs.campstate = PoolRule.CAMP_STATE_OPEN;
    }

    /// <summary>
    /// Frames of 1/60 s, as Round_RunningState ticks the table, until the shot is over.
    /// </summary>
    void Shoot(float strength, float angle)
    {
        table.click(strength, 0, 0, angle);
        Assert.Equal(PoolRule.STATE_RUNNING, Rs.state);
        for (int i = 0; i < 60 * 60 && Rs.state == PoolRule.STATE_RUNNING; i++)
        {
            table.tick(1f / 60f);
        }
        Assert.Equal(PoolRule.STATE_WAITING, Rs.state);
        for (int i = 0; i < table.balls.Length; i++)
        {
            Assert.False(table.balls[i].isAvailable && table.balls[i].IsMoving());
        }
    }

    [Fact]
    public void BreakRunsUntilTheBallsStopAndTheRuleDecidesTheTurn()
    {
        Start(new EightBallVsRule());
        Assert.Equal(16, table.getAvailableBallCount());
        Assert.Equal(-705f, table.balls[0].x);
        Assert.Equal(0, Rs.currentPlayer);

        Shoot(GameData.Instance().poolData.GetCueStrength(Var.DEFAULT_CUE_ID, 1f), 0);

        Assert.Equal(1, listener.switches + listener.continues);
        Assert.Equal(listener.switches, Rs.currentPlayer);
        Assert.True(table.getAvailableBallCount() < 16 || listener.switches == 1);
    }

    /// <summary>
    /// The AI, set to its top level as PoolCtr._Reset does from the player's level, cuts ball 1
    /// into the top right pocket; a legal pot keeps the turn.
    /// </summary>
    [Fact]
    public void AiPotsABallInFrontOfAPocketAndKeepsTheTurn()
    {
        EightBallVsRule rule = new EightBallVsRule();
        Start(rule);
        SetUp(0, 500, 150, 1, 800, 300, 8, -500, -300);
        // The AI reads the rule and table through its PoolCtr, which StartGame would have set.
        Engine.Reset();
        PoolCtr poolCtr = new GameObject("PoolCtr").AddComponent<PoolCtr>();
        typeof(PoolCtr).GetField("m_PoolRule", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(poolCtr, rule);
        typeof(PoolCtr).GetField("m_PoolTable", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(poolCtr, table);
        PoolAI8Ball ai = new PoolAI8Ball(poolCtr);
        ai.SetAILv(false, 20, Var.MAX_STRENGTH);

        ai.think(Rs, table.balls, false);
        Assert.Equal(2, ai.GetTargetPocketId());
        Shoot(ai.getStrength(), ai.getAngle());

        Assert.False(table.balls[1].isAvailable);
        Assert.True(table.balls[0].isAvailable);
        Assert.Equal(1, listener.continues);
        Assert.Equal(0, Rs.currentPlayer);
        Assert.False(Rs.isFreeBall);
    }

    /// <summary>
    /// Ball 1 is hit along the middle of the table into the far cushion and stays out of the
    /// pockets: a legal shot without a pot passes the turn, with no ball in hand.
    /// </summary>
    [Fact]
    public void MissPassesTheTurn()
    {
        Start(new EightBallVsRule());
        SetUp(0, -400, 0, 1, 0, 0, 8, -500, 300);

        Shoot(2000, 0);

        Assert.True(table.balls[1].isAvailable);
        Assert.Equal(1, listener.switches);
        Assert.Equal(1, Rs.currentPlayer);
        Assert.False(Rs.isFreeBall);
    }

    /// <summary>
    /// The cue ball sent into the top right pocket is a foul: it comes back to the table and the
    /// opponent gets the ball in hand.
    /// </summary>
    [Fact]
    public void ScratchGivesTheOpponentBallInHand()
    {
        Start(new EightBallVsRule());
        SetUp(0, 900, 400, 1, -300, 200, 8, -500, -300);

        Shoot(1500, MathUtil.Atan2(530.3f - 400, 1025.6f - 900));

        Assert.True(table.balls[0].isAvailable);
        Assert.Equal(1, listener.switches);
        Assert.Equal(1, Rs.currentPlayer);
        Assert.True(Rs.isFreeBall);
    }

    /// <summary>
    /// After a legal 9-ball break the shooter may push out (PoolCtr._OnPushOut): a shot that hits
    /// no ball is then no foul, and the turn passes without ball in hand.
    /// </summary>
    [Fact]
    public void NineBallPushOutIsNoFoulAndPassesTheTurn()
    {
        NineBallVsRule rule = new NineBallVsRule();
        Start(rule);
        SetUp(0, -400, 0, 1, 400, 300, 9, 400, -300);
        Rs.canPushout = true;

        rule.onPushOut(Rs);
        Shoot(1500, 180);

        Assert.True(table.balls[1].isAvailable);
        Assert.Equal(1, listener.switches);
        Assert.Equal(1, Rs.currentPlayer);
        Assert.False(Rs.isFreeBall);
    }
}
