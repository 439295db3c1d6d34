/*
 * Per-match local state: current player, winner, round clock and both scores, all reset by Init.
 */
using com.zenradex.proto;
using UnityEngine;


public class RunningData
{
   
    public int winId = -1;

    public int curPlayId = 0;
    public float roundTime=0;

    
    public int play1Score = 0;
    public int play2Score = 0;

    public float RoundTimePrecent
    {
        get
        {
            // Fraction of the round elapsed, clamped so an overrun such as 1.5 times the final
            // time reads as 1.
            return Mathf.Clamp(roundTime / Var.FINAL_ROUNDTIME, 0, 1);
        }
    }

    public void Init()
    {
        curPlayId = 0;
        winId = -1;
        roundTime = 0;
        play1Score = 0;
        play2Score = 0;
    }
}
