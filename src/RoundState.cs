/// <summary>
/// Round state. 一局的状态
/// </summary>
public class RoundState
{
	public int state;          // 两个玩家最开始的状态，在球动之后就会改变  
	public int currentPlayer;  // 当前玩家
	public int winner;			//赢家
	public int[] playerScore;  //分数
	public int restTime;  //玩家总体剩余的时间  
	public bool counttime;
	public int totalGameTime;
	/// <summary>
	/// TimeRule.getHonorType compares this against 180000 and 300000, then clears it.
	/// </summary>
	public int roundTime;
	public int roundCount;
	public int combo;
	public int matchCount;
	public int potInOneBreak;
	/// <summary>
	/// -1 means nothing recorded.
	/// </summary>
	public int lastFouledPlayer = -1;
	public int lastFouledReason = -1;
	public bool isFreeBall;
	public bool isSwitchPlayer;
	
}
