using UnityEngine;
using Xunit;

/// <summary>
/// The engine's vector and rotation maths as the table uses them to turn the balls.
/// </summary>
public class MathsTests
{
    /// <summary>
    /// A straight shot along the table's x axis without side spin rolls the cue ball about the
    /// y axis only: PoolTable composes a small AngleAxis turn per step about (rvy, -rvx, 0).
    /// </summary>
    [Fact]
    public void BallRollingAlongXTurnsAboutTheYAxisOnly()
    {
        GameData.Load();
        PoolTable table = new PoolTable();
        table.setRule(new EightBallVsRule());
        table.reset();
        for (int i = 1; i < table.balls.Length; i++)
        {
            table.balls[i].isAvailable = false;
            table.balls[i].SetVisible(false);
        }

        table.click(1000f, 0, 0, 0);
        for (int i = 0; i < 30; i++)
            table.tick(1f / 60f);

        Quaternion q = table.balls[0].quat;
        Assert.Equal(0f, q.x, 4);
        Assert.Equal(0f, q.z, 4);
        Assert.Equal(1f, q.y * q.y + q.w * q.w, 4);
        Assert.True(Mathf.Abs(q.y) > 0.01f);
    }
}
