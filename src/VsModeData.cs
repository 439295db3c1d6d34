/*
 * Match-mode rows are read from the "Datas/VsMode" resource. Each description has its quotes
 * stripped, and a coloured copy is then built in ColorDsp. Unlike the other data tables,
 * GetVsModeDataById searches for a matching m_Id and returns null when no entry has it.
 */
using UnityEngine;

public class VsModeData  {
	
	private static VsModeData[] datas;
	public int m_Id;
	public string m_Name;
	public string m_Dsp;
	public int m_Rule;
	public int m_EntryFee;
	public int m_Reward;
	public int m_LockLv;
	public int m_RewardExp;
	public string ColorDsp;

	
	private static int NUM = 19;

	/// <summary>
	/// Each plain phrase is paired with a _C version wrapped in [rrggbb]…[-] colour tags. HandleDsp
	/// swaps the plain form for the tagged one.
	/// </summary>
	private static string Title_8ball_Stand 		= "Standard (8 Ball)";
	private static string Title_8ball_Stand_C 		= "[00ff00]Standard (8 Ball)[-]";
	
	private static string Title_8ball_Pocket 		= "Call Pocket on 8 Ball";
	private static string Title_8ball_Pocket_C 		= "[00ff00]Call Pocket on 8 Ball[-]";

	private static string No_Guidlines		 		= "No Guidelines";
	private static string No_GuidLines_C  			= "[00ffff]No Guidelines[-]";

	private static string Only3d 					= "/3D";
	private static string Only3d_C					= "/[f022f0]3D[-]";

	private static string Winning 					= "Winning:";
	private static string Winning_C 				= "[00ffff]Winning:[-]";

	
	
	private static string Losing  					= "Losing:";
	private static string Losing_C  				= "[00ffff]Losing:[-]";

	private static string Notice 					= "Notice:";
	private static string Notice_C					= "[00ffff]Notice:[-]";



	private static string Title_9ball_Stand 		= "Standard (9 Ball)";
	private static string Title_9ball_Stand_C 		= "[00ff00]Standard (9 Ball)[-]";

	private static string Title_9ball_Pocket 		= "Call Pocket on 9 Ball";
	private static string Title_9ball_Pocket_C 		= "[00ff00]Call Pocket on 9 Ball[-]";


	private static string AllIn 					= "/All in";
	private static string AllIn_C 					= "/[f022f0]All in[-]";

	private static string Rule 						= "Rule:";
	private static string Rule_C 					= "[00ffff]Rule:[-]";

	private static string EntryFee 					= "Entry fee and Prize:";
	private static string EntryFee_C 					= "[00ffff]Entry fee and Prize:[-]";

	public static void LoadData() {
		int num = NUM;
		datas = new VsModeData[num];
		string[] strs = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/VsMode", TxtReadUtil.SPS);
		VsModeData itemData = new VsModeData();
		object[] objs = ParseData.ParseObjects(itemData.GetType(), strs, 1, num);
		for (int i = 0; i < objs.Length; i++) {
			datas[i] = (VsModeData)objs[i];
			// Quotes are removed before HandleDsp so that the phrases can match the plain text.
			datas[i].m_Dsp = datas[i].m_Dsp.Replace("\"", string.Empty);
			datas[i].HandleDsp();
		}
	}

	

	public static VsModeData GetVsModeDataById(int id) {
		for (int i = 0; i < datas.Length; i ++) {
			if(datas[i].m_Id == id) {
				return datas[i];
			}
		}
		return null;
	}
	
	public string toString() {
		return "mid=" + m_Id + " m_Name="+m_Name+" dsp="+m_Dsp+" rule="+m_Rule+" entryFee="+m_EntryFee+" reward="+m_Reward+" lockLv="+m_LockLv+" rewardExp="+m_RewardExp;
	}
	
	/// <summary>
	/// Winning, Losing, Notice, All in and the entry-fee label are always coloured. The rule and
	/// ball type decide which one of the four title phrases is coloured. For example, a call-pocket
	/// rule on an eight-ball mode colours only "Call Pocket on 8 Ball". "No Guidelines" and "/3D"
	/// are coloured only when the rule has no guideline or is 3D-only.
	/// </summary>
	public void HandleDsp() {
		ColorDsp = m_Dsp.Replace(Winning,Winning_C).Replace(Losing,Losing_C).Replace(Notice,Notice_C);
		bool isEightBall = PoolData.IsEightBall(m_Id);
		if(VSRule.IsCallPocketBall(m_Rule)) {
			if(isEightBall) {
				ColorDsp = ColorDsp.Replace(Title_8ball_Pocket,Title_8ball_Pocket_C);
			}else {
				ColorDsp = ColorDsp.Replace(Title_9ball_Pocket,Title_9ball_Pocket_C);
			}
		}else {
			if(isEightBall) {
				ColorDsp = ColorDsp.Replace(Title_8ball_Stand,Title_8ball_Stand_C);
			}else {
				ColorDsp = ColorDsp.Replace(Title_9ball_Stand,Title_9ball_Stand_C);
			}
		}

		if(!VSRule.IsHasGuidLine(m_Rule)) {
			ColorDsp = ColorDsp.Replace(No_Guidlines,No_GuidLines_C);
		}

		if(VSRule.IsOnlyIn3dView(m_Rule)) {
			ColorDsp = ColorDsp.Replace(Only3d,Only3d_C);
		}

		ColorDsp = ColorDsp.Replace(AllIn,AllIn_C);
		ColorDsp = ColorDsp.Replace(EntryFee,EntryFee_C);
	}


}
