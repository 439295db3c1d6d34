/*
 * Match result received from the server; Update copies it and marks it valid.
 */
using com.zenradex.proto;

public class WinData
{
    public bool isValid;

    public int rewardCoin;
    public int rewardExp;
    public int backCoin;
    public int expAdd;
    public bool isWin;
    public bool isTourChampion;
    public WinData()
    {
    }

    public void Init()
    {
        // Only clears the flag; the previous values stay until the next Update.
        isValid = false;
    }

    public void Update(CCWinResponse data)
    {
        isValid = true;

        rewardCoin = data.RewardCoin;
        rewardExp = data.RewardExp;
        backCoin = data.BackCoin;
        expAdd = data.ExpAdd;
        isWin = data.IsWin;
        isTourChampion = data.IsTourChampion;
    }
}
