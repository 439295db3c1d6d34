/*
 * Weekly rank rewards are read from the "Datas/RankRewards" resource into 27 slots, and
 * GetDataById indexes by position. GetId turns a reward type into a starting row.
 */
using UnityEngine;

public class WeekRankRewardData {
	
	private static WeekRankRewardData[] datas;
	public int m_Id;
	public int m_Type;

	public int m_Rank;

	public int m_RewardType;

	public int m_Reward;
	
	private static int NUM = 27;
	public static void LoadData() {
		int num = NUM;
		datas = new WeekRankRewardData[num];
		string[] strs = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/RankRewards", TxtReadUtil.SPS);
		WeekRankRewardData itemData = new WeekRankRewardData();
		object[] objs = ParseData.ParseObjects(itemData.GetType(), strs, 1, num);
		for (int i = 0; i < objs.Length; i++) {
			datas[i] = (WeekRankRewardData)objs[i];
		}
	}

	public static WeekRankRewardData GetDataById(int id) {
		return datas[id];
	}

	/// <summary>
	/// Type 4 gives leagueLv·3 (league 2 gives row 6), type 2 gives 21 and type 1 gives 24. Any
	/// other type falls through to 0.
	/// </summary>
	public static int GetId(int leagueLv,int type) {
		int result = 0;
		switch(type) {
		case 4:
			result = leagueLv*3;
			break;
		case 2:
			result = 21;
			break;
		case 1:
			result = 24;
			break;
		}
		return result;
	}

	public string toString() {
		return " m_id=" + m_Id;
	}
}
