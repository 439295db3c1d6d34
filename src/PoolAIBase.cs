using System;
using UnityEngine;

public class PoolAIBase : PoolAI
{
    /// <summary>
    /// Skill tier 0, 1 or 2, set by SetAILv. Below 2, think jitters the chosen shot through
    /// adjustDifficulty and skips its cushion tiers.
    /// </summary>
    private int difficulty = 2;
    /// <summary>
    /// Cap applied by getStrength. It stays 0 until SetAILv is called, so before that any positive
    /// strength reads as 0.
    /// </summary>
    private float maxStrength;
    /// <summary>
    /// Index of the ball that checkRoad last found in the cue ball's path; checkStraightShot reads
    /// it right after a failed checkRoad to pick which way to turn. It is written only when a ball
    /// blocks, so a cushion block leaves the previous value.
    /// </summary>
    private int blocker;
    /// <summary>
    /// Set by thinkFreeball so the many think calls of its placement search don't log.
    /// </summary>
    private bool ignoreLog;
    /// <summary>
    /// Tier reached by the last think: 3 straight pot, 2 pot off a cushion, 1 hit directly or off a
    /// cushion, 0 aim at a ball without a path check, -1 for a random shot or when no remaining
    /// tier could beat maxlevel.
    /// </summary>
    private int level;
    private int target;
    /// <summary>
    /// Pocket number j / 3 of the chosen hole aim point, so each run of three entries in
    /// quickholesPosition shares one pocket; it stays -1 until a pot is chosen or the controller
    /// picks a pocket.
    /// </summary>
    private int targetPocketId = -1;
    /// <summary>
    /// Cosine of the cut angle of the accepted pot; think keeps the candidate with the larger
    /// value, that is, the straighter cut.
    /// </summary>
    private float cosda;
    public float angle;
    /// <summary>
    /// Output power. think starts it at Var.MAX_STRENGTH, and only the pot tiers replace it with a
    /// computed value.
    /// </summary>
    private float strength;
    /// <summary>
    /// Hit distance from the last level-1 think, which thinkFreeball compares across placements.
    /// </summary>
    private float score;
    /// <summary>
    /// Cue-ball placement chosen by thinkFreeball, returned by getTarX and getTarY.
    /// </summary>
    private float tarx;
    private float tary;
    /// <summary>
    /// Best tier found so far in thinkFreeball's search; think returns level -1 once only tiers
    /// below it remain. thinkFreeball sets it back to -1 at the end so later plain think calls run
    /// every tier.
    /// </summary>
    private int maxlevel;
    /// <summary>
    /// Scratch outputs of the check* methods. A rejected candidate can still overwrite some of
    /// them, so callers copy them only right after a success.
    /// </summary>
    private float targetCosda;
    private float targetStrength;
    private float targetAngle;
    private float targetTarx;
    private float targetTary;

    /// <summary>
    /// Requests that HandleThink reads after the search. EnterThink clears them and nothing in this
    /// class sets them true; derived classes can, through these protected fields or an override of
    /// CheckPushOut.
    /// </summary>
    protected bool pushout;
    protected bool giveUp;

    public float aimAngle; // 瞄准角度
    public float aiStrength; // 本杆力量

    public float pitch; // 杆子仰角
    public float targetPitch; // 现在要杆子给的仰角
    public int targetHoleId; // 目标进球洞

    /// <summary>
    /// Keeps the controller for rule, table and ball access, and gives this AI its own state
    /// manager.
    /// </summary>
    public PoolAIBase(PoolCtr poolCtr)
    {
        m_PoolCtr = poolCtr;
        m_AIStateMgr = new AIStateMgr();
    }

    public AIStateMgr m_AIStateMgr;
    public PoolCtr m_PoolCtr;

    /// <summary>
    /// Sixteen values that checkFreeballPot reads as four segments of (p1x, p1y, p2x, p2y).
    /// </summary>
    static float[] quickblockersPosition = new float[]{
           -990.6f, -432.2f,
           -990.6f, 432.2f,
           -927.5f, 495.3f,
           927.5f, 495.3f,
           990.6f, 432.2f,
           990.6f, -432.2f,
           927.5f,-495.3f,
           -927.5f,-495.3f,
    };
    private static float halfR = 14.2875f;
    /// <summary>
    /// Eighteen (x, y) aim points read in pairs. Entry j belongs to pocket j / 3, and each pocket
    /// has one point followed by two points shifted by multiples of halfR.
    /// </summary>
    public static float[] quickholesPosition = new float[]
    {
            -990.6f,                   495.3f,
            -990.6f-halfR,     495.3f-halfR*2,
            -990.6f+halfR*2,           495.3f+halfR,
             0,                        495.3f,
            0-halfR*2,          495.3f+halfR,
            0+halfR*2,                 495.3f+halfR,
             990.6f,                   495.3f,
             990.6f+halfR*2,           495.3f-halfR,
             990.6f-halfR,      495.3f+halfR*2,
             990.6f,                   -495.3f,
             990.6f+halfR*2,           -495.3f+halfR,
             990.6f-halfR,      -495.3f-halfR*2,
             0,                        -495.3f,
             0+halfR*2,                 -495.3f-halfR,
             0-halfR*2,          -495.3f-halfR,
             -990.6f,                   -495.3f,
             -990.6f+halfR,     -495.3f-halfR*2,
             -990.6f-halfR*2,           -495.3f+halfR,
    };

    /// <summary>
    /// Six cushion segments of four values (p1x, p1y, p2x, p2y), used by checkRoadWithBlocker and
    /// Test.
    /// </summary>
    static float[] blockersPosition = new float[]
    {
            -927.5f,495.3f,-75.1f,495.3f,
            75.1f,495.3f,927.5f,495.3f,
            990.6f,432.2f,990.6f,-432.2f,
            927.5f,-495.3f,75.1f,-495.3f,
            -75.1f,-495.3f,-927.5f,-495.3f,
            -990.6f,-432.2f,-990.6f,432.2f,

    };

