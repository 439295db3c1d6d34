/// <summary>
/// Sound ids of the table: balls striking, hitting the cushion and dropping, and the cue's
/// strokes by strength.
/// </summary>
public enum ENMSnd
{
    hit_ball = 0,
    blocked_ball = 1,
    hole = 2,
    onePonitShort_hit_ball = 3,
    onePonitNormal_hit_ball = 4,
    onePonitHevy_hit_ball = 10,
}