    /// <summary>
    /// Runs the tiers in order and returns at the first one that finds a candidate, leaving level,
    /// target and angle set, plus strength and targetPocketId for pots. With isTargetPocketPicked,
    /// only the three aim points of targetPocketId are tried. Between tiers, a maxlevel of 3, 2 or
    /// 1 makes it return with level -1, because the free-ball search already holds a result no
    /// lower tier could beat.
    /// </summary>
    public virtual void think(RoundState roundstate, PoolBall[] balls, bool isTargetPocketPicked)
    {
        strength = Var.MAX_STRENGTH;
        // Inverted flag: true while nothing has been accepted, set false by the first candidate.
        bool found = true; //未找到
        // This local shadows the field; only the level-1 returns copy it into this.score.
        float score = 0;
        int target = 0;
        int targethole = 0;
        for (int i = 1; i < balls.Length; i++)
        {
            if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundstate, balls, i))
            {
                for (int j = 0; j < quickholesPosition.Length / 2; j++)
                {
                    if (isTargetPocketPicked)
                        if (j / 3 != targetPocketId)
                        {
                            continue;
                        }
                    float sd = checkStraightPot(balls, i, j);
                    if (sd >= 0)
                    {
                        // The first candidate is always taken; later ones replace it only with a
                        // larger cut cosine. For example, a held cosda of 0.6 gives way to a
                        // targetCosda of 0.9.
                        if (found || cosda < targetCosda)
                        {
                            found = false;
                            score = sd;

                            strength = targetStrength;
                            angle = targetAngle;
                            cosda = targetCosda;

                            targethole = j;
                            target = i;

                            if (!isTargetPocketPicked)
                            {
                                // Records the pocket of the chosen aim point (j = 7 gives pocket
                                // 2) so GetTargetPocketId can report it.
                                targetPocketId = j / 3;
                            }
                        }
                    }
                }
            }
        }

        // A straight pot exists, so tier 3 is committed; players below the top skill tier get
        // their angle and strength perturbed.
        if (!found)
        {
            level = 3;
            this.target = target;
            if (!ignoreLog)
                Debug.Log(" try potting ball" + target
                        + " into hole=" + targethole);
            if (difficulty < 2)
            {
                adjustDifficulty();
            }

            return;
        }
        // Inside thinkFreeball a tier-3 placement is already held, and nothing lower can replace
        // it.
        if (maxlevel >= 3)
        {
            level = -1;
            return;
        }
        // Pots off a cushion are only tried at the top skill tier.
        if (difficulty >= 2)
        {
            // test anti-potting
            for (int i = 1; i < balls.Length; i++)
            {
                if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundstate, balls, i))
                {
                    for (int j = 0; j < quickholesPosition.Length / 2; j++)
                    {
                        if (isTargetPocketPicked)
                            if (j / 3 != targetPocketId)
                            {
                                continue;
                            }
                        float sd = checkPotByBlocker(balls, i, j);
                        if (sd >= 0)
                        {
                            if (found || cosda < targetCosda)
                            {
                                found = false;
                                score = sd;

                                strength = targetStrength;
                                angle = targetAngle;
                                cosda = targetCosda;

                                target = i;
                                targethole = j;
                                if (!isTargetPocketPicked)
                                {
                                    targetPocketId = j / 3;
                                }
                            }
                        }
                    }
                }
            }
            // A cushion pot was found, so tier 2 is committed with the pot's strength, angle and
            // pocket.
            if (!found)
            {
                level = 2;
                this.target = target;
                if (difficulty < 2)
                {
                    adjustDifficulty();
                }

                if (!ignoreLog)
                    Debug.Log("Try potting ball " + target
                            + "into hole" + targethole
                            + " by hit block once.");
                return;
            }
        }
        if (maxlevel >= 2)
        {
            level = -1;
            return;
        }
        // Hook called before the hit tiers; its body is empty in this class.
        CheckPushOut(roundstate, balls, isTargetPocketPicked); // 临界球判断
        for (int i = 1; i < balls.Length; i++)
        {
            if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundstate, balls, i))
            {
                // With the path check this returns the distance to the ball, or the distance along
                // an aim turned around a blocker, or -1 when no aim works.
                float s = checkStraightShot(balls, i, true);
                if (s > 0)
                {
                    // Keeps the reachable ball with the shortest travel along its aim.
                    if (found || s < score)
                    {
                        found = false;

                        score = s;
                        angle = targetAngle;
                        target = i;
                    }
                }
            }
        }
        if (!found)
        {
            level = 1;
            this.score = score;
            this.target = target;
            if (difficulty < 2)
            {
                adjustDifficulty();
            }
            if (!ignoreLog)
                Debug.Log("Try hitting ball " + target + " directly");
            return;
        }
        // A one-cushion hit is tried only when no direct hit was found, and only at the top skill
        // tier.
        if (difficulty >= 2)
        {
            // test shot by blocker
            for (int i = 1; i < balls.Length; i++)
            {
                if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundstate, balls, i))
                {
                    float s = checkShotByBlocker(balls, i);
                    if (s > 0)
                    {
                        if (found || s < score)
                        {
                            found = false;

                            score = s;
                            angle = targetAngle;
                            target = i;
                        }
                    }
                }
            }
            if (!found)
            {
                level = 1;
                this.score = score;
                this.target = target;
                if (difficulty < 2)
                {
                    adjustDifficulty();
                }

                if (!ignoreLog)
                    Debug.Log("Try hitting ball " + target
                            + " by hit block once.");
                return;
            }
        }
        if (maxlevel >= 1)
        {
            level = -1;
            return;
        }
        // Last tier before random: aim at the centre of the nearest legal ball and ignore anything
        // in between.
        level = 0;
        for (int i = 1; i < balls.Length; i++)  // 此处i=1白球不用检查
        {
            if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundstate,
                    balls, i))
            {
                float s = checkStraightShot(balls, i, false);
                if (s > 0)
                {
                    if (found || s < score)
                    {
                        found = false;

                        score = s;
                        angle = targetAngle;
                        target = i;
                    }
                }
            }
        }
        if (!found)
        {
            Debug.Log("Try hitting ball " + target);
            return;
        }
        // Reached only when no ball passed isAvailableTarget, or every legal ball sits at distance
        // 0 from the cue ball.
        level = -1;
        RandomShoot(roundstate, balls, isTargetPocketPicked);
    }

    public virtual void CheckPushOut(RoundState roundstate, PoolBall[] balls, bool isTargetPocketPicked)
    {
    }

    /// <summary>
    /// Draws a random angle in [0, 360) and leaves strength and level as the caller set them.
    /// </summary>
    public virtual void RandomShoot(RoundState roundstate, PoolBall[] balls, bool isTargetPocketPicked)
    {

        angle = UnityEngine.Random.value * (360);
        Debug.Log("No available target, Random click");
    }

    public virtual float getAngle()
    {
        return angle;
    }

    /// <summary>
    /// Clamps in place, so the strength field itself is lowered, not only the returned value.
    /// </summary>
    public virtual float getStrength()
    {
        if (strength > maxStrength)
        {
            strength = maxStrength;
        }
        return strength;
    }

    /// <summary>
    /// Chooses both where to place the cue ball and the shot from there. A behind-line free ball
    /// first tries a placement straight behind a pottable ball; otherwise it samples placements and
    /// keeps the one whose think result ranks best. The cue ball is moved during the search and
    /// restored at the end.
    /// </summary>
    public virtual void thinkFreeball(RoundState roundstate, PoolBall[] balls,bool isTargetPocketPicked)
    {
        strength = Var.MAX_STRENGTH;
        bool found = true; //未找到
        float score = 0;
        int target = 0;

        VSRule vsRule = m_PoolCtr.M_PoolRule as VSRule;
        RoundState roundStateNow = m_PoolCtr.M_PoolTable.getRoundState();
        // Behind-line free ball: try placing the cue ball on the line from a hole through a legal
        // ball. A success returns at once with tarx, tary, angle and strength set.
        if (vsRule.isUnderlineFreeball(roundStateNow))
        {
            for (int i = 1; i < balls.Length; i++)
            {
                if (balls[i].isAvailable && m_PoolCtr.M_PoolRule.isAvailableTarget(roundStateNow, balls, i))
                {
                    for (int j = 0; j < quickholesPosition.Length / 2; j++)
                    {
                        if (isTargetPocketPicked)
                            if (j / 3 != targetPocketId)
                            {
                                continue;
                            }
                        float sd = checkFreeballPot(balls, i, j);
                        if (sd >= 0)
                        {
                            // Unlike think, this ranks candidates by the ball-to-hole distance
                            // that checkFreeballPot returns, and the smaller one wins.
                            if (found || sd < score)
                            {
                                found = false;

                                score = sd;
                                strength = targetStrength;
                                angle = targetAngle;
                                tarx = targetTarx;
                                tary = targetTary;
                                target = i;
                                if (!isTargetPocketPicked)
                                {
                                    targetPocketId = j / 3;
                                }
                            }
                        }
                    }
                }
            }

            if (!found)
            {
                Debug.Log("Try potting ball " + target);
                return;
            }
        }

        int times = 0;
        maxlevel = -1;
        float maxcosda = 0;
        float maxstrength = 0;
        float maxangle = 0;
        float maxscore = 0;
        // Saved because every think call can overwrite targetPocketId; the value of the winning
        // sample is restored after the loop.
        int maxPocketId = targetPocketId;
        // Original cue position, written back once the search has finished moving balls[0].
        float cbX = balls[0].x;
        float cbY = balls[0].y;
        // Sampling width: x = random * width - 1170 spans [-1170, 1162) normally and [-1170, -625)
        // for a behind-line free ball.
        float cueBallStepWidth = 2332f;
        if (vsRule.isUnderlineFreeball(roundStateNow))
        {
            cueBallStepWidth = 545f;
        }
        ignoreLog = true;
        // Stops after 30 samples in a row bring no improvement, because each improvement resets
        // times to 0. Positions that canPut rejects are redrawn without counting.
        while (times < 30)
        {
            float x = UnityEngine.Random.value * cueBallStepWidth - 1170;
            float y = UnityEngine.Random.value * 1120f - 550f;

            if (!vsRule.canPut(balls, 0, x, y))
                continue;

            balls[0].x = x;
            balls[0].y = y;
            // The cue ball is moved in the caller's array so think evaluates shots from the sample
            // point. maxlevel, set by earlier winners, lets think stop early.
            think(roundStateNow, balls, isTargetPocketPicked);
            bool notfound = false;
            // A sample wins if its tier beats the best so far, or ties at tier 2 with a larger cut
            // cosine, or ties at tier 1 with a shorter hit distance; ties at other tiers keep the
            // older sample. Level -1 never beats the starting maxlevel of -1.
            if (!found || level > maxlevel)
            {
                notfound = true;
            }
            else if (level == maxlevel)
            {
                if (level == 2 && cosda > maxcosda)
                {
                    notfound = true;
                }
                else if (level == 1 && this.score < maxscore)
                {
                    notfound = true;
                }
            }
            if (notfound)
            {
                found = true;
                maxlevel = level;
                maxcosda = cosda;
                maxscore = this.score;
                maxstrength = strength;
                maxangle = angle;
                maxPocketId = targetPocketId;
                target = this.target;
                tarx = x;
                tary = y;
                times = 0;
                Debug.Log("angle=" + angle);
            }
            else
            {
                times++;
            }

        }
        // The winning strength is raised by a quarter, so 40 becomes 50.
        strength = maxstrength*1.25f;
        angle = maxangle;
        ignoreLog = false;
        targetPocketId = maxPocketId;
        balls[0].x = cbX;
        balls[0].y = cbY;

        Debug.Log("Freeball got level " + maxlevel);
        if (maxlevel == 1)
        {
            Debug.Log("Try hitting ball " + target);
        }
        else if (maxlevel >= 2)
        {
            Debug.Log("Try potting ball " + target);
        }
        // Reset so later calls to think are not cut short.
        maxlevel = -1;
        if (maxangle == 0 && !found)
            RandomShoot(roundstate, balls, isTargetPocketPicked);
    }

    public float getTarX()
    {
        return tarx;
    }

    public float getTarY()
    {
        return tary;
    }

    /// <summary>
    /// Maps the player level to difficulty: 3 gives 0, 12 gives 1, 20 or more gives 2. It also
    /// stores the strength cap used by getStrength.
    /// </summary>
    public void SetAILv(bool isNetVs, int playerLv, float maxStrength)
    {
        if (playerLv < 5)
        {
            difficulty = 0;
        }
        else if (playerLv < 20)
        {
            difficulty = 1;
        }
        else
        {
            difficulty = 2;
        }
        this.maxStrength = maxStrength;
    }

    /// <summary>
    /// Hands this AI to the state manager's Reset.
    /// </summary>
    public void Reset()
    {
        m_AIStateMgr.Reset(this);
    }

    public void Update()
    {
        m_AIStateMgr.Update();
    }

    /// <summary>
    /// Difficulty 0 shifts angle by a random amount in [-0.4, 0.4), difficulty 1 by one in [-0.2,
    /// 0.2). Strength grows by 10% in both cases, and getStrength may still cap it.
    /// </summary>
    private void adjustDifficulty()
    {
        if (difficulty == 0)
        {
            angle += UnityEngine.Random.value * 0.8f - 0.4f;
        }
        else
        {
            angle += UnityEngine.Random.value * 0.4f - 0.2f;
        }
        strength *= 1.1f;
    }

    /// <summary>
    /// Finds a cue-ball placement on the line from aim point hole through ball ind, behind the
    /// ball, and a shot from there. It sets targetTarx, targetTary, targetAngle and targetStrength,
    /// and returns the ball-to-hole distance, or -1 if the ball's path is blocked or there is no
    /// room.
    /// </summary>
    protected float checkFreeballPot(PoolBall[] balls, int ind, int hole)
    {
        PoolBall ball = balls[ind];
        float holex = quickholesPosition[hole * 2];
        float holey = quickholesPosition[hole * 2 + 1];

        float dx = holex - ball.x;
        float dy = holey - ball.y;
        float len = Mathf.Sqrt(dx * dx + dy * dy);
        // The ball's own path to the hole must be clear of every ball except the cue ball and of
        // all cushion segments.
        if (!checkRoad1(balls, holex, holey, ind, len))
        {
            return -1;
        }

        float where = -1;

        // Unit vector from the hole through the ball and beyond, the direction in which the cue
        // ball is placed.
        float cos = -dx / len;
        float sin = -dy / len;

        // Twice the cue ball's scale, used as the contact distance against every other ball.
        float r = balls[0].scale * 2;
        for (int l = 1; l < balls.Length; l++)
        {
            if (l == ind || (balls[l].isAvailable==false))
            {
                continue;
            }
            // Distance along the placement ray at which a cue ball would touch ball l; the nearest
            // such ball limits how far back the cue ball can go.
            float l1 = calcAimTargetWith(cos, sin, balls[l].x - balls[ind].x,
            balls[l].y - balls[ind].y, r);
            if (l1 > 0)
            {
                if (where < 0 || l1 < where)
                    where = l1;
            }
        }

        r = balls[0].scale;
        for (int i = 0; i < quickblockersPosition.Length / 4; i++)
        {
            float p1x = quickblockersPosition[i * 4];
            float p1y = quickblockersPosition[i * 4 + 1];
            float p2x = quickblockersPosition[i * 4 + 2];
            float p2y = quickblockersPosition[i * 4 + 3];
            float diffx = p2x - p1x;
            float diffy = p2y - p1y;
            float l11 = Mathf.Sqrt(diffx * diffx + diffy * diffy);
            float x = diffx / l11;
            float y = diffy / l11;
            // Segment normal of length r, flipped below so it faces along the ray; the test then
            // follows the cue ball's leading edge toward the segment.
            float dx1 = y * r;
            float dy1 = -x * r;
            if (dx1 * cos + dy1 * sin < 0)
            {
                dx1 = -dx1;
                dy1 = -dy1;
            }
            float x1 = balls[ind].x + dx1;
            float y1 = balls[ind].y + dy1;
            float p = workout(p1x - x1, p1y - y1, x, y, cos, sin, l11);
            if (p > 0)
            {
                if (where < 0 || p < where)
                    where = p;
            }
        }

        // Fewer than two radii of room fails. A ray that meets nothing leaves where at -1, which
        // also fails this test.
        r *= 2;
        if (where < r)
        {
            return -1;
        }
        where *= 0.5f;
        // The placement goes halfway to the nearest obstacle, clamped to [r, 5r]. With r = 28, an
        // obstacle 300 away gives 150, which is capped to 140.
        if (where > r * 5)
        {
            where = r * 5;
        }
        if (where < r)
        {
            where = r;
        }

        targetTarx = balls[ind].x + where * cos;
        targetTary = balls[ind].y + where * sin;
        // Aims from the placement back through the ball toward the hole.
        targetAngle = MathUtil.Atan2(-sin, -cos);

        float total = len + where;
        // Strength grows with the square root of the whole run, from hole to ball plus ball to
        // placement. Here it is capped, not rejected.
        targetStrength = Mathf.Sqrt(total * PoolRule.ROLLING_FORCE);
        if (targetStrength > Var.MAX_STRENGTH)
        {
            targetStrength = Var.MAX_STRENGTH;
        }
        return len;
    }

    /// <summary>
    /// Aims the cue ball at ball ind and returns the travel to contact, or -1. Without b_checkRoad
    /// it aims at the centre and returns the centre distance with no path test.
    /// </summary>
    protected float checkStraightShot(PoolBall[] balls, int ind,bool b_checkRoad)
    {
        float dx = balls[ind].x - balls[0].x;
        float dy = balls[ind].y - balls[0].y;

        float len = Mathf.Sqrt(dx * dx + dy * dy);
        if (b_checkRoad)
        {
            targetAngle = MathUtil.Atan2(dy, dx);

            if (checkRoad(balls, balls[ind].x, balls[ind].y, ind, len))
            {
                return len;
            }
            float nx = balls[blocker].x - balls[0].x;
            float ny = balls[blocker].y - balls[0].y;

            // The sign of the cross product shows which side of the aim line the blocker lies on,
            // and the aim turns the other way in steps of 0.1. For a target along +x and a blocker
            // above it, product > 0, so the angle decreases.
            float product = dx * ny - dy * nx;
            float diff = product > 0 ? -0.1f : 0.1f;

            float r = balls[0].scale * 2;
            // Turns until the aim misses ball ind, which returns -1, or until no other ball is met
            // first. Every step turns further from the target, so the aim leaves it in the end.
            // Only balls are tested in this loop.
            for (; ; )
            {
                targetAngle += diff;
                float cos = MathUtil.Cos(targetAngle);
                float sin = MathUtil.Sin(targetAngle);

                float where = calcAimTargetWith(cos, sin,
                    balls[ind].x - balls[0].x,
                    balls[ind].y - balls[0].y, r);
                if (where <= 0)
                {
                    return -1; // 此情况无解
                }
                int l;
                for (l = 1; l < balls.Length; l++)
                {
                    if (l == ind || (balls[l].isAvailable==false))
                    {
                        continue;
                    }
                    float where1 = calcAimTargetWith(cos, sin,
                            balls[l].x - balls[0].x,
                            balls[l].y - balls[0].y, r);
                    // Another ball touched earlier on this aim blocks it, so the loop tries the
                    // next step.
                    if (where1 >= 0 && where1 < where)
                    {
                        break;
                    }
                }
                if (l == balls.Length)
                    return where;
            }
        }
        else
        {
            targetAngle = MathUtil.Atan2(dy, dx);
            return len;
        }
    }

    /// <summary>
    /// Tries hitting ball ind with the cue ball going off one cushion. For each of four mirror
    /// lines it reflects the cue ball, aims the image at the ball and finds the bounce point. It
    /// keeps the shortest valid route and sets targetAngle but not strength; it returns -1 if no
    /// route works.
    /// </summary>
    protected float checkShotByBlocker(PoolBall[] balls, int ind)
    {
        bool found = false;
        float score = 0;
        for (int i = 0; i < 4; i++)
        {
            float zx = balls[0].x;
            float zy = balls[0].y;
            float diffx = zx;
            float diffy = zy;
            // Reflects the cue coordinate as x' = 2m - x. Cases 0 and 2 mirror x about -990.6 +
            // BALL_RADIUS and 990.6 - BALL_RADIUS; cases 1 and 3 mirror y about -495.3 +
            // BALL_RADIUS and 495.3 - BALL_RADIUS. For cue x = -500 and i = 0, x' = -1481.2 +
            // 2·BALL_RADIUS.
            switch (i)
            {
                case 0:
                diffx = -1981.2f + PoolRule.BALL_RADIUS * 2 - diffx;
                break;
                case 1:
                diffy = -990.6f + PoolRule.BALL_RADIUS * 2 - diffy;
                break;
                case 2:
                diffx = 1981.2f - PoolRule.BALL_RADIUS * 2 - diffx;
                break;
                case 3:
                diffy = 990.6f - PoolRule.BALL_RADIUS * 2 - diffy;
                break;
            }
            float px = balls[ind].x - diffx;
            float py = balls[ind].y - diffy;

            float zpx = 0.0f;
            float zpy = 0.0f;
            // The bounce point lies on the mirror line, halfway between the real and mirrored
            // coordinate, and on the straight line from the image to ball ind.
            switch (i)
            {
                case 0:
                case 2:
                zpx = (zx + diffx) / 2;
                zpy = diffy + py / px * (zpx - diffx);
                break;
                case 1:
                case 3:
                zpy = (zy + diffy) / 2;
                zpx = diffx + px / py * (zpy - diffy);
                break;
            }

            // Squared limit: bounces within 80 + BALL_RADIUS of any hole aim point are discarded.
            float distance = 80f + PoolRule.BALL_RADIUS;
            distance *= distance;
            int j;
            int len = quickholesPosition.Length / 2;
            for (j = 0; j < len; j++)
            {
                float holex = quickholesPosition[j * 2];
                float holey = quickholesPosition[j * 2 + 1];
                float diffzpx = holex - zpx;
                float diffzpy = holey - zpy;
                if (diffzpx * diffzpx + diffzpy * diffzpy < distance)
                {
                    break;
                }
            }
            if (j < len)
            {
                continue;
            }

            float len1 = Mathf.Sqrt(px * px + py * py);
            // First leg, from the real cue ball to the bounce point, checked against every ball
            // (ind -1 skips none) and the cushions.
            if (!checkRoad(balls, zpx, zpy, -1, len1))
                continue;

            //在底台上寻找击打点及击打力度和角度
            balls[0].x = diffx;
            // Second leg, balls only. The cue ball is moved to its image so checkRoadBalls can
            // test the straight image path. It must be put back on both outcomes, because the
            // caller shares the array.
            balls[0].y = diffy;
            if (!checkRoadBalls(balls, balls[ind].x, balls[ind].y, ind, len1))
            {
                balls[0].x = zx;
                balls[0].y = zy;
                continue;
            }

            balls[0].x = zx;
            balls[0].y = zy;

            // Flipping the mirrored axis turns the image's direction into the real cue ball's aim
            // toward the cushion.
            switch (i)
            {
                case 0:
                case 2:
                px = -px;
                break;
                case 1:
                case 3:
                py = -py;
                break;
            }

            // Keeps the shortest route over the four cushions.
            if (found)
            {
                if (len1 >= score)
                {
                    continue;
                }
            }
            found = true;
            score = len1;
            targetAngle = MathUtil.Atan2(py, px);
        }
        if (!found)
        {
            return -1f;
        }
        return score;
    }

    /// <summary>
    /// 适用于撞击直接球,将目标球打进某个洞口
    /// </summary>
    /// <param name="balls"></param>
    /// <param name="ind"></param>
    /// <param name="hole">目标洞口ID</param>
    /// <returns></returns>
    protected float checkStraightPot(PoolBall[] balls, int ind, int hole)
    {
        PoolBall ball = balls[ind]; // 目标必入球

        //洞的坐标
        float holex = quickholesPosition[hole * 2];
        float holey = quickholesPosition[hole * 2 + 1];

        //球和洞为端点的向量
        float dx = holex - ball.x;
        float dy = holey - ball.y;
        float len = Mathf.Sqrt(dx * dx + dy * dy);

        // 检查从该球到洞路线阻隔
        if (!checkRoad1(balls, holex, holey, ind, len))
        {
            return -1;
        }

        //入洞球触碰点坐标
        float r = balls[ind].scale + balls[0].scale;
        // Ghost-ball point: the cue centre at contact, one radius sum behind the ball on the line
        // from the hole. A ball at (0, 0), a hole at (100, 0) and r = 28 give (-28, 0).
        float zx = ball.x - dx / len * r;
        float zy = ball.y - dy / len * r;

        // 入洞球触碰点坐标与球坐标为端点的向量
        float cx = zx - balls[0].x;
        float cy = zy - balls[0].y;
        //球与洞连线夹角（cos值）
        float diff = dx * cx + dy * cy;
        float len1 = Mathf.Sqrt(cx * cx + cy * cy);

        //款洞的cos值
        float cos = diff / len / len1;
        // Cuts with a cosine under 0.1, more than about 84 degrees off line, are rejected.
        if (cos < 0.1)
        {
            return -1;
        }

        // The cue ball's path to the contact point must be clear; the object ball itself is
        // skipped.
        if (!checkRoad(balls, zx, zy, ind, len1))
            return -1;

        float len2 = len + len1;
        targetAngle = MathUtil.Atan2(cy, cx);
        targetCosda = cos;

        // Required strength grows with total distance and with thinner cuts. Halving cos from 0.8
        // to 0.4 multiplies it by √2. A shot needing more than Var.MAX_STRENGTH is rejected.
        targetStrength = Mathf.Sqrt(len2 * PoolRule.ROLLING_FORCE * 20f / cos);
        if (targetStrength > Var.MAX_STRENGTH)
        {
            return -1;
        }
        // Returned as a distance, but think ranks straight pots by targetCosda, not by this value.
        return len2;
    }

    /// <summary>
    /// Pots ball ind into aim point hole with the cue ball going off one cushion first. It mirrors
    /// the cue ball as checkShotByBlocker does and aims the image at the ghost-ball point. It keeps
    /// the shortest valid route, sets targetAngle, targetStrength and targetCosda, and returns its
    /// length or -1.
    /// </summary>
    protected float checkPotByBlocker(PoolBall[] balls, int ind, int hole)
    {
        PoolBall ball = balls[ind];

        //洞的坐标
        float holex = quickholesPosition[hole * 2];
        float holey = quickholesPosition[hole * 2 + 1];

        //球和洞为端点的向量
        float px = holex - ball.x;
        float py = holey - ball.y;
        float len = Mathf.Sqrt(px * px + py * py);

        if (!checkRoad1(balls, holex, holey, ind, len))
        {
            return -1;
        }

        float r = balls[ind].scale + balls[0].scale;
        // The same ghost-ball contact point as in checkStraightPot.
        float zx = ball.x - px / len * r;
        float zy = ball.y - py / len * r;

        float minLen = 0;
        bool found = false;

        for (int i = 0; i < 4; i++)
        {
            float x = balls[0].x;
            float y = balls[0].y;
            float diffx = x;
            float diffy = y;
            switch (i)
            {
                case 0:
                diffx = -1981.2f + PoolRule.BALL_RADIUS * 2 - diffx;
                break;
                case 1:
                diffy = -990.6f + PoolRule.BALL_RADIUS * 2 - diffy;
                break;
                case 2:
                diffx = 1981.2f - PoolRule.BALL_RADIUS * 2 - diffx;
                break;
                case 3:
                diffy = 990.6f - PoolRule.BALL_RADIUS * 2 - diffy;
                break;
            }

            //底台补点坐标与入洞球触碰点坐标为端点的向量
            float qx = zx - diffx;
            float qy = zy - diffy;
            float diff = px * qx + py * qy;
            float len1 = Mathf.Sqrt(qx * qx + qy * qy);

            //入洞球触碰墙面角度的cos值
            float cos = diff / len / len1;
            // The image path must meet the ball's hole line at a cosine of at least 0.1, as for a
            // straight pot.
            if (cos < 0.1)
            {
                continue;
            }

            float zpx = 0.0f;
            float zpy = 0.0f;
            switch (i)
            {
                case 0:
                case 2:
                zpx = (x + diffx) / 2;
                zpy = diffy + qy / qx * (zpx - diffx);
                break;
                case 1:
                case 3:
                zpy = (y + diffy) / 2;
                zpx = diffx + qx / qy * (zpy - diffy);
                break;
            }

            float distance = 80f + PoolRule.BALL_RADIUS;
            distance *= distance;
            int j;
            for (j = 0; j < quickholesPosition.Length / 2; j++)
            {
                float holeImaginex = quickholesPosition[j * 2];
                float holeImaginey = quickholesPosition[j * 2 + 1];
                float disX = holeImaginex - zpx;
                float diffy1 = holeImaginey - zpy;
                if (disX * disX + diffy1 * diffy1 < distance)
                {
                    break;
                }
            }
            if (j < quickholesPosition.Length / 2)
            {
                continue;
            }

            // First leg, from the real cue ball to the bounce point, tested against every ball and
            // the cushions.
            if (!checkRoad(balls, zpx, zpy, -1, len1))
            {
                continue;
            }

            //在底台上寻找击打点及击打力度和角度
            balls[0].x = diffx;
            balls[0].y = diffy;
            // With the cue ball moved to its image just above, only balls are checked on the
            // second leg. Both branches restore the real position.
            if (!checkRoadBalls(balls, zx, zy, ind, len1))
            {
                balls[0].x = x;
                balls[0].y = y;
                continue;
            }
            else
            {
                balls[0].x = x;
                balls[0].y = y;

                float l = len + len1;

                switch (i)
                {
                    case 0:
                    case 2:
                    qx = -qx;
                    break;
                    case 1:
                    case 3:
                    qy = -qy;
                    break;
                }

                float angle = MathUtil.Atan2(qy, qx);

                // The same formula as a straight pot but with factor 30 instead of 20, so a
                // cushion route needs √1.5 times the strength of a straight one of equal length
                // and cut. Routes over Var.MAX_STRENGTH are skipped.
                float tStrength = Mathf.Sqrt(l * PoolRule.ROLLING_FORCE * 30f / cos);
                if (tStrength > Var.MAX_STRENGTH)
                {
                    continue;
                }
                // Keeps the shortest route over the four cushions.
                if (found)
                {
                    if (l >= minLen)
                    {
                        continue;
                    }
                }
                found = true;
                minLen = l;
                targetAngle = angle;
                targetStrength = tStrength;
                targetCosda = cos;
            }
        }

        if (!found)
        {
            return -1;
        }

        return minLen;
    }

    /// <summary>
    /// Tests whether ball ind can roll straight to (tarx, tary), a distance of len away. No ball
    /// from index 1 up, other than ind, may be touched before len, and checkRoadWithBlocker must
    /// find no cushion segment in the way.
    /// </summary>
    protected bool checkRoad1(PoolBall[] balls, float tarx, float tary, int ind, float len)
    {
        float dx = tarx - balls[ind].x;
        float dy = tary - balls[ind].y;
        float cos = dx / len;
        float sin = dy / len;

        float r = balls[0].scale;
        r *= 2;

        //检测本身阻隔
        for (int i = 1; i < balls.Length; i++)
        {
            if (i == ind || (balls[i].isAvailable==false))
            {
                continue;
            }
            float where = calcAimTargetWith(cos, sin, balls[i].x - balls[ind].x, balls[i].y - balls[ind].y,
            r);
            // Contacts at or past len, beyond the target, don't count.
            if (where > 0 && where < len)
            {
                return false;
            }
        }

        bool b = checkRoadWithBlocker(balls, tarx, tary, ind, len);
        if (!b)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The same test for the cue ball from its current position, skipping ball ind (pass -1 to skip
    /// none). When a ball blocks, its index is stored in blocker.
    /// </summary>
    protected bool checkRoad(PoolBall[] balls, float tarx, float tary, int ind, float len)
    {
        float dx = tarx - balls[0].x;
        float dy = tary - balls[0].y;
        float cos = dx / len;
        float sin = dy / len;

        float r = balls[0].scale;
        r *= 2;

        //检测本身阻隔
        for (int i = 1; i < balls.Length; i++)
        {
            if (i == ind || (balls[i].isAvailable == false))
            {
                continue;
            }
            float where = calcAimTargetWith(cos, sin, balls[i].x - balls[0].x, balls[i].y - balls[0].y,	r);
            if (where > 0 && where < len)
            {
                blocker = i;
                return false;
            }
        }

        // The cushion check runs from ball index 0, the cue ball.
        bool b = checkRoadWithBlocker(balls, tarx, tary, 0, len);
        if (!b)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ball-only part of checkRoad, for a cue ball placed at a mirrored point beyond a cushion.
    /// </summary>
    private bool checkRoadBalls(PoolBall[] balls, float tarx, float tary, int ind, float len)
    {
        float cos = (tarx - balls[0].x) / len;
        float sin = (tary - balls[0].y) / len;
        float r = balls[0].scale * 2;
        for (int i = 1; i < balls.Length; i++)
        {
            if (i == ind || (balls[i].isAvailable == false))
            {
                continue;
            }
            float where = calcAimTargetWith(cos, sin, balls[i].x - balls[0].x, balls[i].y - balls[0].y, r);
            if (where > 0 && where < len)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Converts a fixed point with PoolEngineMiddleware.Real2Engine_Pot and runs Test toward the
    /// aim point (halfR·2, -495.3 - halfR), which equals entry 13 of quickholesPosition.
    /// </summary>
    public static void TTT()
    {
        //用于测试
        Vector3 obj = new Vector3(-46.20331f, -3, 25.9508f);
        Vector3 v = PoolEngineMiddleware.Real2Engine_Pot(obj);

        float ballx = v.x;
        float bally = v.y;

        float tarx = 0 + halfR * 2;
        float tary = -495.3f - halfR;

        Test(ballx, bally, tarx, tary);

    }

    /// <summary>
    /// Repeats one checkRoadWithBlocker pass using PoolRule.BALL_RADIUS, logging each segment's
    /// distances instead of deciding on a block.
    /// </summary>
    public static void Test(float ballx, float bally, float tarx, float tary)
    {
        float dx = tarx - ballx;
        float dy = tary - bally;
        float len = Mathf.Sqrt(dx * dx + dy * dy);
        float cos = dx / len;
        float sin = dy / len;

        float r = PoolRule.BALL_RADIUS;

        //检测本身阻隔
        for (int i = 0; i < blockersPosition.Length / 4; i++)
        {
            float p1x = blockersPosition[i * 4];
            float p1y = blockersPosition[i * 4 + 1];
            float p2x = blockersPosition[i * 4 + 2];
            float p2y = blockersPosition[i * 4 + 3];

            float where = len;

            float where1 = calcAimTargetWith(cos, sin, p1x - ballx,
            p1y - bally, r);
            if (where1 > 0)
                where = where1;
            where1 = calcAimTargetWith(cos, sin, p2x - ballx,
            p2y - bally, r);

            if (where1 > 0)
                where = Mathf.Min(where, where1);

            float diff1x = p2x - p1x;
            float diff2y = p2y - p1y;
            float l = Mathf.Sqrt(diff1x * diff1x + diff2y * diff2y);
            float diff2x = diff1x / l;
            float diff1y = diff2y / l;

            float diffx = diff1y * r;
            float diffy = -diff2x * r;

            float x1 = ballx - diffx;
            float y1 = bally - diffy;
            float x2 = ballx + diffx;
            float y2 = bally + diffy;

            float where3 = workout(p1x - x1, p1y - y1, diff2x, diff1y, cos, sin, l);
            float where4 = workout(p1x - x2, p1y - y2, diff2x, diff1y, cos, sin, l);

            if (where3 > 0)
                where = Mathf.Min(where, where3);
            if (where4 > 0)
                where = Mathf.Min(where, where4);
            Debug.Log(" l=" + where + " len=" + len + " tarx=" + tarx + "tary=" + tary
                + " ballx=" + ballx + " bally=" + bally
                + " cos=" + cos + " sin=" + sin
                    + " p1x=" + x1 + " p2y=" + y1
                    + " p2x=" + x2 + " p2y=" + y2 + " r1=" + where3 + " r2=" + where4);
        }
    }

    /// <summary>
    /// For each cushion segment, finds the nearest distance along the path from ball ind toward
    /// (tarx, tary) at which the ball touches it. A touch before len counts as a block.
    /// </summary>
    private bool checkRoadWithBlocker(PoolBall[] balls, float tarx, float tary,
            int ind, float len)
    {
        PoolBall ball = balls[ind];
        float dx = tarx - ball.x;
        float dy = tary - ball.y;
        float cos = dx / len;
        float sin = dy / len;

        float r = balls[0].scale;
        //检测边上阻隔
        for (int i = 0; i < blockersPosition.Length / 4; i++)
        {


            float p1x = blockersPosition[i * 4];
            float p1y = blockersPosition[i * 4 + 1];
            float p2x = blockersPosition[i * 4 + 2];
            float p2y = blockersPosition[i * 4 + 3];

            // Starts at len, so a segment that nothing touches never counts as a block.
            float where = len;

            // Segment ends are tested as round points at the ball's own scale.
            float where1 = calcAimTargetWith(cos, sin, p1x - ball.x,
            p1y - ball.y, ball.scale);
            if (where1 > 0)
                where = where1;
            where1 = calcAimTargetWith(cos, sin, p2x - ball.x,
            p2y - ball.y, ball.scale);

            if (where1 > 0)
                where = Mathf.Min(where, where1);

            float diff1x = p2x - p1x;
            float diff2y = p2y - p1y;
            float l = Mathf.Sqrt(diff1x * diff1x + diff2y * diff2y);
            float diff2x = diff1x / l;
            float diff1y = diff2y / l;

            // Perpendicular of length r. Rays from both offset sides of ball ind catch a segment
            // grazed by either edge of the ball.
            float diffx = diff1y * r;
            float diffy = -diff2x * r;
            float x1 = balls[ind].x - diffx;
            float y1 = balls[ind].y - diffy;
            float x2 = balls[ind].x + diffx;
            float y2 = balls[ind].y + diffy;

            float where3 = workout(p1x - x1, p1y - y1, diff2x, diff1y, cos, sin, l);
            float where4 = workout(p1x - x2, p1y - y2, diff2x, diff1y, cos, sin, l);

            if (where3 > 0)
                where = Mathf.Min(where3, where);
            if (where4 > 0)
                where = Mathf.Min(where4, where);
            if (where > 0 && where < len)
            {
                return false;
            }
        }

        return true;
    }

    // 只有外切角度有用，r为参考球和目标球的半径总和，cos,sin为外切角度cos,sin, dx为目标球相对参考球的位置
    // 返回参考球移动距离
    protected static float calcAimTargetWith(float cos, float sin, float dx,
            float dy, float r)
    {

        float l = dx * cos + dy * sin;
        // A target behind the start can't be reached along this direction.
        if (l < 0)
            return -1;

        // Solves |t·(cos, sin) - (dx, dy)| = r for the travel t. With a unit direction, a is 1 and
        // the result is the smaller root l - sqrt(l² - c1). For dx = 100, dy = 0, direction (1, 0)
        // and r = 20: l = 100, c1 = 9600, d = 1600, result (200 - 40) / 2 = 80.
        float a = cos * cos + sin * sin;
        float b = 2 * l;

        float c1 = dx * dx + dy * dy - r * r;
        float d = b * b - 4 * a * c1;

        // The path passes more than r from the target, so no contact occurs.
        if (d < 0)
            return -1;

        float where = (b - Mathf.Sqrt(d)) / (a * 2);
        return where;
    }

    /// <summary>
    /// Intersects a ray from the origin along (vx, vy) with the segment that starts at (x0, y0),
    /// has unit direction (dx, dy) and length t. Returns the distance along the ray, or -1.
    /// </summary>
    private static float workout(float x0, float y0, float dx, float dy,
            float vx, float vy, float t)
    {

        float den = dy * vx - dx * vy;
        float product = x0 * dy - y0 * dx;
        // Nearly parallel lines are treated as no hit.
        if (Mathf.Abs(den) < 1e-3)
        {
            return -1;
        }
        // Solves l·v = p0 + s·d by crossing both sides with d; check then equals s, which must
        // fall on the segment. For p0 = (10, -5), d = (0, 1), v = (1, 0) and t = 20: den is 1,
        // product 10, l = 10, s = 5, so it returns 10.
        float l = product / den;
        if (l > 0)
        {
            float qx = -x0 + l * vx;
            float qy = -y0 + l * vy;
            float check = qx * dx + qy * dy;
            if (0 <= check && check <= t)
            {
                return l;
            }
        }
        return -1;
    }

    public void onClick(RoundState state, PoolBall[] balls)
    {

    }

    /// <summary>
    /// Pocket chosen by the latest search or set by the controller, -1 if neither has happened.
    /// </summary>
    public int GetTargetPocketId()
    {
        return targetPocketId;
    }

    /// <summary>
    /// Clears the push-out and give-up requests so a previous turn's flags don't carry into
    /// HandleThink.
    /// </summary>
    public void EnterThink()
    {
        pushout = false;
        giveUp = false;
    }

    /// <summary>
    /// A pocket already picked on the controller overrides targetPocketId before the search. A free
    /// ball runs thinkFreeball and then goes to the ball-placing state; otherwise think runs and
    /// the aiming state follows. Either way, the pocket-picking state comes next if the controller
    /// is still picking. A give-up request clears the state and stops; a push-out request is passed
    /// on and the state still advances.
    /// </summary>
    public void HandleThink()
    {
        Debug.Log(" **** start think ******");
        if (m_PoolCtr.IsAITargetPocketPicked())
        {
            targetPocketId = m_PoolCtr.GetAITargetPocketId();
        }

        if (m_PoolCtr.IsAIFreeBall())
        {
            thinkFreeball(m_PoolCtr.M_PoolTable.getRoundState(),m_PoolCtr.M_PoolTable.balls, m_PoolCtr.IsAITargetPocketPicked());
            if (pushout)
            {
                m_PoolCtr.AI_PushOut();
            }
            else if (giveUp)
            {
                m_PoolCtr.AI_GiveUp();
                m_AIStateMgr.ChangeState(null);
                return;
            }
            if (m_PoolCtr.IsTargetPocketPicking)
            {
                m_AIStateMgr.ChangeState(AIStateMgr.g_PickPocketState);
            }
            else
            {
                m_AIStateMgr.ChangeState(AIStateMgr.g_PutBallState);
            }
        }
        else
        {
            think(m_PoolCtr.M_PoolTable.getRoundState(), m_PoolCtr.M_PoolTable.balls,m_PoolCtr.IsAITargetPocketPicked());
            if (pushout)
            {
                m_PoolCtr.AI_PushOut();
            }
            else if (giveUp)
            {
                m_PoolCtr.AI_GiveUp();
                m_AIStateMgr.ChangeState(null);
                return;
            }
            if (m_PoolCtr.IsTargetPocketPicking)
            {
                m_AIStateMgr.ChangeState(AIStateMgr.g_PickPocketState);
            }
            else
            {
                m_AIStateMgr.ChangeState(AIStateMgr.g_AimState);
            }
        }
        Debug.Log(" *** end think ****");
    }
}
